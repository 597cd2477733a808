// Stand-in for the Unity engine: the frame loop, which only the stand-in has. The host (the
// example program, or a test) builds a scene in code and calls Tick once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps; // a coroutine, or else
			public string invoke;     // a repeating invoke
			public float at, rate;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();

		internal static IEnumerable<GameObject> Active () => objects.Where(g => g.activeInHierarchy);

		/// <summary>Runs one frame: time, trigger and collision enters, Starts, Updates, due invokes and coroutine steps, then destroys.</summary>
		public static void Tick (float deltaTime)
		{
			Time.frameCount++;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Physics.Step();
			var behaviours = Active().SelectMany(g => g.components).OfType<Behaviour>().ToArray();
			foreach (var b in behaviours)
				if (!b.started && b.isActiveAndEnabled)
				{
					b.started = true;
					b.Send("Start");
				}
			foreach (var b in behaviours)
				if (b.started && b.isActiveAndEnabled)
					b.Send("Update");
			foreach (var r in routines.ToArray())
				Step(r);
			foreach (var o in doomed.ToArray())
				Remove(o);
			doomed.Clear();
		}

		/// <summary>Empties the scene and sets time back, so that runs do not leak into each other.</summary>
		public static void Reset ()
		{
			foreach (var g in objects.ToArray())
				Remove(g);
			doomed.Clear();
			routines.Clear();
			Physics.touching.Clear();
			Time.time = Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Time.frameCount = 0;
		}

		internal static void Start (Routine r)
		{
			routines.Add(r);
			if (r.steps != null)
				Advance(r);
		}

		static void Step (Routine r)
		{
			if (!r.owner || r.steps != null && !r.owner.gameObject.activeInHierarchy)
				routines.Remove(r);
			else if (Time.time + 1e-4f >= r.at && Time.frameCount >= r.frame)
			{
				if (r.steps != null)
					Advance(r);
				else
				{
					r.at += r.rate;
					r.owner.Send(r.invoke);
				}
			}
		}

		static void Advance (Routine r)
		{
			if (!r.steps.MoveNext())
				routines.Remove(r);
			else
			{
				r.at = r.steps.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
				r.frame = Time.frameCount + 1;
			}
		}

		internal static void Destroy (Object o)
		{
			if (o)
				doomed.Add(o);
		}

		// A GameObject leaves the scene with its children; a component leaves its GameObject.
		static void Remove (Object o)
		{
			if (o.destroyed)
				return;
			if (o is GameObject g)
			{
				g.transform.parent?.children.Remove(g.transform);
				foreach (var t in g.transform.Hierarchy().ToArray())
				{
					objects.Remove(t.gameObject);
					t.gameObject.destroyed = true;
					t.gameObject.components.ForEach(c => c.destroyed = true);
				}
			}
			else
			{
				var c = (Component)o;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		/// <summary>
		/// Copies the original's hierarchy with each component's public and [SerializeField] fields;
		/// a reference into the copied hierarchy points at its copy. The copy comes out active and awake.
		/// </summary>
		internal static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			var copies = new Dictionary<Object, Object>();
			var root = Copy(original.transform, null, copies);
			foreach (var pair in copies)
				if (pair.Key is Component c && !(c is Transform))
					foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						if (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
							f.SetValue(pair.Value, CopyOf(f.GetValue(c), copies));
			root.transform.position = position;
			root.transform.rotation = rotation;
			root.SetActive(true);
			return root;
		}

		static GameObject Copy (Transform t, Transform parent, Dictionary<Object, Object> copies)
		{
			var g = new GameObject(parent == null ? t.name + "(Clone)" : t.name);
			g.SetActive(parent != null && t.gameObject.activeSelf); // the root wakes once it is whole
			g.tag = t.tag;
			g.transform.parent = parent;
			g.transform.localPosition = t.localPosition;
			g.transform.localRotation = t.localRotation;
			g.transform.localScale = t.localScale;
			copies[t.gameObject] = g;
			copies[t] = g.transform;
			foreach (var c in t.gameObject.components)
				if (!(c is Transform))
					copies[c] = g.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (var child in t.children)
				Copy(child, g.transform, copies);
			return g;
		}

		static object CopyOf (object value, Dictionary<Object, Object> copies)
		{
			if (value is Object o && copies.TryGetValue(o, out var copy))
				return copy;
			if (!(value is Array a))
				return value;
			var b = (Array)a.Clone();
			for (int i = 0; i < b.Length; i++)
				b.SetValue(CopyOf(a.GetValue(i), copies), i);
			return b;
		}
	}
}
