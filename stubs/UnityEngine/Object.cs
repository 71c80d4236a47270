/*
 * Stand-in for the Unity engine, not the engine: the objects, components and messages that the
 * game's scripts use, with no rendering, physics or audio output. Sounds and links are printed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		
		public virtual string name { get; set; }
		
		/// <summary>
		/// False for a missing or destroyed object, as the engine's test of an object is.
		/// </summary>
		public static implicit operator bool (Object obj)
		{
			return obj != null && !obj.destroyed;
		}
		
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject (original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		
		public static void Destroy (Object obj, float delay)
		{
			Engine.Destroy (obj, delay);
		}
	}
	
	public class GameObject : Object
	{
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeSelf = true;
		
		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}
		
		internal bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		
		/// <summary>
		/// Finds an active object by name, or by a path such as "Parent/Child".
		/// </summary>
		public static GameObject Find (string name)
		{
			string[] path = name.Split ('/', 2);
			foreach (GameObject obj in Engine.objects)
			{
				if (obj.name != path[0] || !obj.activeInHierarchy)
					continue;
				if (path.Length == 1)
					return obj;
				Transform child = obj.transform.Find (path[1]);
				if (child != null && child.gameObject.activeInHierarchy)
					return child.gameObject;
			}
			return null;
		}
		
		public void SetActive (bool value)
		{
			activeSelf = value;
		}
		
		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}
		
		public T GetComponent<T> ()
		{
			foreach (Component component in components)
				if (component is T found)
					return found;
			return default;
		}
		
		/// <summary>
		/// Calls the method of that name on each script of this object.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (Component component in components.ToArray ())
				if (component is MonoBehaviour script)
					script.Call (methodName, value);
		}
	}
	
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		
		public Transform transform
		{
			get { return gameObject.transform; }
		}
		
		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}
		
		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
		
		public void SendMessage (string methodName, object value = null)
		{
			gameObject.SendMessage (methodName, value);
		}
	}
	
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		
		private Transform parentTransform;
		private readonly List<Transform> children = new List<Transform> ();
		
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}
		
		/// <summary>
		/// Finds a child by name, or by a path such as "Child/Grandchild"; inactive ones too.
		/// </summary>
		public Transform Find (string path)
		{
			Transform found = this;
			foreach (string part in path.Split ('/'))
			{
				found = found.children.Find (child => child.name == part);
				if (found == null)
					return null;
			}
			return found;
		}
		
		public void LookAt (Vector3 target)
		{
			rotation = Quaternion.LookRotation (target - position);
		}
		
		/// <summary>
		/// Moves along this object's own axes.
		/// </summary>
		public void Translate (Vector3 translation)
		{
			position += rotation * translation;
		}
	}
	
	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.StartCoroutine (routine);
		}
		
		/// <summary>
		/// Runs this script's method of that name, private ones included, with the value where it
		/// takes one; a method that returns IEnumerator runs as a coroutine.
		/// </summary>
		internal void Call (string methodName, object value = null)
		{
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return;
			object result = method.Invoke (this, method.GetParameters ().Length == 0 ? null : new[] { value });
			if (result is IEnumerator routine)
				StartCoroutine (routine);
		}
	}
	
	public class Collider : Component
	{
		public bool enabled = true;
	}
	
	public class Camera : Component
	{
		/// <summary>
		/// The first camera on an active object.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject obj in Engine.objects)
					if (obj.activeInHierarchy && obj.GetComponent<Camera> () is Camera camera)
						return camera;
				return null;
			}
		}
	}
	
	public class TextMesh : Component
	{
		public string text = string.Empty;
	}
	
	public class AudioClip : Object
	{
		public float length;
	}
	
	public class AudioSource : Component
	{
		public float volume = 1f;
		public float pitch = 1f;
		
		/// <summary>
		/// Stands in for the speaker: prints the clip's name.
		/// </summary>
		public void PlayOneShot (AudioClip clip, float volumeScale)
		{
			Console.WriteLine ("sound: " + clip.name);
		}
	}
	
	public class AnimationState
	{
		public float speed = 1f;
		public float time;
	}
	
	/// <summary>
	/// Holds the states that the scripts set; nothing is animated here.
	/// </summary>
	public class Animation : Component
	{
		private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		
		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey (name))
					states[name] = new AnimationState ();
				return states[name];
			}
		}
		
		public void Play (string animation)
		{
		}
		
		public void CrossFade (string animation, float fadeLength)
		{
		}
	}
	
	public class Mesh : Object
	{
	}
	
	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}
	
	public class SkinnedMeshRenderer : Component
	{
		public Mesh sharedMesh;
	}
	
	public class HideInInspector : Attribute
	{
	}
	
	public class WaitForSeconds
	{
		internal readonly float seconds;
		
		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}
