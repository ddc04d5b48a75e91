// Stand-in for the Unity engine's scene objects: GameObject, its components and the messages the
// engine sends them (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy). No renderer,
// no physics, no editor; the host drives it through UnityEngine.Host.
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

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		/// <summary>
		/// Destroys at once and accepts only a GameObject, since any other Object fails the cast.
		/// Unity also destroys components and delays destruction until after the current Update
		/// loop.
		/// </summary>
		public static void Destroy(Object obj) { ((GameObject)obj).Destroy(); }

		/// <summary>
		/// Does nothing here, while Unity keeps the target alive across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		/// <summary>
		/// Copies a GameObject with its components and children, points the copies' references inside
		/// the copied tree at the copies, and switches the copy on. Assets are built inactive by the
		/// host, so the copy is switched on whatever the original's state.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			var map = new Dictionary<Object, Object>();
			var copy = ((GameObject)original).Clone(map);
			foreach (var o in map.Values)
				for (var t = o.GetType(); t != null; t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						var value = f.GetValue(o) as Object;
						if (value != null && map.ContainsKey(value))
							f.SetValue(o, map[value]);
					}
			copy.activeSelf = false;
			copy.SetActive(true);
			return copy;
		}

		internal Object Copy(Dictionary<Object, Object> map)
		{
			var copy = (Object)MemberwiseClone();
			map[this] = copy;
			return copy;
		}

		/// <summary>The components of the active objects in the scene, enabled or not.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			Host.objects.Add(this);
			transform = new Transform { gameObject = this };
			components.Add(transform);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>On an active object the new component's Awake, then OnEnable, run at once.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			component.gameObject = this;
			components.Add(component);
			if (activeInHierarchy)
				component.Wake();
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			// Searches this object and all children whether they are active or not. Unity by
			// default returns only components found on active GameObjects.
			return GetComponent<T>() ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			var parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
			if (!value && parentActive)
				Switch(false);
			activeSelf = value;
			if (value && parentActive)
				Switch(true);
		}

		/// <summary>Calls the named method, public or private, on each of this object's components.</summary>
		public void SendMessage(string methodName, params object[] args)
		{
			// A method that no component has is skipped silently, while Unity's default
			// SendMessage logs an error when there is no receiver.
			foreach (var component in components.ToArray())
				component.Send(methodName, args);
		}

		// OnEnable or OnDisable over this object and its active children; switching off stops their coroutines.
		void Switch(bool on)
		{
			foreach (var component in components.ToArray())
			{
				if (on)
					component.Wake();
				else if (component.isEnabled)
					component.Send("OnDisable");
			}
			if (!on)
				foreach (var routine in Host.coroutines.Where(r => r.owner.gameObject == this))
					routine.done = true;
			foreach (var child in transform.children.ToArray())
				if (child.gameObject.activeSelf)
					child.gameObject.Switch(on);
		}

		internal void Destroy()
		{
			if (destroyed)
				return;
			foreach (var child in transform.children.ToArray())
				child.gameObject.Destroy();
			SetActive(false);
			destroyed = true;
			foreach (var component in components)
			{
				if (component.awoken)
					component.Send("OnDestroy");
				component.destroyed = true;
			}
			transform.parent = null;
			Host.objects.Remove(this);
		}

		internal GameObject Clone(Dictionary<Object, Object> map)
		{
			var copy = (GameObject)Copy(map);
			copy.components = components.ConvertAll(c =>
			{
				var component = (Component)c.Copy(map);
				component.awoken = component.started = false;
				return component;
			});
			((Transform)map[transform]).children = transform.children.ConvertAll(t => t.gameObject.Clone(map).transform);
			Host.objects.Add(copy);
			return copy;
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }

		internal bool isEnabled { get { var behaviour = this as Behaviour; return behaviour == null || behaviour.enabled; } }

		internal void Wake()
		{
			if (!awoken)
			{
				awoken = true;
				Send("Awake");
			}
			if (isEnabled)
				Send("OnEnable");
		}

		internal MethodInfo Find(string methodName, int argCount)
		{
			for (var t = GetType(); t != null; t = t.BaseType)
			{
				var method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == argCount);
				if (method != null)
					return method;
			}
			return null;
		}

		internal void Send(string methodName, params object[] args)
		{
			var method = Find(methodName, args.Length);
			if (method != null)
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				if (gameObject.activeInHierarchy)
					Send(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine up to its first yield at once; the frame loop runs the rest.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = this, routine = routine };
			Host.coroutines.Add(coroutine);
			coroutine.done = !coroutine.Step();
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Find(methodName, 0).Invoke(this, null));
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		int resumeFrame;
		float resumeTime;

		// false once the routine has ended; null waits a frame, WaitForSeconds that much of Time.time.
		internal bool Step()
		{
			if (Time.frameCount < resumeFrame || Time.time < resumeTime)
				return true;
			if (!routine.MoveNext())
				return false;
			var wait = routine.Current as WaitForSeconds;
			resumeFrame = Time.frameCount + 1;
			resumeTime = wait == null ? 0f : Time.time + wait.seconds;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null)
					_parent.children.Remove(this);
				// Reparenting keeps localPosition and localRotation, so the world pose follows the
				// new parent. In Unity, assigning parent keeps the world position and rotation.
				_parent = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			if (relativeTo == Space.Self)
				localRotation = localRotation * Quaternion.Euler(eulerAngles);
			else
				rotation = Quaternion.Euler(eulerAngles) * rotation;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}
}
