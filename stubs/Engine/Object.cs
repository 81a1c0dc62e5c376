// Stand-in for Unity's objects, game objects, components and transforms: only what the game's scripts call.
// The engine is not rebuilt; a host program creates the objects and delivers the messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private bool destruido;

		public virtual string name { get; set; }

		// A destroyed object tests false, as null does.
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destruido;
		}

		internal virtual void Destroi()
		{
			destruido = true;
		}

		public static void DestroyImmediate(Object o)
		{
			// For a Component this only marks it destroyed, and it stays in its GameObject's
			// component list; Unity removes it.
			if (o)
				o.Destroi();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Unlike Unity, the copy holds only the object tree, with names, active flags and
			// local placements. No components besides each Transform are copied, and original must
			// be a GameObject.
			GameObject copia = Copia((GameObject)original, null);
			copia.name += "(Clone)";
			copia.transform.position = position;
			copia.transform.rotation = rotation;
			return copia;
		}

		private static GameObject Copia(GameObject original, Transform pai)
		{
			GameObject copia = new GameObject(original.name);
			copia.active = original.active;
			copia.transform.parent = pai;
			copia.transform.localPosition = original.transform.localPosition;
			copia.transform.localRotation = original.transform.localRotation;
			copia.transform.localScale = original.transform.localScale;
			foreach (Transform filho in original.transform)
				Copia(filho.gameObject, copia.transform);
			return copia;
		}

		// The live components of active objects, in an array of the type asked for.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> achados = new List<Object>();
			// Unity also skips objects whose parents are inactive; this stub checks only each
			// object's own flag.
			foreach (GameObject g in GameObject.todos)
				if (g.active)
					achados.AddRange(g.componentes.FindAll(type.IsInstanceOfType));
			Object[] resultado = (Object[])Array.CreateInstance(type, achados.Count);
			achados.CopyTo(resultado);
			return resultado;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> todos = new List<GameObject>();
		internal readonly List<Component> componentes = new List<Component>();

		public bool active = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			todos.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			componentes.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)componentes.Find(c => c is T);
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform filho in transform)
				filho.gameObject.SetActiveRecursively(state);
		}

		// Calls the method of that name, private or not, on each script of the object.
		public void SendMessage(string methodName)
		{
			bool recebida = false;
			foreach (Component c in componentes.ToArray())
			{
				MethodInfo metodo = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (metodo != null)
				{
					metodo.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
					recebida = true;
				}
			}
			if (!recebida)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		internal override void Destroi()
		{
			base.Destroi();
			todos.Remove(this);
			foreach (Transform filho in transform)
				filho.gameObject.Destroi();
			transform.parent = null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	// Position and rotation are world values, worked out through the parents.
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> filhos = new List<Transform>();
		private Transform pai;

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// Keeps the world position and rotation, as Unity does.
		public Transform parent
		{
			get { return pai; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (pai != null)
					pai.filhos.Remove(this);
				pai = value;
				if (pai != null)
					pai.filhos.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return pai == null ? localPosition : pai.TransformPoint(localPosition); }
			set { localPosition = pai == null ? value : pai.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return pai == null ? localRotation : pai.rotation * localRotation; }
			set { localRotation = pai == null ? value : Quaternion.Inverse(pai.rotation) * value; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 noPai = localPosition + localRotation * Vector3.Scale(localScale, p);
			return pai == null ? noPai : pai.TransformPoint(noPai);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 noPai = pai == null ? p : pai.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (noPai - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}

		// The angle is in radians.
		public void RotateAroundLocal(Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);
		}

		public Transform Find(string name)
		{
			// Matches only a direct child by its exact name; Unity's Find also follows paths such
			// as "a/b".
			return filhos.Find(f => f.name == name);
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public IEnumerator GetEnumerator()
		{
			return filhos.ToArray().GetEnumerator();
		}
	}
}
