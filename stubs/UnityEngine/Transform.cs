// Part of the stand-in for the game engine: the object tree with positions (no rotation or scale applied to children).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent { get { return this.parentTransform; } set { SetParent(value, true); } }
		public IEnumerator GetEnumerator() { return new List<Transform>(this.children).GetEnumerator(); }

		// The world position is the parent's plus the local one.
		public Vector3 position
		{
			get { return this.parentTransform == null ? this.localPosition : this.parentTransform.position + this.localPosition; }
			set { this.localPosition = this.parentTransform == null ? value : value - this.parentTransform.position; }
		}


		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			// Adds to each angle on its own, whereas Unity composes a rotation in local space, so
			// turns about several axes can end on other angles.
			Vector3 e = this.localEulerAngles;
			this.localEulerAngles = new Vector3(Mathf.Repeat(e.x + xAngle, 360f), Mathf.Repeat(e.y + yAngle, 360f), Mathf.Repeat(e.z + zAngle, 360f));
		}

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = this.position;
			Transform root = this;
			while (root.parentTransform != null)
			{
				root = root.parentTransform;
			}
			bool inScene = root.gameObject.sceneRoot;
			Detach();
			if (p != null)
			{
				this.parentTransform = p;
				p.children.Add(this);
			}
			else if (inScene)
			{
				Engine.AddRoot(this.gameObject);
			}
			if (worldPositionStays)
			{
				this.position = world;
			}
			Engine.AwakeTree(this.gameObject);
		}

		internal void Detach()
		{
			if (this.parentTransform != null)
			{
				this.parentTransform.children.Remove(this);
				this.parentTransform = null;
			}
			Engine.RemoveRoot(this.gameObject);
		}

		// A direct child by name, or a path of names like "a/b".
		public Transform Find(string path)
		{
			Transform current = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (next == null && child.name == part)
					{
						next = child;
					}
				}
				if (next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		// Puts the given transform in this one's place: same object, parent, children and values.
		internal void ReplaceWith(Transform t)
		{
			t.gameObject = this.gameObject;
			t.localPosition = this.localPosition;
			t.localScale = this.localScale;
			t.localEulerAngles = this.localEulerAngles;
			t.parentTransform = this.parentTransform;
			if (this.parentTransform != null)
			{
				List<Transform> siblings = this.parentTransform.children;
				siblings[siblings.IndexOf(this)] = t;
			}
			foreach (Transform child in this.children)
			{
				child.parentTransform = t;
				t.children.Add(child);
			}
			this.children.Clear();
			this.gameObject.components[0] = t;
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100f, 100f);

		public Rect rect { get { return new Rect(-this.sizeDelta.x / 2f, -this.sizeDelta.y / 2f, this.sizeDelta.x, this.sizeDelta.y); } }
	}
}
