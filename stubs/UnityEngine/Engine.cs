// Stand-in for Unity's engine: the loop that plays the scene, one fixed step of Time.deltaTime at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<(GameObject gameObject, int frame)> destroys = new List<(GameObject, int)>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int frame;

		// Empties the scene and sets the time back to 0.
		public static void Clear()
		{
			objects.Clear();
			behaviours.Clear();
			destroys.Clear();
			routines.Clear();
			touching.Clear();
			frame = 0;
		}

		public static void Run(float seconds)
		{
			for (int end = Due(seconds); frame < end;) Step();
		}

		public static void Step()
		{
			foreach (MonoBehaviour behaviour in Live())
				if (!behaviour.awoken) Awake(behaviour);
			foreach (MonoBehaviour behaviour in Live())
				if (behaviour.awoken && !behaviour.started)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			// Only FixedUpdate is sent each step. Update and LateUpdate are never called here,
			// unlike Unity, which calls them every frame.
			foreach (MonoBehaviour behaviour in Live()) Send(behaviour, "FixedUpdate");
			Triggers();
			foreach (var entry in routines.ToArray())
				if (entry.frame <= frame && routines.Remove(entry) && entry.owner.gameObject.live) Advance(entry.owner, entry.routine);
			foreach (var entry in destroys.ToArray())
				if (entry.frame <= frame && destroys.Remove(entry)) Remove(entry.gameObject);
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			routines.RemoveAll(r => r.owner.destroyed);
			touching.RemoveWhere(pair => pair.Item1.destroyed || pair.Item2.destroyed);
			frame++;
		}

		// The step by which the given seconds from now have passed.
		internal static int Due(float seconds)
		{
			return frame + (int)Math.Ceiling(seconds / Time.deltaTime - 0.001);
		}

		static MonoBehaviour[] Live()
		{
			return behaviours.Where(b => b.gameObject.live).ToArray();
		}

		internal static void Awake(MonoBehaviour behaviour)
		{
			behaviour.awoken = true;
			Send(behaviour, "Awake");
		}

		// Calls a message by its name, whatever its access, where the behaviour has it.
		internal static object Send(MonoBehaviour behaviour, string name, params object[] args)
		{
			Type type = behaviour.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo method))
				methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// Runs a coroutine to its next yield and keeps it for the step it waits for.
		internal static void Advance(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext()) routines.Add((owner, routine, routine.Current is WaitForSeconds wait ? Math.Max(Due(wait.seconds), frame + 1) : frame + 1));
		}

		static void Remove(GameObject gameObject)
		{
			gameObject.destroyed = true;
			foreach (Component component in gameObject.components) component.destroyed = true;
			foreach (Transform child in gameObject.transform.children) Remove(child.gameObject);
		}

		internal static IEnumerable<SphereCollider> Colliders(int layerMask)
		{
			return objects.Where(o => o.live && (layerMask & 1 << o.layer) != 0).SelectMany(o => o.components.OfType<SphereCollider>());
		}

		// OnTriggerEnter to both objects when a trigger first overlaps another collider.
		static void Triggers()
		{
			SphereCollider[] colliders = Colliders(~0).ToArray();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					SphereCollider a = colliders[i], b = colliders[j];
					// Any pair with a trigger counts here, with no Rigidbody needed. In Unity, one
					// of the two must have a Rigidbody for trigger messages.
					if (!a.isTrigger && !b.isTrigger) continue;
					// When the two part, the pair is only forgotten: no OnTriggerExit is sent,
					// unlike Unity.
					if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) touching.Remove((a, b));
					else if (touching.Add((a, b)))
					{
						foreach (MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>()) Send(behaviour, "OnTriggerEnter", b);
						foreach (MonoBehaviour behaviour in b.gameObject.components.OfType<MonoBehaviour>()) Send(behaviour, "OnTriggerEnter", a);
					}
				}
		}
	}
}
