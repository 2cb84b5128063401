// Stand-in for Unity's physics, animation and navigation: plain motion stepped with each frame.
// Agents walk straight to their destination, rigidbodies fall by their velocity, colliders are
// spheres that raise OnTriggerEnter when they start to overlap, and an Animator plays the events of
// its attack clip when "attack" turns true.
using System;
using System.Collections.Generic;
using UnityEngine.AI;

namespace UnityEngine
{
	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public bool isKinematic;
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
		public void AddForce(Vector3 force)
		{
			// Unity's default AddForce applies force × fixed time step ÷ mass at the next physics
			// step; this stub adds the change to the velocity at once, with the step fixed at
			// 0.02, so a force of 1000 on a mass of 1 gives 20 units per second straight away.
			if (!isKinematic) velocity += force * (0.02f / mass);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal float worldRadius { get { Vector3 s = transform.lossyScale; return this is SphereCollider sc ? sc.radius * Mathf.Max(MathF.Abs(s.x), Mathf.Max(MathF.Abs(s.y), MathF.Abs(s.z))) : 0f; } }
	}

	public class SphereCollider : Collider { public float radius = 0.5f; }

	public class CharacterJoint : Component { public Vector3 anchor; }

	public class AnimationEvent
	{
		public string functionName;
		public int intParameter;
		public float time;
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		/// <summary>The events of the attack clip, at their times in seconds at speed 1.</summary>
		public AnimationEvent[] attackEvents = new AnimationEvent[0];
		[NonSerialized] Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
		[NonSerialized] float m_clipStart = -1f, m_clipSpeed;
		[NonSerialized] int m_next;

		public bool GetBool(string name) { return m_bools.TryGetValue(name, out bool v) && v; }
		public void SetBool(string name, bool value)
		{
			bool old = GetBool(name);
			m_bools[name] = value;
			if (name == "attack" && value && !old && enabled && speed > 0f)
			{
				m_clipStart = Time.time;
				m_clipSpeed = speed;
				m_next = 0;
			}
		}
		internal void Tick()
		{
			if (m_clipStart < 0f) return;
			while (enabled && m_next < attackEvents.Length && Time.time - m_clipStart >= attackEvents[m_next].time / m_clipSpeed)
			{
				AnimationEvent e = attackEvents[m_next++];
				SendMessage(e.functionName, e.intParameter, SendMessageOptions.DontRequireReceiver);
			}
			if (!enabled || m_next >= attackEvents.Length) m_clipStart = -1f;
		}
	}

	public static class Physics
	{
		static readonly Vector3 s_gravity = new Vector3(0f, -9.81f, 0f);
		static HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in UnityHost.s_objects)
				if (go.live)
					foreach (Component c in go.m_components)
						if (c is Collider col && col.enabled) list.Add(col);
			return list;
		}
		static bool Overlap(Collider a, Collider b)
		{
			return Vector3.Distance(a.transform.position, b.transform.position) <= a.worldRadius + b.worldRadius;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().FindAll(c => Vector3.Distance(c.transform.position, position) <= c.worldRadius + radius).ToArray();
		}

		static bool Touching(Collider a, Collider b)
		{
			return a && b && a.enabled && b.enabled && (a.isTrigger || b.isTrigger);
		}

		internal static void Reset() { s_touching.Clear(); }

		internal static void Step(float dt)
		{
			foreach (GameObject go in UnityHost.s_objects.ToArray())
			{
				if (!go.live) continue;
				foreach (Component c in go.m_components.ToArray())
				{
					if (c is NavMeshAgent agent && agent.enabled && agent.m_destination.HasValue)
					{
						Vector3 to = agent.m_destination.Value - go.transform.position;
						float dist = to.magnitude, step = agent.speed * dt;
						go.transform.position = dist <= step ? agent.m_destination.Value : go.transform.position + to * (step / dist);
					}
					else if (c is Rigidbody rb && !rb.isKinematic && rb.constraints != RigidbodyConstraints.FreezeAll)
					{
						rb.velocity += s_gravity * dt;
						go.transform.position += rb.velocity * dt;
					}
					else if (c is Animator anim)
					{
						anim.Tick();
					}
				}
			}

			List<Collider> cols = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
					if ((cols[i].isTrigger || cols[j].isTrigger) && Overlap(cols[i], cols[j]))
					{
						now.Add((cols[i], cols[j]));
						if (!s_touching.Contains((cols[i], cols[j]))) entered.Add((cols[i], cols[j]));
					}
			s_touching = now;
			// A contact that an earlier one of this step switched off (a landed or spent shot) is dropped.
			foreach ((Collider a, Collider b) in entered)
			{
				if (Touching(a, b)) a.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
				if (Touching(a, b)) b.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float radius = 0.5f;
		public int avoidancePriority = 50;
		[NonSerialized] internal Vector3? m_destination;
		/// <summary>
		/// This stub stores any target and always returns true, while Unity's SetDestination
		/// returns false when the request fails, for instance when the agent is not on a NavMesh.
		/// </summary>
		public bool SetDestination(Vector3 target)
		{
			m_destination = target;
			return true;
		}
	}

	public class NavMeshObstacle : Behaviour { }
}
