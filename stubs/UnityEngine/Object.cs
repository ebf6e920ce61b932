// Stand-in for Unity's engine: objects, components and behaviours, as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			return ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			// The copy keeps the original's name, unlike Unity, which adds "(Clone)" to the root's
			// name. Passing anything but a GameObject throws here, whereas Unity also clones
			// components.
			GameObject copy = ((GameObject)original).Copy(map, null);
			copy.activeSelf = true;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, (Component)pair.Value, map);
			foreach (MonoBehaviour behaviour in map.Values.OfType<MonoBehaviour>())
				if (behaviour.gameObject.live)
					Engine.Awake(behaviour);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Only public fields are copied here. Unity also copies private fields marked
			// SerializeField. Arrays other than Object[], and all lists, are shared with the
			// original here instead of copied as in Unity.
			foreach (FieldInfo field in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if ((field.Attributes & FieldAttributes.NotSerialized) != 0) continue;
				object value = field.GetValue(from);
				if (value is Object[] array)
				{
					array = (Object[])array.Clone();
					for (int i = 0; i < array.Length; i++)
						if (array[i] is Object item && map.TryGetValue(item, out Object itemCopy)) array[i] = itemCopy;
					value = array;
				}
				else if (value is Object reference && map.TryGetValue(reference, out Object referenceCopy)) value = referenceCopy;
				field.SetValue(to, value);
			}
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.objects.Where(o => o.live).SelectMany(o => o.components).OfType<T>().ToArray();
		}

		public static void Destroy(Object obj, float t = 0)
		{
			// A component passed here is ignored, unlike Unity, which removes the component.
			if (obj is GameObject gameObject) Engine.destroys.Add((gameObject, Engine.Due(t)));
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		internal bool live { get { return !destroyed && activeSelf && (transform.parent is null || transform.parent.gameObject.live); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Add(component);
			return component;
		}

		void Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour) Engine.behaviours.Add(behaviour);
		}

		internal GameObject Copy(Dictionary<Object, Object> map, Transform parent)
		{
			var copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component component in components.Skip(1))
			{
				var componentCopy = (Component)Activator.CreateInstance(component.GetType());
				copy.Add(componentCopy);
				map[component] = componentCopy;
			}
			foreach (Transform child in transform.children) child.gameObject.Copy(map, copy.transform);
			return copy;
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public void SetActive(bool value)
		{
			// Only the flag changes: no OnEnable or OnDisable is sent, unlike Unity.
			activeSelf = value;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(o => o.live && o.tag == tag).ToArray();
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Animation animation { get { return gameObject.animation; } }

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Advance(this, routine);
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Engine.Send(this, methodName));
		}
	}

	public class ParticleSystem : Component
	{
		public float duration;
	}

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
	}

	public enum WrapMode
	{
		Loop = 2,
	}

	public class HideInInspector : Attribute
	{
	}

	public class Material : Object
	{
	}
}
