// Stand-in for UnityEngine physics components (Unity engine): Rigidbody, Collider, BoxCollider and Collision.
// Inert: nothing is simulated; contacts come by message (OnTriggerEnter, OnCollisionEnter).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool useGravity { get; set; } = true;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
    }

    /// <summary>The contact a test or the host delivers with OnCollisionEnter.</summary>
    public class Collision
    {
        public Collider collider { get; set; }
    }
}
