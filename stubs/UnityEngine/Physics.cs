// Stands in for Unity's engine: plain physics, not a physics engine. Each step moves bodies under
// gravity and forces, holds joints, pushes bodies out of static boxes and apart from each other, and reports collisions; colliders
// are boxes along the world axes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Step gathers the active bodies, enabled colliders and joints once and notes each body's
    /// velocity. It then runs four substeps of a quarter fixed step each: velocity from gravity,
    /// acceleration and drag, then spring impulses, movement and joint holds, then push-outs
    /// against static or kinematic boxes and between bodies that no joint links. The acceleration
    /// fields are zeroed only after all substeps, so they act across the whole step. Contacts then
    /// compares touching pairs with the set kept from the last step to choose Enter, Stay or Exit,
    /// using the velocities noted before the step. Reset restores gravity and forgets touching
    /// pairs.
    /// </summary>
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            gravity = new Vector3(0, -9.81f, 0);
            touching.Clear();
        }

        static List<T> Live<T>() where T : Component
        {
            return Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.m_Components.OfType<T>()).ToList();
        }

        static List<Collider> Colliders() { return Live<Collider>().Where(c => c.enabled).ToList(); }

        // Four substeps a frame keep stiff springs and stacks of bodies steady.
        const int Substeps = 4;

        internal static void Step()
        {
            List<Rigidbody> bodies = Live<Rigidbody>();
            var hitSpeed = bodies.ToDictionary(b => b, b => b.velocity);
            List<Collider> colliders = Colliders();
            var owner = colliders.ToDictionary(c => c, c => c.attachedRigidbody);
            List<Joint> joints = Live<Joint>();
            HashSet<(Rigidbody, Rigidbody)> linked = Linked(joints);
            for (int i = 0; i < Substeps; i++) Substep(bodies, joints, linked, colliders, owner, Time.fixedDeltaTime / Substeps);
            foreach (Rigidbody body in bodies) body.m_Acceleration = body.m_AngularAcceleration = Vector3.zero;
            Contacts(Colliders(), owner, hitSpeed);
        }

        static void Substep(List<Rigidbody> bodies, List<Joint> joints, HashSet<(Rigidbody, Rigidbody)> linked, List<Collider> colliders, Dictionary<Collider, Rigidbody> owner, float dt)
        {
            foreach (Rigidbody body in bodies.Where(b => b && !b.isKinematic))
            {
                body.velocity = (body.velocity + ((body.useGravity ? gravity : Vector3.zero) + body.m_Acceleration) * dt) * Mathf.Max(0, 1 - body.drag * dt);
                Vector3 w = (body.angularVelocity + body.m_AngularAcceleration * dt) * Mathf.Max(0, 1 - body.angularDrag * dt);
                body.angularVelocity = w.magnitude > body.maxAngularVelocity ? w.normalized * body.maxAngularVelocity : w;
            }

            foreach (SpringJoint spring in joints.OfType<SpringJoint>()) if (spring) Pull(spring, dt);

            foreach (Rigidbody body in bodies.Where(b => b && !b.isKinematic))
            {
                body.transform.position += body.velocity * dt;
                Vector3 w = body.angularVelocity;
                if (w.magnitude > 1e-6f) body.transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * 180 / Mathf.PI, w) * body.transform.rotation;
            }

            foreach (Joint joint in joints) if (joint && !(joint is SpringJoint)) Hold(joint, dt);

            for (int i = 0; i < colliders.Count; i++)
            {
                Collider c = colliders[i];
                Rigidbody body = owner[c];
                if (!c || body == null || body.isKinematic || c.isTrigger) continue;
                for (int j = 0; j < colliders.Count; j++)
                {
                    Collider other = colliders[j];
                    if (!other || other.isTrigger) continue;
                    Rigidbody otherBody = owner[other];
                    if (otherBody == null || otherBody.isKinematic) PushOut(body, c, other, null);
                    else if (j > i && otherBody != body && !linked.Contains((body, otherBody))) PushOut(body, c, other, otherBody);
                }
            }
        }

        // Bodies that a joint links, both ways round: Unity's joints leave their pair uncollided.
        static HashSet<(Rigidbody, Rigidbody)> Linked(List<Joint> joints)
        {
            var linked = new HashSet<(Rigidbody, Rigidbody)>();
            foreach (Joint joint in joints)
            {
                Rigidbody body = joint.GetComponent<Rigidbody>();
                if (!body || !joint.connectedBody) continue;
                linked.Add((body, joint.connectedBody));
                linked.Add((joint.connectedBody, body));
            }
            return linked;
        }

        static Vector3 Anchor(Joint joint) { return joint.connectedBody ? joint.connectedBody.position : Vector3.zero; }

        // The spring pulls the two together past maxDistance and apart inside minDistance.
        static void Pull(SpringJoint spring, float dt)
        {
            Rigidbody body = spring.GetComponent<Rigidbody>(), other = spring.connectedBody;
            if (!body) return;
            if (!spring.m_Anchored) { spring.m_Offset = body.position; spring.m_Anchored = true; }
            Vector3 apart = body.position - (other ? other.position : spring.m_Offset);
            float distance = apart.magnitude;
            float stretch = distance > spring.maxDistance ? distance - spring.maxDistance : distance < spring.minDistance ? distance - spring.minDistance : 0;
            if (stretch == 0) return;
            Vector3 direction = distance > 1e-5f ? apart / distance : Vector3.up;
            // Solved implicitly along the spring, so stiff springs stay steady at the fixed step.
            float inverseMass = (body.isKinematic ? 0 : 1 / body.mass) + (other && !other.isKinematic ? 1 / other.mass : 0);
            if (inverseMass == 0) return;
            float closing = Vector3.Dot(body.velocity - (other ? other.velocity : Vector3.zero), direction);
            float settled = (closing - dt * spring.spring * stretch * inverseMass) / (1 + dt * spring.damper * inverseMass + dt * dt * spring.spring * inverseMass);
            Vector3 impulse = (settled - closing) / inverseMass * direction;
            if (impulse.magnitude / dt > spring.breakForce) { Break(spring); return; }
            if (!body.isKinematic) body.velocity += impulse / body.mass;
            if (other && !other.isKinematic) other.velocity -= impulse / other.mass;
        }

        // Fixed and hinge joints hold their body at its offset from the connected body, or from the
        // world point where the joint was made.
        static void Hold(Joint joint, float dt)
        {
            Rigidbody body = joint.GetComponent<Rigidbody>();
            if (!body || body.isKinematic) return;
            if (!joint.m_Anchored) { joint.m_Offset = body.position - Anchor(joint); joint.m_Anchored = true; }
            Vector3 target = Anchor(joint) + joint.m_Offset;
            Vector3 velocity = joint.connectedBody ? joint.connectedBody.velocity : Vector3.zero;
            float force = body.mass * ((target - body.position) / dt + velocity - body.velocity).magnitude / dt;
            if (force > joint.breakForce) { Break(joint); return; }
            body.position = target;
            body.velocity = velocity;
        }

        static void Break(Joint joint)
        {
            GameObject go = joint.gameObject;
            Engine.DestroyNow(joint);
            Engine.SendToObject(go, "OnJointBreak", joint.breakForce);
        }

        // Moves the body out of the wall along the shallowest axis and drops its velocity into that face.
        // Against another body the push is shared by mass, and both keep their common speed along that axis.
        static void PushOut(Rigidbody body, Collider mine, Collider wall, Rigidbody other)
        {
            Bounds a = mine.bounds, b = wall.bounds;
            Vector3 push = Vector3.zero;
            float best = float.MaxValue;
            for (int axis = 0; axis < 3; axis++)
            {
                float up = Get(b.max, axis) - Get(a.min, axis), down = Get(a.max, axis) - Get(b.min, axis);
                if (up <= 0 || down <= 0) return;
                float depth = Mathf.Min(up, down);
                if (depth < best) { best = depth; push = Set(Vector3.zero, axis, up < down ? up : -down); }
            }
            // A wall takes no push and keeps still, as a body of endless mass would.
            float share = other != null ? other.mass / (body.mass + other.mass) : 1;
            body.transform.position += push * share;
            if (other != null) other.transform.position -= push * (1 - share);
            for (int axis = 0; axis < 3; axis++)
            {
                float speed = Get(body.velocity, axis), otherSpeed = other != null ? Get(other.velocity, axis) : 0;
                if (Get(push, axis) * (speed - otherSpeed) >= 0) continue;
                float common = speed * (1 - share) + otherSpeed * share;
                body.velocity = Set(body.velocity, axis, common);
                if (other != null) other.velocity = Set(other.velocity, axis, common);
            }
        }

        static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
        static Vector3 Set(Vector3 v, int axis, float value)
        {
            if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
            return v;
        }

        // Boxes that touch, one side with a body, get OnCollisionEnter, Stay and Exit on both objects.
        static void Contacts(List<Collider> colliders, Dictionary<Collider, Rigidbody> owner, Dictionary<Rigidbody, Vector3> hitSpeed)
        {
            foreach (Collider c in colliders) if (!owner.ContainsKey(c)) owner[c] = c.attachedRigidbody;
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = owner[a], rb = owner[b];
                    if ((ra == null && rb == null) || ra == rb) continue;
                    Bounds bounds = a.bounds;
                    bounds.size += Vector3.one * 0.002f;
                    if (bounds.Intersects(b.bounds)) now.Add((a, b));
                }
            var previous = touching;
            touching = now;
            foreach (var pair in now)
            {
                Vector3 va = Speed(owner[pair.Item1], hitSpeed), vb = Speed(owner[pair.Item2], hitSpeed);
                string message = previous.Contains(pair) ? "OnCollisionStay" : "OnCollisionEnter";
                Send(pair.Item1, message, pair.Item2, va - vb);
                Send(pair.Item2, message, pair.Item1, vb - va);
            }
            foreach (var pair in previous.Where(p => !now.Contains(p)))
            {
                Send(pair.Item1, "OnCollisionExit", pair.Item2, Vector3.zero);
                Send(pair.Item2, "OnCollisionExit", pair.Item1, Vector3.zero);
            }
        }

        static Vector3 Speed(Rigidbody body, Dictionary<Rigidbody, Vector3> hitSpeed)
        {
            return !body ? Vector3.zero : hitSpeed.TryGetValue(body, out Vector3 v) ? v : body.velocity;
        }

        static void Send(Collider to, string message, Collider other, Vector3 relativeVelocity)
        {
            if (to && other) Engine.SendToObject(to.gameObject, message, new Collision { collider = other, relativeVelocity = relativeVelocity });
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        /// <summary>The nearest box within the distance and layers, skipping boxes that hold the origin.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (Collider c in Colliders())
            {
                Bounds box = c.bounds;
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || box.Contains(ray.origin)) continue;
                if (Enter(ray, box, out float distance, out Vector3 normal) && distance <= maxDistance)
                {
                    maxDistance = distance;
                    hitInfo = new RaycastHit { collider = c, distance = distance, normal = normal, point = ray.GetPoint(distance) };
                    found = true;
                }
            }
            return found;
        }

        static bool Enter(Ray ray, Bounds box, out float near, out Vector3 normal)
        {
            near = 0;
            normal = Vector3.zero;
            float far = float.MaxValue;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = Get(ray.origin, axis), d = Get(ray.direction, axis), min = Get(box.min, axis), max = Get(box.max, axis);
                if (Mathf.Abs(d) < 1e-8f)
                {
                    if (o < min || o > max) return false;
                    continue;
                }
                float t1 = (min - o) / d, t2 = (max - o) / d;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                if (t1 >= near) { near = t1; normal = Set(Vector3.zero, axis, -Mathf.Sign(d)); }
                far = Mathf.Min(far, t2);
                if (near > far) return false;
            }
            return true;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().Where(c => Vector3.Distance(c.bounds.ClosestPoint(position), position) <= radius).ToArray();
        }
    }
}
