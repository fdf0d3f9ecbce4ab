// Stand-in for the Unity engine's sound, sprites, cameras, textures and animators. There is no
// renderer and no speaker: a played clip prints "sound: NAME", a texture encodes to a blank PNG.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	/// <summary>A placeholder for a picture: only its name.</summary>
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	/// <summary>A placeholder for a sound: its name and length in seconds.</summary>
	public class AudioClip : Object
	{
		public float length { get; }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;

		public void Play() { Sound(clip); }
		/// <summary>
		/// The delay is ignored and the clip sounds at once, whereas Unity waits that many seconds
		/// before playing.
		/// </summary>
		public void PlayDelayed(float delay) { Sound(clip); }
		public void PlayOneShot(AudioClip oneShot) { Sound(oneShot); }
		/// <summary>
		/// volumeScale is ignored here; Unity scales the one-shot's volume by it.
		/// </summary>
		public void PlayOneShot(AudioClip oneShot, float volumeScale) { Sound(oneShot); }

		static void Sound(AudioClip c)
		{
			if (c && AudioListener.volume > 0) Debug.Log("sound: " + c.name);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component { }

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main {
			get {
				// Only the first active object with the MainCamera tag is checked, and its
				// Camera's enabled flag is not. Unity returns the first enabled Camera that
				// carries the tag.
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go ? go.GetComponent<Camera>() : null;
			}
		}
	}

	public enum TextureFormat { RGB24, RGBA32 }

	/// <summary>A texture of a size; without a renderer its pixels stay blank.</summary>
	public class Texture2D : Object
	{
		public int width { get; }
		public int height { get; }

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			if (width <= 0 || height <= 0) throw new ArgumentException("Texture2D size must be positive");
			this.width = width;
			this.height = height;
		}

		public void ReadPixels(Rect source, int destX, int destY) { }

		public void Apply() { }

		public byte[] EncodeToPNG() { return Png(width, height); }

		internal static byte[] Png(int width, int height)
		{
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var header = new MemoryStream();
			header.Write(BigEndian(width), 0, 4);
			header.Write(BigEndian(height), 0, 4);
			header.Write(new byte[] { 8, 2, 0, 0, 0 }, 0, 5);
			Chunk(png, "IHDR", header.ToArray());
			var data = new MemoryStream();
			using (var z = new ZLibStream(data, CompressionLevel.Optimal, true)) {
				byte[] row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			Chunk(png, "IDAT", data.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

		static void Chunk(Stream s, string type, byte[] body)
		{
			byte[] typed = new byte[4 + body.Length];
			for (int i = 0; i < 4; i++) typed[i] = (byte)type[i];
			body.CopyTo(typed, 4);
			s.Write(BigEndian(body.Length), 0, 4);
			s.Write(typed, 0, typed.Length);
			s.Write(BigEndian((int)Crc(typed)), 0, 4);
		}

		static uint Crc(byte[] bytes)
		{
			uint c = 0xFFFFFFFF;
			foreach (byte b in bytes) {
				c ^= b;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return c ^ 0xFFFFFFFF;
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	/// <summary>Keeps the parameters it is given; with no animation clips, the state is the last trigger's name.</summary>
	public class Animator : Behaviour
	{
		static readonly Dictionary<int, string> names = new Dictionary<int, string>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public string lastTrigger;

		public static int StringToHash(string name)
		{
			int hash = 0;
			foreach (char ch in name) hash = hash * 31 + ch;
			names[hash] = name;
			return hash;
		}

		public void SetTrigger(string name) { lastTrigger = name; }
		public void SetTrigger(int id) { lastTrigger = names[id]; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = lastTrigger }; }
	}
}
