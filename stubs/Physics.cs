// Stand-in for the Unity engine's physics: sphere colliders, rays, and the enter messages sent
// when two colliders begin to overlap. Nothing is pushed or falls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f; // around its transform's position
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class ConstantForce : Behaviour
	{
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static Collider[] Live () => EngineLoop.Active().SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled).ToArray();
		static float Radius (Collider c) => c is SphereCollider s ? s.radius : 0f;

		/// <summary>The nearest collider that the ray meets within maxDistance, skipping one that holds the ray's origin.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = default(RaycastHit);
			foreach (var c in Live())
			{
				var offset = ray.origin - c.transform.position;
				float b = Vector3.Dot(offset, ray.direction), inside = offset.sqrMagnitude - Radius(c) * Radius(c), disc = b * b - inside;
				if (inside <= 0f || disc < 0f)
					continue;
				float distance = -b - (float)Math.Sqrt(disc);
				if (distance < 0f || distance > maxDistance)
					continue;
				maxDistance = distance;
				var point = ray.origin + ray.direction * distance;
				hitInfo = new RaycastHit { collider = c, point = point, normal = (point - c.transform.position).normalized };
			}
			return hitInfo.collider != null;
		}

		// Two colliders of different hierarchies that begin to overlap: each side gets
		// OnTriggerEnter when either is a trigger, else OnCollisionEnter.
		internal static void Step ()
		{
			var live = Live();
			var now = new List<(Collider, Collider)>();
			for (int i = 0; i < live.Length; i++)
				for (int j = i + 1; j < live.Length; j++)
				{
					Collider a = live[i], b = live[j];
					if (a.transform.root == b.transform.root || Vector3.Distance(a.transform.position, b.transform.position) >= Radius(a) + Radius(b))
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)) || touching.Contains((b, a)))
						continue;
					if (a.isTrigger || b.isTrigger)
					{
						a.SendMessage("OnTriggerEnter", b);
						b.SendMessage("OnTriggerEnter", a);
					}
					else
					{
						a.SendMessage("OnCollisionEnter", new Collision { collider = b });
						b.SendMessage("OnCollisionEnter", new Collision { collider = a });
					}
				}
			touching.Clear();
			touching.UnionWith(now);
		}
	}
}
