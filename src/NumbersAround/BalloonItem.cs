/*
 * The item hanging from a balloon. It picks its sprite, and removes the whole balloon when it
 * leaves the screen or when HitBalloonConfig has no current item. When it lands on the ground
 * collider, it asks HitBalloon to judge it.
 */
using UnityEngine;

namespace NumbersAround
{
    public class BalloonItem : MonoBehaviour
    {
        public HitBalloon hitBalloon;
        public Sprite[] itemSprites;

        void Awake()
        {
            if (HitBalloonConfig.GetItem(false) == null)
            {
                DestroyObject(transform.parent.gameObject);
                return;
            }
            // Half the time the sprite is the one named after the current item; otherwise any
            // sprite is drawn, which may also be that one. If no sprite name matches, the prefab's
            // own sprite stays.
            if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
            {
                foreach (Sprite sp in itemSprites)
                {
                    if (sp.name == HitBalloonConfig.GetItem(false).itemName)
                    {
                        GetComponent<SpriteRenderer>().sprite = sp;
                    }
                }

            }
            else
            {

                GetComponent<SpriteRenderer>().sprite = itemSprites[UnityEngine.Random.Range(0, itemSprites.Length)];

            }
        }
        void OnBecameInvisible()
        {
            DestroyObject(transform.parent.gameObject);
        }

        void OnTriggerEnter2D(Collider2D collider)
        {
            // The ground is recognised only by this exact object name.
            if (collider.name == "草地背景")
            {
                hitBalloon.Judge(GetComponent<SpriteRenderer>().sprite.name,transform.position);
            }
        }
    }
}
