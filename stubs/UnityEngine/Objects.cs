// Part of a stand-in for the Unity engine: objects, their components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int m_count;

		internal readonly int m_id = ++m_count;
		internal bool m_destroyed;
		string m_name;

		public virtual string name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		// A component in gives the matching component of the copy out
		public static Object Instantiate(Object original)
		{
			Component component = original as Component;

			if (component == null)
			{
				return Copy((GameObject)original, null);
			}

			GameObject copy = Copy(component.gameObject, null);

			return copy.m_components[component.gameObject.m_components.IndexOf(component)];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The result is cast to GameObject, so a component passed in throws
			// InvalidCastException here, whereas Unity returns the copy's matching component.
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;

			return copy;
		}

		// Takes effect at the end of the frame
		public static void Destroy(Object obj)
		{
			if (obj != null)
			{
				Engine.m_toDestroy.Add(obj);
			}
		}

		// The copy, its components (fields copied) and children join the running level
		static GameObject Copy(GameObject original, Transform parent)
		{
			// The copy keeps the original's name, whereas Unity appends "(Clone)" to it.
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.m_active = original.m_active;

			copy.transform.m_parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.m_localDegrees = original.transform.m_localDegrees;

			if (parent != null)
			{
				parent.m_children.Add(copy.transform);
			}

			foreach (Component component in original.m_components)
			{
				if (!(component is Transform))
				{
					// This is a shallow copy: a field that refers to an object inside the copied
					// hierarchy still points at the original, whereas Unity redirects such
					// references to the copy's own objects.
					Component clone = component.Clone();
					clone.m_gameObject = copy;
					copy.m_components.Add(clone);
				}
			}

			foreach (Transform child in original.transform.m_children)
			{
				Copy(child.gameObject, copy.transform);
			}

			return copy;
		}

		// A destroyed object compares equal to null
		public static bool operator ==(Object a, Object b)
		{
			bool aIsNull = (object)a == null || a.m_destroyed;
			bool bIsNull = (object)b == null || b.m_destroyed;

			return aIsNull || bIsNull ? aIsNull && bIsNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return m_id;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal bool m_active = true;
		internal int layer;

		public string tag = "Untagged";

		// Joins the running level, or is a prefab when the host makes it outside any level
		internal GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.Join(this);
		}

		public Transform transform { get { return (Transform)m_components[0]; } }

		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		internal bool activeInHierarchy
		{
			get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			m_active = value;
		}

		/// <summary>
		/// Unity sends Awake to a new MonoBehaviour at once; here nothing is sent until the
		/// engine's next broadcast, which calls Start first.
		/// </summary>
		internal T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T), true);
			component.m_gameObject = this;
			m_components.Add(component);

			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in m_components)
			{
				if (component is T)
				{
					return (T)component;
				}
			}

			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();

			foreach (Component component in m_components)
			{
				if (component is T)
				{
					found.Add((T)component);
				}
			}

			return found.ToArray();
		}

		// An object of the running level
		public static GameObject Find(string name)
		{
			foreach (GameObject gameObject in Engine.m_objects)
			{
				if (gameObject.name == name && gameObject.activeInHierarchy)
				{
					return gameObject;
				}
			}

			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }

		public Transform transform { get { return m_gameObject.transform; } }

		public string tag { get { return m_gameObject.tag; } }

		public override string name
		{
			get { return m_gameObject.name; }
			set { m_gameObject.name = value; }
		}

		public Collider2D collider2D { get { return m_gameObject.collider2D; } }

		public Rigidbody2D rigidbody2D { get { return m_gameObject.rigidbody2D; } }

		public T GetComponent<T>() where T : Component
		{
			return m_gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return m_gameObject.GetComponents<T>();
		}

		internal virtual Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
	}

	// The engine sends it Start, Update, FixedUpdate, OnGUI, OnDestroy and the physics messages by name
	public class MonoBehaviour : Behaviour
	{
		internal bool m_started;

		internal override Component Clone()
		{
			MonoBehaviour clone = (MonoBehaviour)base.Clone();
			clone.m_started = false;

			return clone;
		}
	}

	// Position follows the parent (its position, scale and rotation about z)
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();
		internal float m_localDegrees;

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent { get { return m_parent; } }

		public int childCount { get { return m_children.Count; } }

		public Transform GetChild(int index)
		{
			return m_children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return m_children.ToArray().GetEnumerator();
		}

		internal Vector3 lossyScale
		{
			get
			{
				Vector3 scale = m_parent == null ? new Vector3(1f, 1f, 1f) : m_parent.lossyScale;

				return new Vector3(scale.x * localScale.x, scale.y * localScale.y, scale.z * localScale.z);
			}
		}

		internal float degrees
		{
			get { return (m_parent == null ? 0f : m_parent.degrees) + m_localDegrees; }
			set { m_localDegrees = value - (m_parent == null ? 0f : m_parent.degrees); }
		}

		public Vector3 position
		{
			get
			{
				if (m_parent == null)
				{
					return localPosition;
				}

				Vector3 scale = m_parent.lossyScale;
				Vector3 offset = Turn(new Vector3(localPosition.x * scale.x, localPosition.y * scale.y, localPosition.z * scale.z), m_parent.degrees);
				Vector3 origin = m_parent.position;

				return new Vector3(origin.x + offset.x, origin.y + offset.y, origin.z + offset.z);
			}
			set
			{
				if (m_parent == null)
				{
					localPosition = value;

					return;
				}

				Vector3 scale = m_parent.lossyScale;
				Vector3 origin = m_parent.position;
				Vector3 offset = Turn(new Vector3(value.x - origin.x, value.y - origin.y, value.z - origin.z), -m_parent.degrees);

				localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
			}
		}

		public Quaternion rotation
		{
			get { return new Quaternion { m_degrees = degrees }; }
			set { degrees = value.m_degrees; }
		}

		public Vector3 up
		{
			get { return Turn(new Vector3(0f, 1f, 0f), degrees); }
		}

		// Keeps the world position, rotation and scale
		public void SetParent(Transform parent)
		{
			Vector3 worldPosition = position;
			Vector3 worldScale = lossyScale;
			float worldDegrees = degrees;

			if (m_parent != null)
			{
				m_parent.m_children.Remove(this);
			}

			m_parent = parent;

			if (parent != null)
			{
				parent.m_children.Add(this);
				Vector3 scale = parent.lossyScale;
				worldScale = new Vector3(worldScale.x / scale.x, worldScale.y / scale.y, worldScale.z / scale.z);
			}

			localScale = worldScale;
			degrees = worldDegrees;
			position = worldPosition;
		}

		static Vector3 Turn(Vector3 v, float degrees)
		{
			double radians = degrees * Math.PI / 180.0;
			float cos = (float)Math.Cos(radians);
			float sin = (float)Math.Sin(radians);

			return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}
	}

	public class Camera : Behaviour
	{
		// The Camera on the object tagged "MainCamera"
		public static Camera main
		{
			get
			{
				foreach (GameObject gameObject in Engine.m_objects)
				{
					if (gameObject.tag == "MainCamera" && gameObject.activeInHierarchy)
					{
						return gameObject.GetComponent<Camera>();
					}
				}

				return null;
			}
		}
	}
}
