// Stand-in for the Unity engine (UnityEngine.dll), which can't be had here: scene objects,
// components and transforms, only as far as the game's scripts and the Player call them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Scene objects live in Engine.objects, and a GameObject holds its components and Transform.
	/// Whether an object is active comes from the chain of parent links. Unlike Unity, Instantiate
	/// accepts only a GameObject and throws on any other Object.
	/// </summary>
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Clones a GameObject with copies of its components and child transforms. Prefabs are kept
		/// inactive in the scene, as assets; their clones are always active.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var clone = source.Clone(source.name + "(Clone)", null);
			clone.transform.localPosition = position;
			clone.transform.localRotation = rotation;
			return clone;
		}

		/// <summary>
		/// Removes the object, its children and its components at once, unlike Unity, which
		/// destroys at the end of the frame, so code after this call already sees the object gone.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject gameObject)
				gameObject.Remove();
			else if (obj is Component component)
				component.Remove();
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool activeSelf = true;

		public Transform transform { get; private set; }

		/// <summary>The new object joins the loaded scene.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		internal bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>Runs the component's Awake at once.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Add(new T());
		}

		private Component Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour)
			{
				Engine.behaviours.Add(behaviour);
				Engine.Send(behaviour, "Awake");
			}
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public void SetActiveRecursively(bool state)
		{
			activeSelf = state;
			foreach (var child in transform.children)
				child.gameObject.SetActiveRecursively(state);
		}

		/// <summary>Calls the method on each component that has it.</summary>
		public void SendMessage(string methodName, SendMessageOptions options)
		{
			bool received = false;
			foreach (var component in components.ToArray())
				received |= Engine.Send(component, methodName);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver");
		}

		internal GameObject Clone(string cloneName, Transform parent)
		{
			var clone = new GameObject(cloneName);
			clone.transform.parent = parent;
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localRotation = transform.localRotation;
			clone.transform.localScale = transform.localScale;
			foreach (var component in components.Where(c => c != transform).ToArray())
				clone.Add(component.Copy());
			foreach (var child in transform.children.ToArray())
				child.gameObject.Clone(child.name, clone.transform);
			return clone;
		}

		internal void Remove()
		{
			foreach (var child in transform.children.ToArray())
				child.gameObject.Remove();
			transform.parent = null;
			foreach (var component in components.ToArray())
				component.Remove();
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component Copy()
		{
			// The shallow copy leaves fields pointing at the original's objects, unlike Unity's
			// Instantiate, which points references inside the cloned hierarchy at the clones.
			return (Component)MemberwiseClone();
		}

		internal virtual void Remove()
		{
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal bool destroyed;

		/// <summary>Gets frame calls: not destroyed, enabled and on an active object.</summary>
		internal bool live
		{
			get { return !destroyed && enabled && gameObject.activeInHierarchy; }
		}

		/// <summary>Runs the routine up to its first yield at once, the rest in later frames.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Step(new Engine.Routine { owner = this, body = routine });
		}

		internal override Component Copy()
		{
			var copy = (MonoBehaviour)base.Copy();
			copy.started = false;
			return copy;
		}

		internal override void Remove()
		{
			base.Remove();
			destroyed = true;
			Engine.behaviours.Remove(this);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting the parent keeps the local position, rotation and scale.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			// Unity's parent setter keeps the world position instead and changes the local values
			// to match.
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Vector3 position
		{
			// Ignores the parent's scale, unlike Unity, which also scales localPosition by the
			// parent's lossy scale.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
		}

		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}

		public Transform FindChild(string name)
		{
			return children.FirstOrDefault(child => child.name == name);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}
	}
}
