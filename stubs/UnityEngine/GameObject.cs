// Part of the stand-in for the game engine: game objects, components, behaviours and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool sceneRoot;
		private bool active = true;

		/// <summary>
		/// Any string is taken as a tag here, whereas Unity throws when a tag that is not defined
		/// in the project is set or searched for.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			Transform t = new Transform();
			t.gameObject = this;
			this.components.Add(t);
			if (inScene)
			{
				Engine.AddRoot(this);
			}
		}

		public Transform transform { get { return (Transform)this.components[0]; } }
		public bool activeSelf { get { return this.active; } }

		// Active itself and all its parents, in the scene, not destroyed.
		public bool activeInHierarchy
		{
			get
			{
				Transform t = this.transform;
				for (; t.parent != null; t = t.parent)
				{
					if (!t.gameObject.active)
					{
						return false;
					}
				}
				return t.gameObject.active && t.gameObject.sceneRoot && Alive;
			}
		}

		internal void SetActiveRaw(bool value) { this.active = value; }

		public void SetActive(bool value)
		{
			this.active = value;
			if (value)
			{
				Engine.AwakeTree(this);
			}
		}

		private Component GetComponent(Type type)
		{
			foreach (Component c in this.components)
			{
				if (type.IsInstanceOfType(c) && c.Alive)
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			Component c = GetComponent(typeof(T));
			return c == null ? default(T) : (T)(object)c;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in this.components)
			{
				if (c is T && c.Alive)
				{
					found.Add((T)(object)c);
				}
			}
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		// Adding a RectTransform puts it in the place of the Transform.
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(this.transform is RectTransform))
				{
					this.transform.ReplaceWith(new RectTransform());
				}
				return this.transform;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			this.components.Add(c);
			if (activeInHierarchy)
			{
				Engine.AwakeComponent(c);
			}
			return c;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (go.name == name)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (go.tag == tag)
				{
					found.Add(go);
				}
			}
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		internal bool awoken;
		internal bool started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return this.gameObject.transform; } }
		public override string name { get { return this.gameObject.name; } set { this.gameObject.name = value; } }
		public string tag { get { return this.gameObject.tag; } set { this.gameObject.tag = value; } }

		public T GetComponent<T>() { return this.gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return this.gameObject.GetComponents<T>(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here: changing it runs no OnEnable or OnDisable, as Unity does when a
		/// behaviour is enabled or disabled.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs the first step at once, the next ones once a frame.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine(this, routine);
			Engine.coroutines.Add(co);
			co.Step();
			return co;
		}
	}

	public sealed class Coroutine
	{
		private readonly MonoBehaviour owner;
		private readonly IEnumerator routine;
		private object waitFor;
		private int lastFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		// Stops with its object; a web request it waits for is waited out here, so runs repeat.
		internal void Advance()
		{
			if (!this.owner || !this.owner.gameObject.activeInHierarchy)
			{
				this.done = true;
			}
			if (this.done || this.lastFrame == Time.frameCount)
			{
				return;
			}
			if (this.waitFor is WWW)
			{
				((WWW)this.waitFor).Wait();
			}
			// Any yielded value other than a web request just resumes the routine on the next
			// frame, whereas Unity honours yield instructions such as timed waits.
			Step();
		}

		internal void Step()
		{
			this.lastFrame = Time.frameCount;
			try
			{
				this.done = !this.routine.MoveNext();
			}
			catch (Exception e)
			{
				this.done = true;
				Engine.Report(e);
			}
			this.waitFor = this.done ? null : this.routine.Current;
		}
	}
}
