/*
 * Stand-in for the engine's physics, plain and only as much as the race needs: rigid bodies that
 * integrate forces (with the ForceMode rules), gravity, drag, constraints and forces at a point;
 * box colliders as oriented boxes; wheel colliders whose suspension holds their body up and whose
 * tyres drive, brake and grip along the steered wheel heading; raycasts with layer masks; and
 * trigger enter/exit and collision enter/stay/exit messages with contact points. A body that
 * overlaps a solid collider is pushed out of it and keeps no speed into it.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		public float maxAngularVelocity = 7;
		public bool useGravity = true;
		public bool isKinematic;
		public bool freezeRotation;
		public bool useConeFriction;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public RigidbodyConstraints constraints;
		/// <summary>
		/// Stays at the transform origin unless set, unlike Unity, which computes it from the
		/// attached colliders until it is assigned.
		/// </summary>
		public Vector3 centerOfMass;
		public Quaternion inertiaTensorRotation = Quaternion.identity;
		Vector3 m_tensor;
		bool m_tensorSet;
		BoxCollider m_box;
		internal Vector3 force, torque, impulse, angularImpulse;

		/// <summary>
		/// Unless set, computed as a solid cuboid from the first non-trigger box of this body only,
		/// or a unit cube when there is none, unlike Unity, which derives it from all attached
		/// colliders.
		/// </summary>
		public Vector3 inertiaTensor
		{
			get
			{
				if (m_tensorSet) return m_tensor;
				if (!m_box) m_box = Physics.BodyBox(this);
				Vector3 s = m_box ? Vector3.Scale(m_box.size, m_box.transform.lossyScale) : Vector3.one;
				return new Vector3(s.y * s.y + s.z * s.z, s.x * s.x + s.z * s.z, s.x * s.x + s.y * s.y) * (mass / 12f);
			}
			set { m_tensor = value; m_tensorSet = true; }
		}

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Vector3 worldCenterOfMass { get { return transform.position + transform.rotation * centerOfMass; } }

		public void AddForce (Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce (Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: force += f; break;
				case ForceMode.Acceleration: force += f * mass; break;
				case ForceMode.Impulse: impulse += f; break;
				default: impulse += f * mass; break;
			}
		}
		public void AddRelativeForce (Vector3 f) { AddForce(transform.rotation * f); }
		public void AddRelativeForce (float x, float y, float z) { AddRelativeForce(new Vector3(x, y, z)); }
		public void AddForceAtPosition (Vector3 f, Vector3 point) { AddForceAtPosition(f, point, ForceMode.Force); }
		public void AddForceAtPosition (Vector3 f, Vector3 point, ForceMode mode)
		{
			AddForce(f, mode);
			Vector3 t = Vector3.Cross(point - worldCenterOfMass, f);
			if (mode == ForceMode.Force) torque += t; else angularImpulse += t;
		}

		public Vector3 GetPointVelocity (Vector3 point)
		{
			if (isKinematic) return Vector3.zero;
			return velocity + Vector3.Cross(angularVelocity, point - worldCenterOfMass);
		}

		/// <summary>
		/// Sets the rotation at once, unlike Unity, which applies it during the next physics step.
		/// </summary>
		public void MoveRotation (Quaternion rot) { transform.rotation = rot; }

		internal bool Frozen { get { return (constraints & RigidbodyConstraints.FreezePosition) == RigidbodyConstraints.FreezePosition; } }

		internal void Integrate (float dt)
		{
			velocity += (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt + impulse / mass;
			velocity *= Mathf.Max(0, 1 - drag * dt);
			Quaternion frame = transform.rotation * inertiaTensorRotation;
			Vector3 local = Quaternion.Inverse(frame) * (torque * dt + angularImpulse);
			Vector3 I = inertiaTensor;
			angularVelocity += frame * new Vector3(local.x / I.x, local.y / I.y, local.z / I.z);
			angularVelocity *= Mathf.Max(0, 1 - angularDrag * dt);
			force = torque = impulse = angularImpulse = Vector3.zero;

			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) angularVelocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) angularVelocity.z = 0;
			if (freezeRotation) angularVelocity = Vector3.zero;
			if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;

			Vector3 com = worldCenterOfMass + velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 0) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity / w) * transform.rotation;
			transform.position = com - transform.rotation * centerOfMass;
		}
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds (Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
					if (body) return body;
				}
				return null;
			}
		}
		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 Center { get { return transform.TransformPoint(center); } }
		internal Vector3 Half
		{
			get { Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f; return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); }
		}
		internal Vector3[] Axes
		{
			get { Quaternion r = transform.rotation; return new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward }; }
		}
		public override Bounds bounds
		{
			get
			{
				Vector3[] a = Axes;
				Vector3 h = Half;
				Vector3 e = Vector3.zero;
				for (int i = 0; i < 3; i++)
				{
					Vector3 d = a[i] * (i == 0 ? h.x : i == 1 ? h.y : h.z);
					e += new Vector3(Mathf.Abs(d.x), Mathf.Abs(d.y), Mathf.Abs(d.z));
				}
				return new Bounds(Center, e * 2);
			}
		}
	}

	public struct JointSpring { public float spring, damper, targetPosition; }

	public struct WheelFrictionCurve
	{
		public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness;
		internal float Evaluate (float slip)
		{
			if (slip <= extremumSlip) return extremumSlip > 0 ? extremumValue * slip / extremumSlip : extremumValue;
			if (slip >= asymptoteSlip) return asymptoteValue;
			return Mathf.Lerp(extremumValue, asymptoteValue, (slip - extremumSlip) / (asymptoteSlip - extremumSlip));
		}
	}

	public struct WheelHit
	{
		public Collider collider;
		public Vector3 point, normal, forwardDir, sidewaysDir;
		public float force, forwardSlip, sidewaysSlip;
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;
		/// <summary>
		/// targetPosition is never read: the spring pushes in proportion to compression from full
		/// extension, unlike Unity, where the suspension rests about targetPosition along its
		/// travel.
		/// </summary>
		public JointSpring suspensionSpring = new JointSpring { spring = 35000, damper = 4500, targetPosition = 0.5f };
		/// <summary>
		/// forwardFriction is never read, so motor and brake force are not limited by forward grip,
		/// unlike Unity, where the forward friction curve caps them.
		/// </summary>
		public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { extremumSlip = 1, extremumValue = 20000, asymptoteSlip = 2, asymptoteValue = 10000, stiffness = 1 };
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { extremumSlip = 1, extremumValue = 20000, asymptoteSlip = 2, asymptoteValue = 10000, stiffness = 1 };
		public float steerAngle, motorTorque, brakeTorque;
		public float rpm { get; private set; }
		public bool isGrounded { get { return grounded; } }
		bool grounded;
		WheelHit hit;

		public bool GetGroundHit (out WheelHit wheelHit)
		{
			wheelHit = hit;
			return grounded && Live;
		}

		/// <summary>One physics step of this wheel: suspension, drive, brake and sideways grip.</summary>
		internal void Simulate (Rigidbody body, int wheels, List<BoxCollider> boxes, float dt)
		{
			Vector3 up = transform.up, origin = transform.position;
			float reach = suspensionDistance + radius;
			RaycastHit ground;
			grounded = Physics.Cast(boxes, origin, -up, reach, ~0, body, false, out ground);
			if (!grounded)
			{
				// In the air the motor adds nothing and rpm only decays, unlike Unity, where motor
				// torque spins an airborne wheel up.
				rpm *= brakeTorque > 0 ? 0.9f : 0.995f;
				return;
			}
			float compression = reach - ground.distance;
			float support = suspensionSpring.spring * compression - suspensionSpring.damper * Vector3.Dot(body.GetPointVelocity(origin), up);
			support = Mathf.Max(0, support);
			body.AddForceAtPosition(up * support, origin);

			Vector3 n = ground.normal;
			Vector3 heading = Quaternion.AngleAxis(steerAngle, up) * transform.forward;
			Vector3 fwd = (heading - n * Vector3.Dot(heading, n)).normalized;
			Vector3 side = Vector3.Cross(n, fwd);
			Vector3 v = body.GetPointVelocity(ground.point);
			if (ground.rigidbody) v -= ground.rigidbody.GetPointVelocity(ground.point);
			float vf = Vector3.Dot(v, fwd), vs = Vector3.Dot(v, side);
			// the force that takes one m/s from this wheel's share of the body in one step
			float stop = body.mass / wheels / dt;
			float fx = motorTorque / radius;
			float after = vf + fx / stop;
			fx -= Mathf.Sign(after) * Mathf.Min(brakeTorque / radius, Mathf.Abs(after) * stop);
			float grip = sidewaysFriction.Evaluate(Mathf.Abs(vs)) * sidewaysFriction.stiffness;
			float fs = -Mathf.Sign(vs) * Mathf.Min(grip, Mathf.Abs(vs) * stop * 0.5f);
			body.AddForceAtPosition(fwd * fx + side * fs, ground.point);
			// rpm follows the ground speed along the heading, so a driven wheel never spins faster
			// than the body moves, unlike Unity, where a wheel can spin with slip.
			rpm = vf / (2 * Mathf.PI * radius) * 60;
			hit = new WheelHit { collider = ground.collider, point = ground.point, normal = n, forwardDir = fwd, sidewaysDir = side, force = support, forwardSlip = after - vf, sidewaysSlip = vs };
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Rigidbody rigidbody { get { return collider ? collider.attachedRigidbody : null; } }
		public Transform transform { get { Rigidbody b = rigidbody; return b ? b.transform : collider ? collider.transform : null; } }
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts = new ContactPoint[0];
		public GameObject gameObject { get { return rigidbody ? rigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		class Pair { public GameObject receiver; public Collider own, other; public Rigidbody otherBody; public List<ContactPoint> contacts = new List<ContactPoint>(); }

		static Dictionary<Tuple<object, object>, Pair> touching = new Dictionary<Tuple<object, object>, Pair>();
		static Dictionary<Tuple<object, object>, Pair> inside = new Dictionary<Tuple<object, object>, Pair>();

		internal static void Clear () { touching.Clear(); inside.Clear(); }

		internal static BoxCollider BodyBox (Rigidbody body)
		{
			foreach (BoxCollider box in Engine.FindAll<BoxCollider>())
				if (!box.isTrigger && box.attachedRigidbody == body) return box;
			return null;
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers);
		}
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Cast(Engine.FindAll<BoxCollider>(), origin, direction, distance, layerMask, null, true, out hitInfo);
		}

		/// <summary>The nearest box the ray enters (not one it starts inside), skipping the colliders of one body.</summary>
		internal static bool Cast (List<BoxCollider> boxes, Vector3 origin, Vector3 direction, float distance, int layerMask, Rigidbody ignore, bool triggers, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			foreach (BoxCollider box in boxes)
			{
				if (!box.Live || (box.isTrigger && !triggers) || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
				if (ignore != null && box.attachedRigidbody == ignore) continue;
				float t;
				Vector3 n;
				if (!RayBox(origin, d, box, best, out t, out n)) continue;
				best = t;
				hitInfo = new RaycastHit { collider = box, point = origin + d * t, normal = n, distance = t };
			}
			return hitInfo.collider != null;
		}

		static bool RayBox (Vector3 o, Vector3 d, BoxCollider box, float maxDistance, out float t, out Vector3 normal)
		{
			t = 0;
			normal = Vector3.zero;
			Vector3 c = box.Center, h = box.Half;
			float radius = h.magnitude;
			Vector3 toC = c - o;
			float along = Vector3.Dot(toC, d);
			if (along < -radius || along > maxDistance + radius || (toC - d * along).sqrMagnitude > radius * radius) return false;
			Vector3[] axes = box.Axes;
			float[] half = { h.x, h.y, h.z };
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int entering = -1;
			float enteringSign = 0;
			for (int i = 0; i < 3; i++)
			{
				float oi = Vector3.Dot(o - c, axes[i]), di = Vector3.Dot(d, axes[i]);
				if (Mathf.Abs(di) < 1e-8f)
				{
					if (Mathf.Abs(oi) > half[i]) return false;
					continue;
				}
				float t1 = (-half[i] - oi) / di, t2 = (half[i] - oi) / di;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) { tmin = t1; entering = i; enteringSign = -Mathf.Sign(di); }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (entering < 0 || tmin < 0 || tmin > maxDistance) return false;
			t = tmin;
			normal = axes[entering] * enteringSign;
			return true;
		}

		/// <summary>
		/// Separating-axis test of two oriented boxes, which touch while no gap is wider than margin;
		/// normal points from b towards a, depth is how far they overlap (0 when only touching).
		/// </summary>
		static bool Overlap (BoxCollider a, BoxCollider b, float margin, out Vector3 normal, out float depth)
		{
			normal = Vector3.zero;
			depth = 0;
			float best = float.MaxValue;
			Vector3 ca = a.Center, cb = b.Center, ha = a.Half, hb = b.Half;
			float ra0 = ha.magnitude, rb0 = hb.magnitude;
			if ((ca - cb).sqrMagnitude > (ra0 + rb0 + margin) * (ra0 + rb0 + margin)) return false;
			Vector3[] aa = a.Axes, ab = b.Axes;
			Vector3[] ea = { aa[0] * ha.x, aa[1] * ha.y, aa[2] * ha.z }, eb = { ab[0] * hb.x, ab[1] * hb.y, ab[2] * hb.z };
			List<Vector3> tests = new List<Vector3>(aa);
			tests.AddRange(ab);
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++)
				{
					Vector3 cross = Vector3.Cross(aa[i], ab[j]);
					if (cross.sqrMagnitude > 1e-6f) tests.Add(cross.normalized);
				}
			for (int k = 0; k < tests.Count; k++)
			{
				Vector3 axis = tests[k];
				float ra = 0, rb = 0;
				for (int i = 0; i < 3; i++) { ra += Mathf.Abs(Vector3.Dot(ea[i], axis)); rb += Mathf.Abs(Vector3.Dot(eb[i], axis)); }
				float dist = Vector3.Dot(ca - cb, axis);
				float overlap = ra + rb - Mathf.Abs(dist);
				if (overlap <= -margin) return false;
				// face axes are preferred to edge axes of nearly the same depth
				float weighed = k < 6 ? overlap : overlap * 1.05f;
				if (weighed < best) { best = weighed; depth = overlap; normal = dist < 0 ? -axis : axis; }
			}
			depth = Mathf.Max(0, depth);
			return true;
		}

		static Vector3 ContactPointOf (BoxCollider a, BoxCollider b)
		{
			Bounds ba = a.bounds, bb = b.bounds;
			Vector3 lo = new Vector3(Mathf.Max(ba.min.x, bb.min.x), Mathf.Max(ba.min.y, bb.min.y), Mathf.Max(ba.min.z, bb.min.z));
			Vector3 hi = new Vector3(Mathf.Min(ba.max.x, bb.max.x), Mathf.Min(ba.max.y, bb.max.y), Mathf.Min(ba.max.z, bb.max.z));
			return (lo + hi) * 0.5f;
		}

		static void Touch (Dictionary<Tuple<object, object>, Pair> now, GameObject receiver, object key, Collider own, Collider other, Rigidbody otherBody, Vector3 point, Vector3 normal)
		{
			Tuple<object, object> id = Tuple.Create((object)receiver, key);
			Pair p;
			if (!now.TryGetValue(id, out p)) now[id] = p = new Pair { receiver = receiver, own = own, other = other, otherBody = otherBody };
			p.contacts.Add(new ContactPoint { point = point, normal = normal, thisCollider = own, otherCollider = other });
		}

		static object KeyOf (Collider c) { Rigidbody b = c.attachedRigidbody; return b ? (object)b : c; }

		/// <summary>One fixed step: wheels, integration, pushing out of solids, then the messages.</summary>
		internal static void Simulate (float dt)
		{
			List<Rigidbody> bodies = Engine.FindAll<Rigidbody>().FindAll(b => b.gameObject.activeInHierarchy);
			List<BoxCollider> boxes = Engine.FindAll<BoxCollider>().FindAll(b => b.Live);
			List<WheelCollider> wheels = Engine.FindAll<WheelCollider>().FindAll(w => w.Live);
			Dictionary<Collider, Rigidbody> owner = new Dictionary<Collider, Rigidbody>();
			foreach (BoxCollider box in boxes) owner[box] = box.attachedRigidbody;
			foreach (WheelCollider wheel in wheels) owner[wheel] = wheel.attachedRigidbody;

			Dictionary<Rigidbody, int> wheelCount = new Dictionary<Rigidbody, int>();
			foreach (WheelCollider wheel in wheels)
			{
				Rigidbody b = owner[wheel];
				if (b) wheelCount[b] = (wheelCount.ContainsKey(b) ? wheelCount[b] : 0) + 1;
			}
			Dictionary<Tuple<object, object>, Pair> nowTouching = new Dictionary<Tuple<object, object>, Pair>();
			foreach (WheelCollider wheel in wheels)
			{
				Rigidbody b = owner[wheel];
				if (!b || b.isKinematic || b.Frozen) continue;
				wheel.Simulate(b, wheelCount[b], boxes, dt);
				WheelHit h;
				if (wheel.GetGroundHit(out h))
				{
					Touch(nowTouching, b.gameObject, KeyOf(h.collider), wheel, h.collider, h.collider.attachedRigidbody, h.point, h.normal);
					if (!h.collider.attachedRigidbody) Touch(nowTouching, h.collider.gameObject, b, h.collider, wheel, b, h.point, -h.normal);
				}
			}
			foreach (Rigidbody b in bodies)
			{
				if (b.isKinematic) { b.force = b.torque = b.impulse = b.angularImpulse = Vector3.zero; continue; }
				b.Integrate(dt);
			}

			for (int i = 0; i < boxes.Count; i++)
			{
				BoxCollider a = boxes[i];
				Rigidbody ba = owner[a];
				if (a.isTrigger || !ba || ba.isKinematic || ba.Frozen) continue;
				foreach (BoxCollider o in boxes)
				{
					if (o.isTrigger) continue;
					Rigidbody bo = owner[o];
					if (bo == ba) continue;
					bool dynamicOther = bo && !bo.isKinematic && !bo.Frozen;
					if (dynamicOther && bodies.IndexOf(bo) < bodies.IndexOf(ba)) continue;
					Vector3 n;
					float depth;
					if (!Overlap(a, o, 0.02f, out n, out depth)) continue;
					Vector3 point = ContactPointOf(a, o);
					if (dynamicOther)
					{
						float share = bo.mass / (ba.mass + bo.mass);
						ba.transform.position += n * depth * share;
						bo.transform.position -= n * depth * (1 - share);
						float vn = Vector3.Dot(ba.velocity - bo.velocity, n);
						if (vn < 0)
						{
							float j = -vn / (1 / ba.mass + 1 / bo.mass);
							ba.velocity += n * (j / ba.mass);
							bo.velocity -= n * (j / bo.mass);
						}
						Touch(nowTouching, bo.gameObject, ba, o, a, ba, point, -n);
					}
					else
					{
						ba.transform.position += n * depth;
						float vn = Vector3.Dot(ba.velocity, n);
						if (vn < 0)
						{
							Vector3 tangent = ba.velocity - n * vn;
							float slow = Mathf.Min(tangent.magnitude, -vn * 0.5f);
							ba.velocity = tangent - tangent.normalized * slow;
						}
						if (!bo) Touch(nowTouching, o.gameObject, ba, o, a, ba, point, -n);
					}
					Touch(nowTouching, ba.gameObject, KeyOf(o), a, o, bo, point, n);
				}
			}

			Dictionary<Tuple<object, object>, Pair> nowInside = new Dictionary<Tuple<object, object>, Pair>();
			foreach (BoxCollider trigger in boxes)
			{
				if (!trigger.isTrigger) continue;
				Rigidbody bt = owner[trigger];
				foreach (BoxCollider o in boxes)
				{
					Rigidbody bo = owner[o];
					if (o == trigger || (!bo && !bt) || (bo && bo == bt)) continue;
					object key = KeyOf(o);
					if (nowInside.ContainsKey(Tuple.Create((object)trigger, key))) continue;
					Vector3 n;
					float depth;
					if (!Overlap(o, trigger, 0, out n, out depth) || depth == 0) continue;
					nowInside[Tuple.Create((object)trigger, key)] = new Pair { receiver = trigger.gameObject, own = trigger, other = o };
				}
			}

			Dictionary<Tuple<object, object>, Pair> wasInside = inside, wasTouching = touching;
			inside = nowInside;
			touching = nowTouching;
			foreach (KeyValuePair<Tuple<object, object>, Pair> kv in nowInside)
				if (!wasInside.ContainsKey(kv.Key)) TriggerMessage(kv.Value, "OnTriggerEnter");
			// A collider disabled or deactivated while inside a trigger gets OnTriggerExit on the
			// next step here, and only destroyed ones are skipped, unlike Unity, which sends no
			// exit to colliders that are disabled.
			foreach (KeyValuePair<Tuple<object, object>, Pair> kv in wasInside)
				if (!nowInside.ContainsKey(kv.Key) && kv.Value.own && kv.Value.other) TriggerMessage(kv.Value, "OnTriggerExit");
			foreach (KeyValuePair<Tuple<object, object>, Pair> kv in nowTouching)
				CollisionMessage(kv.Value, wasTouching.ContainsKey(kv.Key) ? "OnCollisionStay" : "OnCollisionEnter");
			foreach (KeyValuePair<Tuple<object, object>, Pair> kv in wasTouching)
				if (!nowTouching.ContainsKey(kv.Key) && kv.Value.receiver && kv.Value.other) CollisionMessage(kv.Value, "OnCollisionExit");
		}

		static void TriggerMessage (Pair p, string message)
		{
			Collider trigger = p.own, other = p.other;
			Engine.SendToObject(trigger.gameObject, message, other);
			Rigidbody bt = trigger.attachedRigidbody;
			if (bt && bt.gameObject != trigger.gameObject) Engine.SendToObject(bt.gameObject, message, other);
			Engine.SendToObject(other.gameObject, message, trigger);
			Rigidbody bo = other.attachedRigidbody;
			if (bo && bo.gameObject != other.gameObject) Engine.SendToObject(bo.gameObject, message, trigger);
		}

		static void CollisionMessage (Pair p, string message)
		{
			Rigidbody own = p.own.attachedRigidbody;
			Vector3 relative = (own ? own.velocity : Vector3.zero) - (p.otherBody ? p.otherBody.velocity : Vector3.zero);
			Collision c = new Collision { collider = p.other, rigidbody = p.otherBody, contacts = p.contacts.ToArray(), relativeVelocity = relative };
			Engine.SendToObject(p.receiver, message, c);
		}
	}
}
