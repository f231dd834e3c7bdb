// Stand-in for Unity's physics: rigidbodies under gravity and drag, and enter events when a collider's centre
// goes into a static box. No contact resolution: bodies pass through boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        private static HashSet<(Collider, BoxCollider)> inside = new HashSet<(Collider, BoxCollider)>();

        // one fixed step: move the bodies, then find the colliders that went into a box
        internal static void simulate(float dt)
        {
            List<Rigidbody> bodies = new List<Rigidbody>();
            List<BoxCollider> boxes = new List<BoxCollider>();
            foreach (GameObject gameObject in EngineLoop.objects.ToArray())
            {
                if (!gameObject.activeInHierarchy) continue;
                Rigidbody body = gameObject.GetComponent<Rigidbody>();
                if (body != null && !body.isKinematic) bodies.Add(body);
                BoxCollider box = gameObject.GetComponent<BoxCollider>();
                // Boxes on or under a rigidbody are left out, so moving bodies never register
                // against each other, unlike Unity.
                if (box != null && box.enabled && !hasBody(gameObject.transform)) boxes.Add(box);
            }
            foreach (Rigidbody body in bodies) body.move(dt);

            HashSet<(Collider, BoxCollider)> nowInside = new HashSet<(Collider, BoxCollider)>();
            List<Action> events = new List<Action>();
            foreach (Rigidbody body in bodies)
            {
                List<Collider> colliders = new List<Collider>();
                collectColliders(body.transform, colliders);
                foreach (Collider collider in colliders)
                {
                    Vector3 point = collider.transform.position;
                    foreach (BoxCollider box in boxes)
                    {
                        if (!box.contains(point)) continue;
                        nowInside.Add((collider, box));
                        if (inside.Contains((collider, box))) continue;
                        if (!collider.isTrigger && !box.isTrigger)
                        {
                            Collision collision = new Collision(box, new ContactPoint(box.closestSurfacePoint(point), collider, box));
                            // Only the body's object hears of the collision, unlike Unity, which
                            // also sends OnCollisionEnter to the box's object.
                            events.Add(() => sendTo(body.gameObject, "OnCollisionEnter", collision));
                        }
                        else
                        {
                            // Only the box's object gets the trigger message, unlike Unity, which
                            // also sends OnTriggerEnter to the other collider's object.
                            events.Add(() => sendTo(box.gameObject, "OnTriggerEnter", collider));
                        }
                    }
                }
            }
            // Only enter messages exist here: staying in or leaving a box sends nothing, unlike
            // Unity's Stay and Exit messages.
            inside = nowInside;
            foreach (Action sendEvent in events) sendEvent();
        }

        private static bool hasBody(Transform transform)
        {
            for (Transform t = transform; !(t is null); t = t.parent) if (t.GetComponent<Rigidbody>() != null) return true;
            return false;
        }

        // the body's own colliders and those of its children that have no body of their own
        private static void collectColliders(Transform transform, List<Collider> colliders)
        {
            Collider collider = transform.GetComponent<Collider>();
            if (collider != null && collider.enabled) colliders.Add(collider);
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.activeSelf && child.GetComponent<Rigidbody>() == null) collectColliders(child, colliders);
            }
        }

        private static void sendTo(GameObject gameObject, string method, object argument)
        {
            foreach (Component component in gameObject.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.destroyed && gameObject.activeInHierarchy) EngineLoop.send(behaviour, method, argument);
            }
        }
    }

    public enum ForceMode
    {
        Impulse = 1
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public float maxAngularVelocity = 7f;
        public bool isKinematic;
        public Vector3 velocity;
        // radians a second, around world axes
        public Vector3 angularVelocity;

        /// <summary>
        /// The mode is not read; each force changes velocity by force over mass at once.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force / mass; }

        // a unit inertia per kilogram
        public void AddTorque(Vector3 torque, ForceMode mode) { angularVelocity = angularVelocity + torque / mass; }

        internal void move(float dt)
        {
            velocity = (velocity + Physics.gravity * dt) * Mathf.Clamp01(1f - drag * dt);
            transform.position = transform.position + velocity * dt;
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity * (maxAngularVelocity / angularVelocity.magnitude);
            angularVelocity = angularVelocity * Mathf.Clamp01(1f - angularDrag * dt);
            float speed = angularVelocity.magnitude;
            if (speed > 0f) transform.rotation = Quaternion.AngleAxis(speed * dt * 180f / (float)Math.PI, angularVelocity) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class CapsuleCollider : Collider { }

    // an axis-aligned box around its object's position
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal bool contains(Vector3 point)
        {
            Vector3 d = point - transform.position;
            return Math.Abs(d.x) < size.x / 2 && Math.Abs(d.y) < size.y / 2 && Math.Abs(d.z) < size.z / 2;
        }

        // the point on the box's surface nearest to a point inside it
        internal Vector3 closestSurfacePoint(Vector3 point)
        {
            Vector3 centre = transform.position;
            float[] p = { point.x, point.y, point.z };
            float[] c = { centre.x, centre.y, centre.z };
            float[] half = { size.x / 2, size.y / 2, size.z / 2 };
            int nearest = 0;
            float nearestGap = float.MaxValue;
            for (int axis = 0; axis < 3; axis++)
            {
                float gap = half[axis] - Math.Abs(p[axis] - c[axis]);
                if (gap < nearestGap) { nearestGap = gap; nearest = axis; }
            }
            p[nearest] = c[nearest] + (p[nearest] >= c[nearest] ? half[nearest] : -half[nearest]);
            return new Vector3(p[0], p[1], p[2]);
        }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; }
        public Collider thisCollider { get; }
        public Collider otherCollider { get; }

        internal ContactPoint(Vector3 point, Collider thisCollider, Collider otherCollider)
        {
            this.point = point;
            this.thisCollider = thisCollider;
            this.otherCollider = otherCollider;
        }
    }

    public class Collision
    {
        public GameObject gameObject { get { return collider.gameObject; } }
        public Collider collider { get; }
        public ContactPoint[] contacts { get; }

        internal Collision(Collider collider, ContactPoint contact)
        {
            this.collider = collider;
            contacts = new[] { contact };
        }
    }
}
