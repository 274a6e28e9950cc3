// Stand-in for the Unity engine (UnityEngine): objects, game objects and components.
// A plain host that lets the game's scripts run; no renderer and no physics simulation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps every game object in the player loop's list and treats a destroyed object as null.
	/// Scripts are found and called by reflection, and on waking they get only Awake, where Unity
	/// also sends OnEnable; unlike Unity, destroying an object sends no OnDestroy.
	/// </summary>
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			// Destruction happens at once in this stub; Unity delays it until after the current
			// Update loop.
			if (obj is GameObject go) go.destroyTree();
			else if (obj is Component c) c.gameObject.components.Remove(c);
			obj.destroyed = true;
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.keptOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c)) return c;
				}
			}
			return null;
		}

		/// <summary>A destroyed object compares equal to null, as in the engine.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object obj) { return obj != null; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		bool active = true;

		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			attach(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>Activating a game object wakes the components that were added while it was inactive.</summary>
		public void SetActive(bool value)
		{
			active = value;
			if (activeInHierarchy) wakeTree();
		}

		/// <summary>[RequireComponent] types are added first; Awake runs at once on an active object.</summary>
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (getComponent(required.type) == null) AddComponent(required.type);
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			attach(component);
			if (activeInHierarchy) component.wake();
			return component;
		}

		void attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)getComponent(typeof(T));
		}

		internal Component getComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		/// <summary>
		/// Matches the whole name only; Unity also reads a name containing / as a path through the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
			{
				if (go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		/// <summary>Calls the named method on every script of this object, with value when the method takes one.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour mb) mb.call(methodName, value);
			}
		}

		void wakeTree()
		{
			foreach (Component c in components.ToArray()) c.wake();
			foreach (Transform child in transform.children.ToArray())
			{
				if (child.gameObject.activeInHierarchy) child.gameObject.wakeTree();
			}
		}

		internal void destroyTree()
		{
			foreach (Transform child in transform.children.ToArray()) child.gameObject.destroyTree();
			transform.parent = null;
			foreach (Component c in components) c.destroyed = true;
			destroyed = true;
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T found = gameObject.activeInHierarchy ? GetComponent<T>() : null;
			for (int i = 0; found == null && i < transform.childCount; i++)
			{
				found = transform.GetChild(i).GetComponentInChildren<T>();
			}
			return found;
		}

		internal virtual void wake() { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>Scripts: the player loop calls Awake, Start, Update and LateUpdate on them, runs their coroutines and Invoke timers.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal readonly List<KeyValuePair<string, IEnumerator>> routines = new List<KeyValuePair<string, IEnumerator>>();
		internal readonly List<Invocation> invocations = new List<Invocation>();

		internal override void wake()
		{
			if (awoken) return;
			awoken = true;
			call("Awake", null);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			startRoutine(null, routine);
		}

		public void StartCoroutine(string methodName)
		{
			startRoutine(methodName, (IEnumerator)call(methodName, null));
		}

		public void StopCoroutine(string methodName)
		{
			routines.RemoveAll(r => r.Key == methodName);
		}

		public void StopAllCoroutines()
		{
			routines.Clear();
		}

		void startRoutine(string key, IEnumerator routine)
		{
			// runs at once up to its first yield, as the engine does
			if (step(routine)) routines.Add(new KeyValuePair<string, IEnumerator>(key, routine));
		}

		public void Invoke(string methodName, float time)
		{
			invocations.Add(new Invocation { method = methodName, due = Time.time + time, repeat = -1 });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invocations.Add(new Invocation { method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		internal object call(string methodName, object value)
		{
			for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != methodName) continue;
					int count = m.GetParameters().Length;
					try
					{
						if (count == 0) return m.Invoke(this, null);
						if (count == 1) return m.Invoke(this, new object[] { value });
					}
					catch (TargetInvocationException e)
					{
						// the engine logs a script's exception and goes on
						Debug.LogException(e.InnerException);
						return null;
					}
				}
			}
			return null;
		}

		/// <summary>One step of a coroutine; an exception is logged and ends it.</summary>
		internal static bool step(IEnumerator routine)
		{
			// Only MoveNext is called and the yielded value is ignored, so every yield waits one
			// frame here, unlike Unity, which honours WaitForSeconds and the other yield
			// instructions.
			try { return routine.MoveNext(); }
			catch (Exception e)
			{
				Debug.LogException(e);
				return false;
			}
		}

		internal class Invocation
		{
			public string method;
			public float due;
			public float repeat;
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 forward { get; private set; } = Vector3.forward;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// The local position is kept, so the world position moves with the new parent;
				// Unity's parent setter keeps the world position instead.
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public Vector3 position
		{
			// Only the parents' offsets are summed; Unity also applies their rotation and scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		/// <summary>No turn without a target.</summary>
		public void LookAt(Transform target)
		{
			if (target == null) return;
			forward = (target.position - position).normalized;
		}
	}
}
