// Stands in for the Unity engine: the scene objects, components and values that the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Transform
	{
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);
	}

	public class GameObject
	{
		public Transform transform = new Transform ();
		private List<Component> components = new List<Component> ();

		// The host's side: the scene adds the components.
		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			foreach (Component component in components) {
				if (component is T) {
					return (T)(object)component;
				}
			}
			return default(T);
		}
	}

	public class AudioSource : Component
	{
		public float volume = 1f;
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Color color = new Color (1f, 1f, 1f, 1f);
	}
}
