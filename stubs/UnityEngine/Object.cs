// Stands in for the Unity engine's object model: objects, game objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// False for null and for a destroyed object, as the engine's own check is.
		public static implicit operator bool (Object o) { return (object)o != null && !o.destroyed; }

		/// <summary>
		/// Unlike Unity, which gives the clone the rotation passed in, this stub ignores the
		/// rotation argument.
		/// </summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject clone = (original as GameObject ?? ((Component)(Object)original).gameObject).Clone ();
			clone.name += "(Clone)";
			clone.transform.position = position;
			return original is GameObject ? (T)(Object)clone : (T)(Object)clone.GetComponent (original.GetType ());
		}

		public static void Destroy (Object obj, float t = 0f)
		{
			if (obj) PlayerLoop.destroys.Add ((obj, PlayerLoop.now + t));
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return PlayerLoop.objects.Where (g => g.activeInHierarchy).Select (g => g.GetComponent (typeof (T)) as T).FirstOrDefault (c => c);
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		bool active = true;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			PlayerLoop.objects.Add (this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// This stub only sets the flag, while Unity also sends OnEnable or OnDisable to the
		/// object's behaviours.
		/// </summary>
		public void SetActive (bool value) { active = value; }

		public T GetComponent<T> () where T : Component { return GetComponent (typeof (T)) as T; }
		public T[] GetComponents<T> () where T : Component { return components.OfType<T> ().ToArray (); }
		public Component GetComponent (string type) { return components.Find (c => c.GetType ().Name == type); }
		internal Component GetComponent (Type type) { return components.Find (type.IsInstanceOfType); }

		/// <summary>
		/// Unity runs Awake and OnEnable inside AddComponent on an active object; this stub calls
		/// neither here.
		/// </summary>
		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public static GameObject Find (string name) { return PlayerLoop.objects.Find (g => g.name == name && g.activeInHierarchy); }
		public static GameObject FindWithTag (string tag) { return PlayerLoop.objects.Find (g => g.tag == tag && g.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return PlayerLoop.objects.FindAll (g => g.tag == tag && g.activeInHierarchy).ToArray (); }

		// A copy with its children, each component copied field by field and pointed at the copy.
		internal GameObject Clone ()
		{
			var clone = new GameObject (name) { tag = tag, active = active };
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localEulerAngles = transform.localEulerAngles;
			foreach (var component in components.Where (c => !(c is Transform)))
				clone.components.Add (component.CopyTo (clone));
			foreach (Transform child in transform)
				child.gameObject.Clone ().transform.SetParent (clone.transform);
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }

		internal Component CopyTo (GameObject owner)
		{
			var copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			if (copy is MonoBehaviour behaviour) behaviour.started = false;
			return copy;
		}

		public override string ToString () { return GetType ().Name; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		public override string ToString () { return GetType ().Name + (enabled ? " enabled" : " disabled"); }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine) { PlayerLoop.StartRoutine (this, routine, false); }
		public void StopAllCoroutines () { PlayerLoop.StopRoutines (this); }

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			PlayerLoop.StartRoutine (this, Repeat (PlayerLoop.Method (GetType (), methodName, 0), time, repeatRate), true);
		}

		IEnumerator Repeat (System.Reflection.MethodInfo method, float time, float repeatRate)
		{
			yield return new WaitForSeconds (time);
			while (true) {
				method.Invoke (this, null);
				yield return new WaitForSeconds (repeatRate);
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localEulerAngles;

		public Vector3 position {
			// Unlike Unity, the parent's rotation and scale are ignored here; world position is
			// just the sum of the local positions up the chain.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform parent { get { return parentTransform; } set { SetParent (value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }

		// The local position stays as it is.
		public void SetParent (Transform newParent)
		{
			// Unity's SetParent keeps the world position by default; here the world position moves
			// with the new parent.
			parentTransform?.children.Remove (this);
			parentTransform = newParent;
			newParent?.children.Add (this);
		}

		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }

		public override string ToString () { return "Transform " + position + " " + localEulerAngles; }
	}
}
