/*
 * Holds an Inspector-edited list of transition textures, each tied to an ordered pair of biomes,
 * and returns the texture for a given pair.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextureTransitions : MonoBehaviour
{
    public List<EditedTextureTransitions> Grups = new List<EditedTextureTransitions>(1);

    // Use this for initialization
    void Start()
    {

    }

    void AddNew()
    {
        Grups.Add(new EditedTextureTransitions());
    }

    void Remove(int index)
    {
        Grups.RemoveAt(index);
    }

    /// <summary>
    /// Returns the first entry whose from and to both match, or null. Order matters: Plain to Ice
    /// does not match an entry for Ice to Plain.
    /// </summary>
    public Texture2D findMeTexture(GenController.Biomes from, GenController.Biomes to)
    {
        foreach (EditedTextureTransitions edit in Grups)
        {
            if (edit.fromBiome == from && edit.toBiome == to)
            {
                return edit.texture;
            }
        }
        return null;
    }
}



[System.Serializable]
public class EditedTextureTransitions
{
    public GenController.Biomes fromBiome;
    public GenController.Biomes toBiome;
    public Texture2D texture;

    public string name;
    public bool isVisible = true;
}
