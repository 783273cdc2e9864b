// Stand-in for Unity's 2D colliders: boxes centred on their object, checked each frame by Engine.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal bool Overlaps(BoxCollider2D o)
        {
            Vector3 a = transform.position, b = o.transform.position;
            return Mathf.Abs(a.x - b.x) * 2 < size.x + o.size.x && Mathf.Abs(a.y - b.y) * 2 < size.y + o.size.y;
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Collision2D(Collider2D other) { collider = other; }
    }
}
