// A stand-in for the Unity engine, which no package registry serves: only the members that the game's
// scripts and the example host call. Nothing is rendered, laid out, timed or played aloud.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
	}

	public class GameObject : Object
	{
		private readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf { get; private set; } = true;
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}
		/// <summary>
		/// Only records the flag here; Unity also calls OnEnable or OnDisable on the object's
		/// scripts when the state changes.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
		}
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public T GetComponent<T>()
		{
			return components.Find(c => c is T) is T found ? found : default;
		}
		/// <summary>
		/// Gathers matching components of every descendant whether it is active or not, unlike
		/// Unity, whose overload without includeInactive skips inactive objects.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			foreach (Component component in components)
			{
				if (component is T t)
				{
					found.Add(t);
				}
			}
			foreach (Transform child in transform.children)
			{
				found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color white => new Color(1f, 1f, 1f, 1f);
	}

	public static class Mathf
	{
		public static int Min(int a, int b) => Math.Min(a, b);
		public static int Max(int a, int b) => Math.Max(a, b);
		public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
		public static int Abs(int value) => Math.Abs(value);
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();
		/// <summary>The upper bound is excluded, as in the engine's int overload.</summary>
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Application
	{
		/// <summary>The folder of the built game, beside which its data files are copied.</summary>
		public static string dataPath => AppContext.BaseDirectory;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Play is called with no clip, while in Unity it turns false
		/// once the clip ends.
		/// </summary>
		public void Play()
		{
			isPlaying = clip != null;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		/// <summary>The alpha of the last cross-fade asked for; no fade is animated.</summary>
		public float alpha { get; private set; } = 1f;
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			this.alpha = alpha;
		}
	}

	public class Image : Graphic
	{
	}

	public class Text : Graphic
	{
		public string text;
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public GameObject pointerDrag;
		public GameObject pointerEnter;
	}

	public interface IDropHandler
	{
		void OnDrop(PointerEventData eventData);
	}

	public interface IPointerEnterHandler
	{
		void OnPointerEnter(PointerEventData eventData);
	}

	public interface IPointerExitHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}
}
