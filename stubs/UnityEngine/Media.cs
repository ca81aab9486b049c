// Stands in for the Unity engine: textures, materials, particles, audio and renderers keep the
// state that scripts set and read; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height){ this.width = width; this.height = height; }
	}

	public class RenderTexture : Texture {
		public RenderTexture(int width, int height){ this.width = width; this.height = height; }
	}

	public class Material : Object {
		public Dictionary<string, object> properties = new Dictionary<string, object>();
		public void SetFloat(string propertyName, float value){ properties[propertyName] = value; }
		public void SetColor(string propertyName, Color value){ properties[propertyName] = value; }
	}

	public static class Graphics {
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat){
		}
	}

	public class Camera : Behaviour {
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer {
	}

	public class TrailRenderer : Renderer {
	}

	/// <summary>Particles of a burst live for energy seconds.</summary>
	public class ParticleEmitter : Component {
		public bool emit;
		public float energy = 1;
		float burstEnds = -1;
		public int particleCount { get { return Time.time < burstEnds ? 1 : 0; } }
		public void Emit(){ burstEnds = Time.time + energy; }
	}

	public class AudioClip : Object {
		public float length;
	}

	/// <summary>Each sound played is printed with its clip and volume.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1;
		public bool loop;
		float vol = 1;
		bool playing;
		float startTime;

		/// <summary>Kept within 0..1.</summary>
		public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }

		public bool isPlaying { get { return playing && (loop || clip == null || Time.time - startTime < clip.length); } }

		public void Play(){
			playing = true;
			startTime = Time.time;
			Played(clip);
		}

		public void Stop(){ playing = false; }

		public void PlayOneShot(AudioClip oneShot){ Played(oneShot); }

		void Played(AudioClip c){
			Console.WriteLine("sound: " + (c == null ? "none" : c.name) + " at volume " + vol);
		}
	}

	public class GUISkin : Object {
	}

	public class GUIStyle {
	}
}
