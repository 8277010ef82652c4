using UnityEngine;

namespace NumbersAround
{
    public class Bullet : MonoBehaviour
    {
        void OnBecameInvisible()
        {
            // Destroys the parent, so the whole bullet goes when off-screen or after hitting an
            // object named exactly "Balloon".
            DestroyObject(transform.parent.gameObject);
        }

        void OnCollisionEnter2D(Collision2D coll)
        {
            if (coll.gameObject.name == "Balloon")
            {
                DestroyObject(transform.parent.gameObject);
            }
        }
    }
}
