// Stands in for Unity's engine: a body that the plain physics step moves.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        [field: SerializeField] public float mass { get; set; } = 1;
        [field: SerializeField] public float drag { get; set; }
        [field: SerializeField] public float angularDrag { get; set; } = 0.05f;
        [field: SerializeField] public bool useGravity { get; set; } = true;
        [field: SerializeField] public bool isKinematic { get; set; }
        [field: SerializeField] public float maxAngularVelocity { get; set; } = 7;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        // Accelerations gathered until the next physics step.
        internal Vector3 m_Acceleration, m_AngularAcceleration;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: m_Acceleration += force / mass; break;
                case ForceMode.Acceleration: m_Acceleration += force; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                // Torque in Force mode is divided by mass in this stub, whereas Unity divides it
                // by the body's inertia tensor, so spin rates here differ from Unity's.
                case ForceMode.Force: m_AngularAcceleration += torque / mass; break;
                case ForceMode.Acceleration: m_AngularAcceleration += torque; break;
                case ForceMode.Impulse: angularVelocity += torque / mass; break;
                default: angularVelocity += torque; break;
            }
        }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { AddTorque(transform.TransformDirection(torque), mode); }

        /// <summary>A push away from the point, falling off to nothing at the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0, ForceMode mode = ForceMode.Force)
        {
            // upwardsModifier is ignored in this stub, unlike Unity, which lowers the explosion's
            // apparent position by it to add lift.
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (distance > explosionRadius) return;
            Vector3 direction = distance > 1e-4f ? away / distance : Vector3.up;
            AddForce(direction * explosionForce * (1 - distance / explosionRadius), mode);
        }
    }
}
