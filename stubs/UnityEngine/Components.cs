// Part of the stand-in for the game engine: built-in components (bodies, contacts, camera, renderers, particles, audio).
using System;

namespace UnityEngine
{
	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;

		// A force acts over one physics step of 0.02 s.
		public void AddForce(Vector2 force) { this.velocity += force * 0.02f; }

		/// <summary>
		/// Called once per frame with that frame's deltaTime, whereas Unity moves bodies in fixed
		/// physics steps; there is no mass, so AddForce matches Unity's default force mode only for
		/// a body of mass 1.
		/// </summary>
		internal void Step(float deltaTime)
		{
			this.velocity.y += -9.81f * this.gravityScale * deltaTime;
			this.transform.position += (Vector3)(this.velocity * deltaTime);
		}
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
		public Vector2 normal;
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public ContactPoint2D[] contacts;
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		// The first active camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.LiveObjects())
				{
					Camera cam = go.GetComponent<Camera>();
					if (go.tag == "MainCamera" && cam != null && cam.enabled)
					{
						return cam;
					}
				}
				return null;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// Always an orthographic projection that ignores the camera's rotation, whereas a Unity
		/// camera may be perspective or rotated.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = this.transform.position;
			return new Vector3((p.x - c.x) / (2f * this.orthographicSize * this.aspect) + 0.5f, (p.y - c.y) / (2f * this.orthographicSize) + 0.5f, p.z - c.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}

	public sealed class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public sealed class TrailRenderer : Renderer
	{
		// Removes the trail's points; none are drawn here.
		public void Clear() { }
	}

	public sealed class ParticleSystem : Component
	{
		public MinMaxGradient startColor = new MinMaxGradient(Color.white);
		public int maxParticles = 1000;

		public MainModule main { get { return new MainModule(this); } }

		// Writes through to its system.
		public struct MainModule
		{
			private readonly ParticleSystem system;

			internal MainModule(ParticleSystem system) { this.system = system; }

			public MinMaxGradient startColor { get { return this.system.startColor; } set { this.system.startColor = value; } }
			public int maxParticles { get { return this.system.maxParticles; } set { this.system.maxParticles = value; } }
		}

		[Serializable]
		public struct MinMaxGradient
		{
			public Color color;

			public MinMaxGradient(Color color) { this.color = color; }
		}
	}

	// Nothing is heard: the play state and time advance with the frames.
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;

		public bool isPlaying { get; private set; }
		public float time { get; set; }

		public void Play() { this.isPlaying = this.clip != null; }

		public void Stop()
		{
			this.isPlaying = false;
			this.time = 0f;
		}

		internal void Advance(float deltaTime)
		{
			if (!this.isPlaying)
			{
				return;
			}
			this.time += deltaTime * this.pitch;
			if (this.clip == null || (this.time >= this.clip.length && !(this.loop && this.clip.length > 0f)))
			{
				Stop();
			}
			else if (this.time >= this.clip.length)
			{
				this.time %= this.clip.length;
			}
		}
	}
}
