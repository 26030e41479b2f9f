// Part of the stand-in for the game engine: the base object, instantiation, destruction, resources, assets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private string objectName;
		internal bool destroyed;

		public virtual string name { get { return this.objectName; } set { this.objectName = value; } }

		internal bool Alive { get { return !this.destroyed; } }

		// A destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public override bool Equals(object other) { return (other == null || other is Object) && this == (Object)other; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return this.name + " (" + GetType().Name + ")"; }

		internal Object Copy()
		{
			Object copy = (Object)MemberwiseClone();
			copy.destroyed = false;
			return copy;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, new Pose(position, rotation)); }

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (obj)
			{
				Engine.pendingDestroys.Add(obj);
			}
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (go is T)
				{
					found.Add((T)(Object)go);
				}
				found.AddRange(go.GetComponents<T>());
			}
			return found.ToArray();
		}
	}

	internal sealed class Pose
	{
		internal readonly Vector3 position;
		internal readonly Quaternion rotation;

		internal Pose(Vector3 position, Quaternion rotation)
		{
			this.position = position;
			this.rotation = rotation;
		}
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			GameObject prefab;
			// Only prefabs registered with Engine are found, and only as GameObject or Object; any
			// other type gives null, whereas Unity also loads sprites, clips and a prefab's
			// components.
			return path != null && Engine.prefabs.TryGetValue(path, out prefab) ? prefab as T : null;
		}
	}

	public sealed class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public sealed class AudioClip : Object
	{
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		// In seconds.
		public float length { get; set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
