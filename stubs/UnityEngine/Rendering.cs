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
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		Material mat;
		public int sortingOrder;
		// Made the first time it is read; only clones of a prefab read it.
		public Material material {
			get {
				if (mat == null) mat = new Material();
				return mat;
			}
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
		public float time, value;
		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	// Keeps its keys; nothing evaluates a curve here, so tangents are not kept.
	public class AnimationCurve
	{
		readonly Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public int MoveKey(int index, Keyframe key)
		{
			keys[index] = key;
			return index;
		}

		public void SmoothTangents(int index, float weight) { }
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

		public static int StringToHash(string name) { return name.GetHashCode(); }
	}

	public class Collider : Component { }

	public class AudioSource : Behaviour
	{
		public bool loop;
		public bool mute;
		// Plays nothing: only a looping source stays playing until stopped.
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = loop; }
		public void Stop() { isPlaying = false; }
	}
}
