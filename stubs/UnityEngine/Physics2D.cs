// Part of a stand-in for the Unity engine: a plain 2D physics that does what the game's scripts rely on,
// once per fixed step: gravity and motion, box-bounds contacts with their messages, and CircleCast.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		// Degrees about z
		public float rotation
		{
			get { return transform.degrees; }
			set { transform.degrees = value; }
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;

		// Rotation is left out of bounds
		public abstract Bounds bounds { get; }

		// The body on this object or the nearest above it
		internal Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D body = t.GetComponent<Rigidbody2D>();

					if (body != null)
					{
						return body;
					}
				}

				return null;
			}
		}

		internal Bounds Box(Vector2 center, Vector2 halfSize)
		{
			Vector3 scale = transform.lossyScale;
			Vector2 middle = (Vector2)transform.position + new Vector2(center.x * scale.x, center.y * scale.y);

			return new Bounds(middle - halfSize, middle + halfSize);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 center;
		public Vector2 size = new Vector2(1f, 1f);

		public override Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;

				return Box(center, new Vector2(size.x * Math.Abs(scale.x), size.y * Math.Abs(scale.y)) / 2f);
			}
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public Vector2 center;
		public float radius = 0.5f;

		public override Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				float r = radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));

				return Box(center, new Vector2(r, r));
			}
		}
	}

	public class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

		public override Bounds bounds
		{
			get
			{
				Bounds first = Box(points[0], Vector2.zero);
				Vector2 min = first.min;
				Vector2 max = first.max;

				foreach (Vector2 point in points)
				{
					Vector2 p = Box(point, Vector2.zero).min;
					min = new Vector2(Math.Min(min.x, p.x), Math.Min(min.y, p.y));
					max = new Vector2(Math.Max(max.x, p.x), Math.Max(max.y, p.y));
				}

				return new Bounds(min, max);
			}
		}
	}

	public struct ContactPoint2D
	{
		// Points from the other collider towards this one
		public Vector2 normal { get; internal set; }
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
		public Rigidbody2D rigidbody { get; internal set; }
		public ContactPoint2D[] contacts { get; internal set; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public Vector2 centroid { get; internal set; }
	}

	public static class LayerMask
	{
		// Named by the host, as Unity's project settings do
		internal static string[] m_names = new string[32];

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;

			foreach (string name in layerNames)
			{
				int layer = Array.IndexOf(m_names, name);

				if (layer >= 0)
				{
					mask |= 1 << layer;
				}
			}

			return mask;
		}
	}

	public static class Physics2D
	{
		// A body this near a solid collider still touches it
		internal const float CONTACT_OFFSET = 0.02f;

		static readonly Vector2 GRAVITY = new Vector2(0f, -9.81f);

		static HashSet<(Collider2D, Collider2D)> m_triggers = new HashSet<(Collider2D, Collider2D)>();
		static Dictionary<(Collider2D, Collider2D), Vector2> m_contacts = new Dictionary<(Collider2D, Collider2D), Vector2>();

		internal static void Clear()
		{
			m_triggers.Clear();
			m_contacts.Clear();
		}

		static List<Collider2D> Colliders()
		{
			List<Collider2D> colliders = new List<Collider2D>();

			foreach (GameObject gameObject in Engine.m_objects)
			{
				if (gameObject.activeInHierarchy)
				{
					// Colliders that are disabled are gathered here too, unlike Unity, where a
					// collider whose enabled is false takes no part in contacts or casts.
					colliders.AddRange(gameObject.GetComponents<Collider2D>());
				}
			}

			return colliders;
		}

		internal static void Step(float dt)
		{
			foreach (GameObject gameObject in Engine.m_objects.ToArray())
			{
				Rigidbody2D body = gameObject.rigidbody2D;

				if (body != null && gameObject.activeInHierarchy)
				{
					if (!body.isKinematic)
					{
						// Gravity here is a fixed value with no per-body scale, whereas Unity
						// applies Physics2D.gravity multiplied by each body's gravityScale.
						body.velocity += GRAVITY * dt;
					}

					body.position += body.velocity * dt;
				}
			}

			List<Collider2D> colliders = Colliders();
			HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();
			Dictionary<(Collider2D, Collider2D), Vector2> contacts = new Dictionary<(Collider2D, Collider2D), Vector2>();

			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i].m_id < colliders[j].m_id ? colliders[i] : colliders[j];
					Collider2D b = a == colliders[i] ? colliders[j] : colliders[i];
					Rigidbody2D bodyA = a.attachedRigidbody;
					Rigidbody2D bodyB = b.attachedRigidbody;

					// Two colliders with no body, or of one body, never meet
					if (bodyA == bodyB)
					{
						continue;
					}

					// Every shape meets others as its axis-aligned box, so circles and edges
					// collide by their bounds here, while Unity tests the true shapes.
					Bounds boundsA = a.bounds;
					Bounds boundsB = b.bounds;
					float overlapX = Math.Min(boundsA.max.x, boundsB.max.x) - Math.Max(boundsA.min.x, boundsB.min.x);
					float overlapY = Math.Min(boundsA.max.y, boundsB.max.y) - Math.Max(boundsA.min.y, boundsB.min.y);

					if (a.isTrigger || b.isTrigger)
					{
						if (overlapX > 0 && overlapY > 0)
						{
							triggers.Add((a, b));

							// Only OnTriggerEnter2D is sent. This stub never sends OnTriggerStay2D
							// or OnTriggerExit2D, which Unity sends while the pair keeps
							// overlapping and once it parts.
							if (!m_triggers.Contains((a, b)))
							{
								Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
								Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
							}
						}

						continue;
					}

					if (overlapX <= -CONTACT_OFFSET || overlapY <= -CONTACT_OFFSET)
					{
						continue;
					}

					// Along the axis of least overlap, or the one they stand apart on; the normal points from b towards a
					bool alongX = overlapX < overlapY;
					float depth = Math.Max(alongX ? overlapX : overlapY, 0f);
					Vector2 normal = alongX ? new Vector2(boundsA.center.x >= boundsB.center.x ? 1f : -1f, 0f)
					                        : new Vector2(0f, boundsA.center.y >= boundsB.center.y ? 1f : -1f);
					bool dynamicA = bodyA != null && !bodyA.isKinematic;
					bool dynamicB = bodyB != null && !bodyB.isKinematic;

					if (dynamicA)
					{
						PushOut(bodyA, normal, dynamicB ? depth / 2f : depth);
					}

					if (dynamicB)
					{
						PushOut(bodyB, -normal, dynamicA ? depth / 2f : depth);
					}

					contacts[(a, b)] = normal;
					string message = m_contacts.ContainsKey((a, b)) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
					Engine.Send(a.gameObject, message, Collision(b, normal));
					Engine.Send(b.gameObject, message, Collision(a, -normal));
				}
			}

			foreach (KeyValuePair<(Collider2D, Collider2D), Vector2> contact in m_contacts)
			{
				if (!contacts.ContainsKey(contact.Key))
				{
					Collider2D a = contact.Key.Item1;
					Collider2D b = contact.Key.Item2;
					Engine.Send(a.gameObject, "OnCollisionExit2D", Collision(b, contact.Value));
					Engine.Send(b.gameObject, "OnCollisionExit2D", Collision(a, -contact.Value));
				}
			}

			m_triggers = triggers;
			m_contacts = contacts;
		}

		// The body leaves the other collider and loses its velocity into it
		static void PushOut(Rigidbody2D body, Vector2 normal, float depth)
		{
			body.position += normal * depth;
			float into = body.velocity.x * normal.x + body.velocity.y * normal.y;

			if (into < 0)
			{
				body.velocity -= normal * into;
			}
		}

		// Told to the other side: it names this collider's object and body
		static Collision2D Collision(Collider2D other, Vector2 normal)
		{
			return new Collision2D
			{
				gameObject = other.gameObject,
				rigidbody = other.attachedRigidbody,
				contacts = new ContactPoint2D[] { new ContactPoint2D { normal = normal } }
			};
		}

		// The first solid collider on the mask's layers that the circle (its bounds standing for it) meets
		public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D hit = new RaycastHit2D();
			Vector2 d = direction / direction.magnitude;
			float nearest = distance;

			foreach (Collider2D collider in Colliders())
			{
				// Triggers are always skipped here, whereas Unity's casts hit triggers unless
				// Physics2D.queriesHitTriggers is turned off.
				if (collider.isTrigger || (layerMask & (1 << collider.gameObject.layer)) == 0)
				{
					continue;
				}

				Bounds bounds = collider.bounds;
				float enter = 0f;
				float exit = float.MaxValue;

				// The circle is swept as a square of its radius, so it can hit box corners that
				// Unity's true circle would pass by.
				if (!Slab(origin.x, d.x, bounds.min.x - radius, bounds.max.x + radius, ref enter, ref exit) ||
				    !Slab(origin.y, d.y, bounds.min.y - radius, bounds.max.y + radius, ref enter, ref exit) ||
				    enter > exit || enter > nearest)
				{
					continue;
				}

				nearest = enter;
				Vector2 centroid = origin + d * enter;
				hit.collider = collider;
				hit.centroid = centroid;
				hit.point = new Vector2(Math.Clamp(centroid.x, bounds.min.x, bounds.max.x), Math.Clamp(centroid.y, bounds.min.y, bounds.max.y));
			}

			return hit;
		}

		// Narrows [enter, exit] to where the ray is between min and max on one axis
		static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float exit)
		{
			if (direction == 0)
			{
				return origin >= min && origin <= max;
			}

			float t1 = (min - origin) / direction;
			float t2 = (max - origin) / direction;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));

			return true;
		}
	}
}
