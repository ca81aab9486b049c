// Stands in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public enum Space { World, Self }

	public class Object {
		string objectName;
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>A destroyed object counts as false, as a missing one does.</summary>
		public static implicit operator bool(Object o){ return (object)o != null && !o.destroyed; }

		/// <summary>Copies a game object with its children and components; references inside the copy point into the copy.</summary>
		public static Object Instantiate(Object original){
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			// Only game objects can be copied here, because a component passed in fails this cast;
			// Unity also instantiates a component and returns the matching component of the copy.
			GameObject copy = CopyTree((GameObject)original, null, map);
			foreach(Object o in map.Values){
				if(o is GameObject) continue;
				for(Type t = o.GetType(); t != typeof(Object); t = t.BaseType){
					foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)){
						object v = f.GetValue(o);
						if(v is Object && map.ContainsKey((Object)v)) f.SetValue(o, map[(Object)v]);
						Array a = v as Array;
						if(a != null && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())){
							Array b = (Array)a.Clone();
							for(int i = 0; i < b.Length; i++){
								Object e = (Object)b.GetValue(i);
								if(e != null && map.ContainsKey(e)) b.SetValue(map[e], i);
							}
							f.SetValue(o, b);
						}
					}
				}
			}
			if(!Engine.loading) Engine.AwakeAll(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map){
			// The copy keeps the source's name unchanged, whereas Unity appends "(Clone)" to the
			// name of an instantiated root.
			GameObject g = new GameObject(source.name);
			g.layer = source.layer;
			g.transform.parent = parent;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			map[source] = g;
			map[source.transform] = g.transform;
			foreach(Component c in source.components){
				if(c is Transform) continue;
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = g;
				MonoBehaviour mb = copy as MonoBehaviour;
				if(mb != null) mb.awoken = mb.started = false;
				g.components.Add(copy);
				map[c] = copy;
			}
			foreach(Transform child in source.transform.children.ToArray()) CopyTree(child.gameObject, g.transform, map);
			return g;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			GameObject g = (GameObject)Instantiate(original);
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}

		public static void DestroyImmediate(Object o){
			GameObject g = o as GameObject;
			if(g == null){
				Component c = (Component)o;
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			foreach(Transform child in g.transform.children.ToArray()) DestroyImmediate(child.gameObject);
			g.transform.parent = null;
			g.destroyed = true;
			foreach(Component c in g.components) c.destroyed = true;
			Engine.objects.Remove(g);
		}

		/// <summary>Keeps the object's root when another scene loads.</summary>
		public static void DontDestroyOnLoad(Object o){
			GameObject g = o as GameObject ?? ((Component)o).gameObject;
			g.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type){
			foreach(GameObject g in Engine.objects){
				Component c = g.GetComponent(type);
				if(c != null) return c;
			}
			return null;
		}
	}

	public class GameObject : Object {
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool keep;

		/// <summary>A new object joins the scene; Awake waits until a scene under construction is whole.</summary>
		public GameObject(string name){
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T AddComponent<T>() where T : Component, new(){
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if(mb != null && !Engine.loading && Engine.objects.Contains(this)) Engine.Awake(mb);
			return c;
		}

		public Component GetComponent(Type type){
			return components.Find(c => type.IsInstanceOfType(c));
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component[] GetComponentsInChildren(Type type){
			List<Component> found = new List<Component>();
			Collect(transform, type, found);
			return found.ToArray();
		}
		static void Collect(Transform t, Type type, List<Component> found){
			found.AddRange(t.gameObject.components.FindAll(c => type.IsInstanceOfType(c)));
			foreach(Transform child in t.children) Collect(child, type, found);
		}

		/// <summary>Calls the method on every script of this object, as the engine sends its messages.</summary>
		public void SendMessage(string methodName, object value){
			foreach(Component c in components.ToArray()){
				if(c is MonoBehaviour) Engine.Send((MonoBehaviour)c, methodName, value);
			}
		}

		public static GameObject Find(string name){
			// The name is compared whole and activity plays no part; Unity reads a name containing
			// '/' as a path through the hierarchy.
			return Engine.objects.Find(g => g.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Component GetComponent(Type type){ return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component[] GetComponentsInChildren(Type type){ return gameObject.GetComponentsInChildren(type); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	/// <summary>Scripts get the engine's messages (Awake, Start, Update, OnGUI, …) by name.</summary>
	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
	}

	/// <summary>Position and rotation, local to the parent; no scale.</summary>
	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		/// <summary>Setting the parent keeps the local position and rotation.</summary>
		public Transform parent {
			get { return parentTransform; }
			// Unity instead keeps the world position and rotation when the parent is set through
			// this property.
			set {
				if(parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if(value != null) value.children.Add(this);
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public void Translate(Vector3 translation, Space relativeTo){
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo){
			if(relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(eulerAngles);
			else rotation = Quaternion.Euler(eulerAngles) * rotation;
		}

		public void LookAt(Vector3 worldPosition){
			rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
		}
	}
}
