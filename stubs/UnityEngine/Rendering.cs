// Stand-in for Unity's art and rendering types: textures, sprites, materials, renderers, particles,
// camera, fog, animation curves, Animator, Collider and audio. They keep their values and draw or
// play nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite(); }
	}

	public class Material : Object
	{
		internal Renderer owner;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		Material mat;
		public int sortingOrder;
		// Like Unity, each renderer gets its own material the first time .material is read.
		public Material material {
			get {
				if (mat == null || mat.owner != this) {
					Material m = new Material { owner = this };
					if (mat != null) m.mainTexture = mat.mainTexture;
					mat = m;
				}
				return mat;
			}
			set { mat = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class ParticleSystemRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position;
			public float rotation;
			public float size;
			public Color32 color;
		}

		Particle[] particles = new Particle[0];
		public int particleCount { get { return particles.Length; } }

		public int GetParticles(Particle[] buffer)
		{
			int n = Math.Min(buffer.Length, particles.Length);
			Array.Copy(particles, buffer, n);
			return n;
		}

		public void SetParticles(Particle[] buffer, int size)
		{
			particles = new Particle[size];
			Array.Copy(buffer, particles, size);
		}
	}

	public static class RenderSettings
	{
		public static Color fogColor;
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
			inTangent = 0;
			outTangent = 0;
		}
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public int MoveKey(int index, Keyframe key)
		{
			keys[index] = key;
			return index;
		}

		// Both tangents become the mean of the slopes to the neighbouring keys.
		public void SmoothTangents(int index, float weight)
		{
			float sum = 0;
			int n = 0;
			if (index > 0) { sum += Slope(keys[index - 1], keys[index]); n++; }
			if (index < keys.Length - 1) { sum += Slope(keys[index], keys[index + 1]); n++; }
			float t = n == 0 ? 0 : sum / n;
			keys[index].inTangent = t;
			keys[index].outTangent = t;
		}

		static float Slope(Keyframe a, Keyframe b)
		{
			return b.time == a.time ? 0 : (b.value - a.value) / (b.time - a.time);
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	// Keeps the state last played.
	public class Animator : Behaviour
	{
		string state;
		public void Play(string stateName) { state = stateName; }
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
		public bool HasState(int layer, int stateID) { return true; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }

		public static int StringToHash(string name)
		{
			unchecked {
				int h = (int)2166136261;
				foreach (char c in name) h = (h ^ c) * 16777619;
				return h;
			}
		}
	}

	public class Collider : Component { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		// Clips have no length here: only a looping source stays playing until stopped.
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = loop; }
		public void Stop() { isPlaying = false; }
	}
}
