// Stand-in for the Unity engine's other parts that the scripts use: nothing is drawn or heard,
// animators only keep their values, and a nav mesh agent walks straight to its destination.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		public bool isVisible => enabled && gameObject.activeInHierarchy;
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000f;
		public static Camera main => EngineLoop.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetInteger (string name, int value) => parameters[name] = value;
		public void SetFloat (string name, float value) => parameters[name] = value;
		public void SetBool (string name, bool value) => parameters[name] = value;
		public int GetInteger (string name) => Get<int>(name);
		public float GetFloat (string name) => Get<float>(name);
		public bool GetBool (string name) => Get<bool>(name);
		T Get<T> (string name) => parameters.TryGetValue(name, out var v) ? (T)v : default(T);
		/// <summary>
		/// Plays nothing in this stub, whereas Unity's Animator.Play switches to the named state.
		/// </summary>
		public void Play (string stateName) { }
	}

	public class Animation : Behaviour
	{
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		float? playedAt;

		public void Play () => playedAt = Time.time;
		public bool isPlaying => clip != null && playedAt.HasValue && (loop || Time.time - playedAt.Value < clip.length);
		/// <summary>
		/// Does nothing in this stub, whereas Unity creates a temporary source that plays the clip
		/// at that point.
		/// </summary>
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { }
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3? destination;
		bool stopped;

		public bool isOnNavMesh => true; // there is no nav mesh: the ground is everywhere
		public bool SetDestination (Vector3 target)
		{
			destination = target;
			return true;
		}
		public void Stop () => stopped = true;
		public void Resume () => stopped = false;

		void Update ()
		{
			if (stopped || destination == null)
				return;
			var way = destination.Value - transform.position;
			float step = speed * Time.deltaTime;
			transform.position = way.magnitude <= step ? destination.Value : transform.position + way.normalized * step;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds; // game time

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class WaitForFixedUpdate
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine(message);
		public static void LogWarning (object message) => Console.WriteLine("Warning: " + message);
		public static void LogError (object message) => Console.WriteLine("Error: " + message);
		/// <summary>
		/// Draws nothing here, unlike Unity, which shows the line in the scene view.
		/// </summary>
		public static void DrawLine (Vector3 start, Vector3 end, Color color, float duration) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
	}
}

namespace UnityEngine.EventSystems
{
	// Only so that the namespace exists: src/ReplaceSelection.cs imports it and uses nothing in it.
	public class EventSystem : Behaviour
	{
	}
}
