// Stand-in for the Unity engine: renderers, cameras, sound, animation, textures and the line cast
// against box colliders. Nothing is drawn or played; each keeps what its callers read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}

	public class Texture : Object { }

	// Blank unless the host sets its pixels; the bilinear read takes the nearest texel.
	public class Texture2D : Texture
	{
		int width, height;
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }

		public Color GetPixelBilinear(float u, float v) => pixels[Texel(v, height) * width + Texel(u, width)];

		static int Texel(float coordinate, int size) => Math.Max(0, Math.Min(size - 1, (int)(coordinate * size)));
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f;
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public class AudioClip : Object { }

	// No sound device: it remembers the last clip it was asked to play.
	public class AudioSource : Behaviour
	{
		public AudioClip lastPlayed;

		public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
	}

	// A clip plays for the length the scene gave it, in game time.
	public class Animation : Behaviour
	{
		public Dictionary<string, float> clipLengths = new Dictionary<string, float>();
		float endTime = float.MinValue;

		public bool isPlaying => Time.time < endTime;

		public void Play(string animation) { endTime = Time.time + clipLengths[animation]; }
	}

	public class Collider : Component { }

	// Centre and size in its object's frame.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		// Where the face was hit: 0 to 1 across and up.
		public Vector2 textureCoord;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		// The nearest box of an active object on a layer in the mask that the line enters.
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject gameObject in GameObject.all)
			{
				BoxCollider box = gameObject.GetComponent<BoxCollider>();
				if (box == null || !gameObject.activeInHierarchy || (layerMask & (1 << gameObject.layer)) == 0) continue;
				Quaternion inverse = Quaternion.Inverse(gameObject.transform.rotation);
				Vector3 from = inverse * (start - gameObject.transform.position) - box.center;
				Vector3 along = inverse * (end - start);
				float enter = Enter(from, along, box.size, out int face);
				if (enter < 0 || enter >= nearest) continue;
				nearest = enter;
				Vector3 local = from + along * enter;
				int across = face == 0 ? 2 : 0, up = face == 1 ? 2 : 1;
				hitInfo.point = start + (end - start) * enter;
				hitInfo.collider = box;
				hitInfo.textureCoord = new Vector2(local[across] / box.size[across] + 0.5f, local[up] / box.size[up] + 0.5f);
			}
			return hitInfo.collider != null;
		}

		// The fraction of the line where it enters the box, and the axis of the face it enters by;
		// -1 when it misses the box or starts inside it.
		static float Enter(Vector3 from, Vector3 along, Vector3 size, out int face)
		{
			float enter = 0, leave = 1;
			face = -1;
			for (int i = 0; i < 3; i++)
			{
				float half = size[i] / 2;
				if (Math.Abs(along[i]) < 1e-9f)
				{
					if (Math.Abs(from[i]) > half) return -1;
					continue;
				}
				float near = (-half - from[i]) / along[i], far = (half - from[i]) / along[i];
				if (near > far) (near, far) = (far, near);
				if (near > enter) { enter = near; face = i; }
				leave = Math.Min(leave, far);
				if (enter > leave) return -1;
			}
			return face < 0 ? -1 : enter;
		}
	}
}
