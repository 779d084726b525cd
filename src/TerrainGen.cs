/*
 * Spawns terrain pieces as children of this object at its local origin. The pieces are outdoor
 * meshes textured from a given texture or from a biome's list, mirrored outdoor pieces, cave
 * interiors and cave entrances. Awake maps each biome to its texture list so biome-based spawns
 * can look them up.
 */
using UnityEngine;
using System.Collections.Generic;

public class TerrainGen : MonoBehaviour
{

    //Items de textures interessantes

    [Header("Textures Exteriors")]
    public List<Texture2D> texturesPradera;
    public List<Texture2D> texturesIce;
    public List<Texture2D> texturesLaser;
    public List<Texture2D> texturesLava;
    public List<Texture2D> texturesSummer;

    [Header("Prefabs Terrenys")]
    public GameObject prefabOutdoor;
    public GameObject indoor;
    public GameObject entranceCave;

    public Dictionary<GenController.Biomes, List<Texture2D>> textures;


    void Awake()
    {
        textures = new Dictionary<GenController.Biomes, List<Texture2D>>();
        textures.Add(GenController.Biomes.Plain, texturesPradera);
        textures.Add(GenController.Biomes.Ice, texturesIce);
        textures.Add(GenController.Biomes.Laser, texturesLaser);
        textures.Add(GenController.Biomes.Lava, texturesLava);
        textures.Add(GenController.Biomes.Summer, texturesSummer);
        // Cave has no list of its own and reuses the lava textures.
        textures.Add(GenController.Biomes.Cave, texturesLava);
    }

    /// <summary>
    /// Like Spawn(Texture2D), but sets the local z scale to -1, mirroring the piece along z.
    /// </summary>
    public void SpawnInverse(Texture2D texture)
    {
        GameObject o = Instantiate(prefabOutdoor, Vector3.zero, Quaternion.identity) as GameObject;
        o.transform.SetParent(transform);
        o.transform.localPosition = Vector3.zero;
        o.transform.localRotation = Quaternion.identity;
        // Renderer.material gives this piece its own material instance, so setting its texture
        // does not touch the prefab's shared material.
        o.GetComponent<MeshRenderer>().material.mainTexture = texture;

        Vector3 scale = o.transform.localScale;
        scale.z = -1;
        o.transform.localScale = scale;
    }
    public void Spawn(Texture2D texture)
    {
        GameObject o = Instantiate(prefabOutdoor, Vector3.zero, Quaternion.identity) as GameObject;
        o.transform.SetParent(transform);
        o.transform.localPosition = Vector3.zero;
        o.transform.localRotation = Quaternion.identity;
        o.GetComponent<MeshRenderer>().material.mainTexture = texture;
    }
    /// <summary>
    /// Places the cave interior scaled 0.4 on x and y and 0.945 on z.
    /// </summary>
    public void SpawnCave(GenController.Biomes biomeType)
    {
        GameObject o = Instantiate(indoor, Vector3.zero, Quaternion.identity) as GameObject;
        o.transform.SetParent(transform);
        o.transform.localPosition = Vector3.zero;
        o.transform.localRotation = Quaternion.identity;



        Vector3 scale;

        scale = Vector3.one;

        scale.x = 0.4f;
        scale.y = 0.4f;
        scale.z = 0.945f;

        o.transform.localScale = scale;
    }

    /// <summary>
    /// Uses the same placement and scale as SpawnCave, but with the entranceCave prefab.
    /// </summary>
    public void SpawnCaveEntrance(GenController.Biomes biomeType)
    {
        GameObject o = Instantiate(entranceCave, Vector3.zero, Quaternion.identity) as GameObject;
        o.transform.SetParent(transform);
        o.transform.localPosition = Vector3.zero;
        o.transform.localRotation = Quaternion.identity;
        Vector3 scale;

        scale = Vector3.one;

        scale.x = 0.4f;
        scale.y = 0.4f;
        scale.z = 0.945f;
        o.transform.localScale = scale;
    }
    public void Spawn(GenController.Biomes biomeType)
    {
        GameObject o = Instantiate(prefabOutdoor, Vector3.zero, Quaternion.identity) as GameObject;
        o.transform.SetParent(transform);
        o.transform.localPosition = Vector3.zero;
        o.transform.localRotation = Quaternion.identity;
        // Uses the first texture in the biome's list, so that list must not be empty.
        o.GetComponent<MeshRenderer>().material.mainTexture = textures[biomeType][0];
    }



}
