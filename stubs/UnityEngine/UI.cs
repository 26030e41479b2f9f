// Part of the stand-in for the game engine: user interface components and placeholder namespaces.
using System;
using System.Reflection;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
		public int fontSize = 14;

		// 1.2 times the font size for each line.
		public float preferredHeight { get { return string.IsNullOrEmpty(this.text) ? 0f : this.text.Split('\n').Length * this.fontSize * 1.2f; } }
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class InputField : MonoBehaviour
	{
		public string text = string.Empty;
	}

	public class CanvasScaler : MonoBehaviour
	{
	}

	public class ScrollRect : MonoBehaviour
	{
		public Vector2 normalizedPosition;
	}

	// Stands in for the click event: a click calls the target's method, named here, by reflection.
	public class Button : MonoBehaviour
	{
		public MonoBehaviour target;
		public string method;

		public void Click()
		{
			if (!this.gameObject.activeInHierarchy || !this.target)
			{
				return;
			}
			for (Type t = this.target.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(this.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
				{
					Engine.Invoke(this.target, m, null);
					return;
				}
			}
			Debug.LogError("No method " + this.method + " on " + this.target.GetType().Name);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}
}
