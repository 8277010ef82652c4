using UnityEngine;

namespace NumbersAround
{
    public class Bullet : MonoBehaviour
    {
        void OnBecameInvisible()
        {
            // Destroys the parent, so the whole bullet goes when off-screen or after hitting a
            // balloon, whose copies are named "Balloon(Clone)".
            DestroyObject(transform.parent.gameObject);
        }

        void OnCollisionEnter2D(Collision2D coll)
        {
            if (coll.gameObject.name.Contains("Balloon"))
            {
                DestroyObject(transform.parent.gameObject);
            }
        }
    }
}
