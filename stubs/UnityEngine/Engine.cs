// Part of the stand-in for the game engine: the scene, the frame loop, script messages, cloning and the host's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<Exception> errors = new List<Exception>();
		private static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		// The scene's root objects, in order.
		public static IReadOnlyList<GameObject> RootObjects { get { return roots.AsReadOnly(); } }

		// Exceptions thrown by the scripts' messages, in order.
		public static List<Exception> Errors { get { return errors; } }
		public static bool QuitRequested { get; internal set; }

		// Empties the scene and the prefabs (without OnDestroy); time, input, screen and random
		// numbers go back to their start.
		public static void Reset()
		{
			foreach (GameObject go in roots)
			{
				MarkDestroyed(go);
			}
			foreach (GameObject go in prefabs.Values)
			{
				MarkDestroyed(go);
			}
			roots.Clear();
			prefabs.Clear();
			pendingDestroys.Clear();
			coroutines.Clear();
			errors.Clear();
			Input.Reset();
			Time.Reset();
			Screen.width = 1920;
			Screen.height = 1080;
			Random.InitState(1);
			QuitRequested = false;
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++)
			{
				Frame();
			}
		}

		// Time, Awake, Start, Update, bodies, OnGUI, coroutines, audio, destroys, one-frame input.
		public static void Frame()
		{
			Time.Advance();
			foreach (GameObject go in roots.ToArray())
			{
				AwakeTree(go);
			}
			for (List<MonoBehaviour> starting = Behaviours(false); starting.Count > 0; starting = Behaviours(false))
			{
				foreach (MonoBehaviour b in starting)
				{
					if (!b.started && Runs(b))
					{
						b.started = true;
						Send(b, "Start", null);
					}
				}
			}
			// Unlike Unity, no FixedUpdate or LateUpdate is ever sent, and bodies move after
			// Update instead of in a physics step before it.
			SendAll(Behaviours(true), "Update");
			foreach (GameObject go in LiveObjects())
			{
				foreach (Rigidbody2D body in go.GetComponents<Rigidbody2D>())
				{
					body.Step(Time.deltaTime);
				}
			}
			SendAll(Behaviours(true), "OnGUI");
			// Coroutines resume after OnGUI here, while in Unity those waiting on yield null
			// resume right after Update, before LateUpdate and OnGUI.
			foreach (Coroutine co in coroutines.ToArray())
			{
				co.Advance();
			}
			coroutines.RemoveAll(co => co.done);
			foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>())
			{
				if (source.enabled)
				{
					source.Advance(Time.unscaledDeltaTime);
				}
			}
			DestroyPending();
			Input.EndFrame();
		}

		// Input for the next frame.
		public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }
		public static void Touch(int fingerId, Vector2 screenPosition) { Input.SetTouch(fingerId, screenPosition, false); }
		public static void Release(int fingerId) { Input.SetTouch(fingerId, Vector2.zero, true); }

		// a gets OnCollisionEnter2D about b with the normal, b about a with -normal.
		public static void Contact(GameObject a, GameObject b, Vector2 normal)
		{
			if (!a || !b || !a.activeInHierarchy || !b.activeInHierarchy)
			{
				return;
			}
			Vector2 point = (a.transform.position + b.transform.position) / 2f;
			Collision2D ca = new Collision2D() { gameObject = b, contacts = new ContactPoint2D[] { new ContactPoint2D() { point = point, normal = normal } } };
			Collision2D cb = new Collision2D() { gameObject = a, contacts = new ContactPoint2D[] { new ContactPoint2D() { point = point, normal = -normal } } };
			foreach (Component c in a.components.ToArray())
			{
				Send(c, "OnCollisionEnter2D", ca);
			}
			foreach (Component c in b.components.ToArray())
			{
				Send(c, "OnCollisionEnter2D", cb);
			}
		}

		// Takes the object out of the scene and keeps it for Resources.Load under the path.
		public static void AddPrefab(string path, GameObject prefab)
		{
			prefab.transform.Detach();
			prefabs[path] = prefab;
		}

		internal static void AddRoot(GameObject go)
		{
			if (!roots.Contains(go))
			{
				roots.Add(go);
			}
			go.sceneRoot = true;
		}

		internal static void RemoveRoot(GameObject go)
		{
			roots.Remove(go);
			go.sceneRoot = false;
		}

		// The active scene objects in tree order.
		internal static List<GameObject> LiveObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject root in roots.ToArray())
			{
				Collect(root, list, true);
			}
			return list;
		}

		private static void Collect(GameObject go, List<GameObject> list, bool liveOnly)
		{
			if (!liveOnly || (go.activeSelf && go.Alive))
			{
				list.Add(go);
				foreach (Transform child in go.transform.children)
				{
					Collect(child.gameObject, list, liveOnly);
				}
			}
		}

		private static bool Runs(MonoBehaviour b) { return b.Alive && b.enabled && b.gameObject.activeInHierarchy; }

		private static List<MonoBehaviour> Behaviours(bool started)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in LiveObjects())
			{
				foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
				{
					if (b.awoken && b.started == started && b.enabled)
					{
						list.Add(b);
					}
				}
			}
			return list;
		}

		// Skips those destroyed or switched off meanwhile.
		private static void SendAll(List<MonoBehaviour> list, string message)
		{
			foreach (MonoBehaviour b in list)
			{
				if (Runs(b))
				{
					Send(b, message, null);
				}
			}
		}

		internal static void AwakeTree(GameObject go)
		{
			if (go.activeInHierarchy)
			{
				foreach (Component c in go.components.ToArray())
				{
					AwakeComponent(c);
				}
				foreach (Transform child in go.transform.children.ToArray())
				{
					AwakeTree(child.gameObject);
				}
			}
		}

		internal static void AwakeComponent(Component c)
		{
			if (!c.awoken && c.Alive)
			{
				c.awoken = true;
				// Unlike Unity, no OnEnable follows Awake, here or anywhere else in the frame.
				Send(c, "Awake", null);
			}
		}

		// Calls a script's message method, public or not, found through its classes.
		internal static void Send(Component c, string message, object argument)
		{
			MethodInfo m = c is MonoBehaviour && c.Alive ? FindMessage(c.GetType(), message, argument == null ? null : argument.GetType()) : null;
			if (m != null)
			{
				Invoke(c, m, argument);
			}
		}

		private static MethodInfo FindMessage(Type type, string message, Type argumentType)
		{
			string key = type.AssemblyQualifiedName + ":" + message;
			MethodInfo found;
			if (messages.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (found == null && m.Name == message && (ps.Length == 0 || (ps.Length == 1 && argumentType != null && ps[0].ParameterType.IsAssignableFrom(argumentType))))
					{
						found = m;
					}
				}
			}
			messages[key] = found;
			return found;
		}

		// An exception is printed and kept in Errors, and the frame goes on.
		internal static void Invoke(Object target, MethodInfo m, object argument)
		{
			try
			{
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		internal static void Report(Exception e)
		{
			errors.Add(e);
			Debug.LogException(e);
		}

		// OnDestroy goes to the awoken components of the whole tree, parents first.
		private static void DestroyPending()
		{
			while (pendingDestroys.Count > 0)
			{
				Object o = pendingDestroys[0];
				pendingDestroys.RemoveAt(0);
				GameObject go = OwnerOf(o);
				List<GameObject> tree = new List<GameObject>();
				if (o.destroyed || o is Transform || go == null)
				{
					o.destroyed = o.destroyed || go == null;
					continue;
				}
				Collect(go, tree, false);
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.components.ToArray())
					{
						if (c.awoken && (o == go || o == c))
						{
							Send(c, "OnDestroy", null);
						}
					}
				}
				if (o == go)
				{
					go.transform.Detach();
					MarkDestroyed(go);
				}
				else
				{
					o.destroyed = true;
					go.components.Remove((Component)o);
				}
			}
		}

		private static void MarkDestroyed(GameObject go)
		{
			List<GameObject> tree = new List<GameObject>();
			Collect(go, tree, false);
			foreach (GameObject g in tree)
			{
				g.destroyed = true;
				foreach (Component c in g.components)
				{
					c.destroyed = true;
				}
			}
		}

		internal static GameObject OwnerOf(Object o)
		{
			return o is Component ? ((Component)o).gameObject : o as GameObject;
		}

		// Clones the object's whole tree: new component instances that get the serialized fields,
		// with references inside the tree pointing at the copies. Awake follows if it is active.
		internal static Object Clone(Object original, Pose pose)
		{
			if (!original)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = OwnerOf(original);
			if (source == null)
			{
				return original.Copy();
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Behaviour)
				{
					((Behaviour)pair.Value).enabled = ((Behaviour)pair.Key).enabled;
				}
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, map, 0);
				}
			}
			AddRoot(copy);
			if (pose != null)
			{
				copy.transform.position = pose.position;
				copy.transform.localEulerAngles = pose.rotation.eulerAngles;
			}
			AwakeTree(copy);
			return map[original];
		}

		private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			// Every copy keeps its source's name, while Unity adds "(Clone)" to the name of the
			// root of an instantiated copy.
			GameObject copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			copy.SetActiveRaw(source.activeSelf);
			Transform from = source.transform;
			if (from is RectTransform)
			{
				copy.transform.ReplaceWith(new RectTransform() { sizeDelta = ((RectTransform)from).sizeDelta });
			}
			Transform to = copy.transform;
			to.localPosition = from.localPosition;
			to.localScale = from.localScale;
			to.localEulerAngles = from.localEulerAngles;
			map[source] = copy;
			map[from] = to;
			foreach (Component c in source.components)
			{
				if (!(c is Transform) && c.Alive)
				{
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.gameObject = copy;
					copy.components.Add(n);
					map[c] = n;
				}
			}
			foreach (Transform child in from.children)
			{
				Transform childCopy = CopyTree(child.gameObject, map).transform;
				childCopy.parentTransform = to;
				to.children.Add(childCopy);
			}
			return copy;
		}

		private static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in Serialization.Fields(from.GetType()))
			{
				f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, depth));
			}
		}

		// Engine objects inside the tree map to their copies, others stay; lists and serializable
		// classes are copied deeply, values as they are.
		private static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
		{
			Object mapped;
			Type element = Serialization.ElementType(type);
			if (value == null || type.IsValueType || value is string)
			{
				return value;
			}
			if (value is Object)
			{
				return map.TryGetValue((Object)value, out mapped) ? mapped : value;
			}
			if (element != null)
			{
				IList from = (IList)value;
				IList list = Serialization.NewList(type, element, from.Count);
				for (int i = 0; i < from.Count; i++)
				{
					list[i] = CopyValue(from[i], element, map, depth);
				}
				return list;
			}
			if (depth > 10)
			{
				return null;
			}
			object copy = Serialization.New(value.GetType());
			CopyFields(value, copy, map, depth + 1);
			return copy;
		}
	}
}
