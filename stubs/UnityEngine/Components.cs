// A stand-in for the Unity engine: the light, renderer, collider and rigidbody components. Nothing
// is drawn, and colliders only raise triggers.
namespace UnityEngine
{
    public class Light : Component
    {
        public Color color = Color.white;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material { get; } = new Material();

        public Bounds bounds => box;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Collision
    {
    }

    public enum ForceMode
    {
        Force,
        Impulse
    }

    public class Rigidbody : Component
    {
        public float mass = 1;

        public Vector3 velocity;

        // Added since the last physics step.
        internal Vector3 force;
        internal Vector3 impulse;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Impulse)
            {
                impulse += force;
            }
            else
            {
                this.force += force;
            }
        }
    }
}
