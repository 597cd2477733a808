// Stand-in for the Unity engine, not the engine itself: a plain replacement that lets the game's
// scripts run in a console process, nothing drawn or heard. EngineLoop.Tick runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		// A destroyed object compares equal to null, as in the engine.
		static bool IsNull (Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator == (Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object o) => !IsNull(o);
		public override bool Equals (object o) => ReferenceEquals(this, o);
		public override int GetHashCode () => base.GetHashCode();

		public static void Destroy (Object o) => EngineLoop.Destroy(o);
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) => EngineLoop.Instantiate(original, position, rotation);
		public static T FindObjectOfType<T> () where T : Component => EngineLoop.Active().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public Transform transform { get; }

		public GameObject (string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			EngineLoop.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			active = value;
			// Deactivating sends nothing in this stub, whereas Unity calls OnDisable on the
			// enabled behaviours that leave the scene.
			if (activeInHierarchy)
				Wake();
		}

		// Awake and OnEnable for this object and its active children, once it is active in the scene.
		void Wake ()
		{
			foreach (var b in components.OfType<Behaviour>().ToArray())
				b.Wake();
			foreach (var child in transform.children.ToArray())
				if (child.gameObject.active)
					child.gameObject.Wake();
		}

		internal T Attach<T> (T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var c = Attach(new T());
			if (activeInHierarchy && c is Behaviour b)
				b.Wake();
			return c;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T>().FirstOrDefault();
		public static GameObject Find (string name) => EngineLoop.Active().FirstOrDefault(g => g.name == name);
		public static GameObject[] FindGameObjectsWithTag (string tag) => EngineLoop.Active().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public bool CompareTag (string t) => gameObject.tag == t;

		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T> () where T : Component => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T> () where T : Component => transform.Hierarchy().SelectMany(t => t.gameObject.components).OfType<T>().ToArray();

		public T GetComponentInParent<T> () where T : Component
		{
			for (var t = transform; t != null; t = t.parent)
				if (t.GetComponent<T>() is T c)
					return c;
			return null;
		}

		public void SendMessage (string methodName, object value = null)
		{
			// When no behaviour has the method, nothing happens here, whereas Unity's default
			// RequireReceiver option logs an error.
			foreach (var b in gameObject.components.OfType<Behaviour>().Where(b => b.enabled).ToArray())
				b.Send(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		public bool enabled = true;
		internal bool awake, started;
		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;

		internal void Wake ()
		{
			if (!awake)
			{
				awake = true;
				Send("Awake");
			}
			if (enabled)
				Send("OnEnable");
		}

		// Calls the method of that name, private or public, if the script has one; what it throws
		// is logged, as the engine does, and the frame goes on.
		internal void Send (string message, object arg = null)
		{
			var key = (GetType(), message);
			if (!messages.TryGetValue(key, out var m))
				messages[key] = m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				// A message method that returns IEnumerator, such as a coroutine Start, only
				// builds its iterator here, so its body never runs; Unity runs such a Start as a
				// coroutine.
				m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void InvokeRepeating (string methodName, float time, float repeatRate) => EngineLoop.Start(new EngineLoop.Routine { owner = this, invoke = methodName, at = Time.time + time, rate = repeatRate });
		/// <summary>
		/// Returns void, where Unity returns a Coroutine; here a yielded WaitForFixedUpdate or
		/// IEnumerator just waits one frame.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) => EngineLoop.Start(new EngineLoop.Routine { owner = this, steps = routine });
	}
}
