// Stand-in for Unity's scene objects (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): the members the game's scripts call, with Unity's names, so that the
// scripts run here as they do in Unity. Engine.cs drives them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object equals null and converts to false, as in Unity.
		public static implicit operator bool(Object obj) {
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			if (!a && !b)
				return true;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return other is Object obj ? this == obj : other == null && !this;
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// Clones a GameObject with its children and components. References that point inside the
		/// original point at the matching part of the clone; others stay.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			GameObject clone = ((GameObject)original).CloneInto(null, map);
			foreach (var pair in map) {
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, (Component)pair.Value, map);
			}
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			return clone;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType) {
				if (type == typeof(MonoBehaviour))
					continue;
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = field.GetValue(from);
					if (value is Object obj && map.TryGetValue(obj, out Object inClone))
						value = inClone;
					field.SetValue(to, value);
				}
			}
		}

		public static void Destroy(Object obj) {
			Destroy(obj, 0);
		}

		/// <summary>
		/// Takes effect at the end of the frame in which t seconds have passed.
		/// </summary>
		public static void Destroy(Object obj, float t) {
			Engine.destroys.Add(new KeyValuePair<Object, double>(obj, Engine.now + t));
		}

		/// <summary>
		/// Components of type T on the live objects that are active in hierarchy.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object {
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object {
		private bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			active = value;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Components of type T on this object and its descendants, active ones only.
		/// </summary>
		public T[] GetComponentsInChildren<T>() {
			var found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found) {
			if (!activeInHierarchy)
				return;
			found.AddRange(components.OfType<T>());
			foreach (Transform child in transform.children)
				child.gameObject.Collect(found);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			Attach(component);
			return component;
		}

		void Attach(Component component) {
			component.gameObject = this;
			components.Add(component);
		}

		/// <summary>
		/// Calls the method of that name on each script of this object; a method without a
		/// parameter ignores the value, as in Unity.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(script, methodName, value);
		}

		internal GameObject CloneInto(Transform parent, Dictionary<Object, Object> map) {
			var clone = new GameObject(name);
			clone.active = active;
			clone.transform.parent = parent;
			clone.transform.localPosition = transform.localPosition;
			map[this] = clone;
			map[transform] = clone.transform;
			foreach (Component component in components.Where(c => !(c is Transform))) {
				var copy = (Component)Activator.CreateInstance(component.GetType());
				clone.Attach(copy);
				map[component] = copy;
			}
			foreach (Transform child in transform.children.ToList())
				child.gameObject.CloneInto(clone.transform, map);
			return clone;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name {
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() {
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>
		/// Runs the routine to its first yield now; the frame resumes it when its wait is over.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
		}
	}

	/// <summary>
	/// No rotation or scale: a position is the parent's position plus the local one.
	/// </summary>
	public class Transform : Component {
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;

		/// <summary>
		/// Keeps the world position, as Unity does.
		/// </summary>
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Vector3 position {
			get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform is null ? value : value - parentTransform.position;
		}
	}
}
