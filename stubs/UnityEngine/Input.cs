// Part of the stand-in for the game engine: input set by the host, virtual time and the screen size.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	// What the host set for this frame: Engine.PressKey, Touch and Release; no mouse.
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly List<Touch> touchList = new List<Touch>();

		public static bool multiTouchEnabled = true;

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool anyKey { get { return keysDown.Count > 0; } }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }

		internal static void SetTouch(int fingerId, Vector2 position, bool release)
		{
			for (int i = 0; i < touchList.Count; i++)
			{
				Touch t = touchList[i];
				if (t.fingerId == fingerId)
				{
					t.position = release ? t.position : position;
					t.phase = release ? TouchPhase.Ended : (t.phase == TouchPhase.Began ? TouchPhase.Began : TouchPhase.Moved);
					touchList[i] = t;
					return;
				}
			}
			if (!release)
			{
				Touch touch = new Touch();
				touch.fingerId = fingerId;
				touch.position = position;
				touch.phase = TouchPhase.Began;
				touchList.Add(touch);
			}
		}

		// Clears what lasts one frame: key downs and ended touches; touches that began
		// or moved stay as stationary.
		internal static void EndFrame()
		{
			keysDown.Clear();
			touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touchList.Count; i++)
			{
				Touch t = touchList[i];
				t.phase = TouchPhase.Stationary;
				touchList[i] = t;
			}
		}

		internal static void Reset()
		{
			EndFrame();
			touchList.Clear();
			multiTouchEnabled = true;
		}
	}

	// Virtual time: each frame is 1/60 s, scaled by timeScale for time and deltaTime.
	public static class Time
	{
		static Time()
		{
			timeScale = 1f;
		}

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; }

		internal static void Advance()
		{
			frameCount++;
			unscaledDeltaTime = 1f / 60f;
			unscaledTime += unscaledDeltaTime;
			deltaTime = unscaledDeltaTime * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			timeScale = 1f;
			time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
			frameCount = 0;
		}
	}

	// Set by the host.
	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}
}
