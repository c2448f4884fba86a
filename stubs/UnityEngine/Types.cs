// Stand-in for the Unity engine, which can't be had here: math types, the camera, audio and the
// bridge to the Android app.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// As Unity does: about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		}

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The first active camera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in EngineHost.objects)
					if (g.activeInHierarchy && g.GetComponent<Camera>() is Camera c) return c;
				return null;
			}
		}
	}

	/// <summary>
	/// Clips are blank placeholders one second long: a one-shot sound stops playing after it, a
	/// looped one plays on.
	/// </summary>
	public class AudioSource : Behaviour
	{
		const float ClipLength = 1;
		public float volume = 1;
		public bool loop;
		bool playing;
		float startedAt;

		public bool isPlaying { get { return playing && (loop || Time.unscaledTime - startedAt < ClipLength); } }

		public void Play()
		{
			playing = true;
			startedAt = Time.unscaledTime;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	/// <summary>
	/// The Android app that hosts the game is a plain stand-in: each call is printed, and it never
	/// calls back into the game.
	/// </summary>
	public class AndroidJavaObject
	{
		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine("android: " + methodName + "(" + string.Join(", ", args) + ")");
		}

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new()
		{
			return new T();
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}
}
