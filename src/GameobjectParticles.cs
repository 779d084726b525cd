/*
 * Shows a GameObject copy for each live particle of this object's particle system. Each frame it
 * reads the particles and moves, turns and scales one copy per particle. It also makes the
 * particles themselves fully transparent, so only the copies are seen. The component must sit on
 * an object that has a ParticleSystem.
 */
using System.Collections.Generic;
using UnityEngine;
public class GameobjectParticles : MonoBehaviour {
    public GameObject gameobj;
    ParticleSystem partSystem;
    List<GameObject> gobjects;
    // Use this for initialization
    void Start () {
        partSystem = GetComponent<ParticleSystem>();
        gobjects = new List<GameObject>();
    }

    void Update()
    {
        // The array is sized to the current particle count, so the rest of the frame works on live
        // particles only.
        ParticleSystem.Particle[] parts = new ParticleSystem.Particle[partSystem.particleCount];

        partSystem.GetParticles(parts);

        // Copies are created but never removed; spares are hidden while fewer particles are alive.
        while (gobjects.Count < parts.Length)
        {
            GameObject g = Instantiate(gameobj, Vector3.zero, Quaternion.identity) as GameObject;
            g.transform.SetParent(transform);
            g.transform.localPosition = Vector3.zero;
            g.transform.localRotation = Quaternion.identity;
            g.transform.localScale = Vector3.one;
            gobjects.Add(g);
        }

        for (int i = 0; i < parts.Length; i++)
        {
            gobjects[i].SetActive(true);
            gobjects[i].transform.localPosition = parts[i].position;
            // Particle rotation is applied as a turn about the up axis.
            gobjects[i].transform.localRotation = Quaternion.AngleAxis(parts[i].rotation, Vector3.up);
            gobjects[i].transform.localScale = new Vector3(parts[i].size, parts[i].size, parts[i].size);
            // A transparent color hides the particle; SetParticles below writes that change back.
            parts[i].color = new Color32(0, 0, 0, 0);
        }
        // Copies beyond the current particle count are hidden but kept for reuse.
        for (int i = parts.Length; i < gobjects.Count; i++)
        {
            gobjects[i].SetActive(false);
        }

        partSystem.SetParticles(parts, parts.Length);
    }
}
