// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only the members the game's scripts call, run by Engine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object model for Engine's frame loop. It departs from Unity in clone names
	/// and rotation, in member checks on destroyed components, and in transforms that only add up
	/// positions.
	/// </summary>
	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}

	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Unity names the copy with a (Clone) suffix and applies the rotation. This stub keeps the
		/// original's name and ignores the rotation argument.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			bool wasBuilding = Engine.building;
			Engine.building = true;
			GameObject copy = Clone(source, null);
			Engine.building = wasBuilding;
			copy.transform.localPosition = position;
			copy.Wake();
			return copy;
		}

		static GameObject Clone(GameObject source, Transform parent)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			copy.activeSelf = source.activeSelf;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			if (parent != null) copy.transform.Attach(parent);
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component added = (Component)Activator.CreateInstance(c.GetType());
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (t != typeof(MonoBehaviour) && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Object).Assembly))
							f.SetValue(added, f.GetValue(c));
				copy.Add(added);
			}
			foreach (Transform child in source.transform.children) Clone(child.gameObject, copy.transform);
			return copy;
		}

		public static void Destroy(Object obj)
		{
			if (!IsNull(obj)) Engine.doomed.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.kept = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T found && !c.destroyed) return found;
			return null;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		public Transform transform { get; private set; }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform();
			Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal void Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		internal void Wake()
		{
			if (Engine.building || destroyed || !activeInHierarchy) return;
			foreach (MonoBehaviour b in components.FindAll(c => c is MonoBehaviour))
				if (!b.awoken)
				{
					b.awoken = true;
					Engine.Call(b, "Awake");
				}
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Wake();
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Wake();
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T found && !c.destroyed) return found;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Add(c);
			Wake();
			return c;
		}

		public bool CompareTag(string value) { return tag == value; }

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(go => !go.destroyed && go.activeInHierarchy && go.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		/// <summary>
		/// This is the only member here that checks for a destroyed component. Unity also throws
		/// MissingReferenceException from gameObject and most other members.
		/// </summary>
		public Transform transform
		{
			get
			{
				if (destroyed) throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
				return gameObject.transform;
			}
		}

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public bool CompareTag(string value) { return gameObject.tag == value; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal float wait;
		internal int frame;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = null;
			for (Type t = GetType(); m == null && t != null; t = t.BaseType)
				m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Engine.Run(new Coroutine { owner = this, methodName = methodName, routine = (IEnumerator)m.Invoke(this, null) });
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.Run(new Coroutine { owner = this, routine = routine });
		}

		public void StopCoroutine(string methodName)
		{
			Engine.coroutines.RemoveAll(c => c.owner == this && c.methodName == methodName);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public float rotationZ;

		/// <summary>
		/// World position is only the sum of the parents' local positions. Unity also applies each
		/// parent's rotation and scale.
		/// </summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				Attach(value);
				position = world;
			}
		}

		internal void Attach(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}

		public Transform GetChild(int index) { return children[index]; }
		public void Translate(Vector3 translation) { localPosition = localPosition + translation; }
		/// <summary>
		/// Only the z angle is kept, as a plain running sum in rotationZ; Unity rotates about all
		/// three axes.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) { rotationZ += zAngle; }
	}
}
