// Stand-in for the Unity engine's built-in components that the scripts use: Camera, colliders,
// renderers, particle systems and audio. Nothing is drawn, simulated or heard; each keeps the state
// that the scripts read back.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		/// <summary>The camera whose object is tagged "MainCamera".</summary>
		public static Camera main
		{
			get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
		}

		/// <summary>For an orthographic camera looking down +z; z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			var height = orthographicSize * 2f;
			var width = height * pixelWidth / pixelHeight;
			var origin = transform.position;
			return new Vector3(origin.x + (position.x / pixelWidth - 0.5f) * width, origin.y + (position.y / pixelHeight - 0.5f) * height, origin.z + position.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		public Bounds bounds { get { return new Bounds(transform.position + center, size); } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class ParticleSystem : Component
	{
		public float duration = 5f;
		float startTime;

		void OnEnable() { startTime = Time.time; }

		/// <summary>Alive for its duration after it starts; with children, while a child system is alive too.</summary>
		public bool IsAlive(bool withChildren)
		{
			return Time.time < startTime + duration ||
				withChildren && transform.children.Any(t => t.GetComponent<ParticleSystem>() is ParticleSystem child && child.IsAlive(true));
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}
}
