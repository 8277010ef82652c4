/*
 * Endless scrolling background. Each copy moves left, clones itself once one image width to its
 * right, and destroys itself once fully off the left side. A PushRubbish event sets speed to 0,
 * stopping the copy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EarthDefender
{
    public class RepeatBackgournd: MonoBehaviour
    {
        public float speed;
        private float imageWidth;
        private bool bCreateNext = false;
        void Awake()
        {
            ParkourEventManager.parkourEvent += ArrivedEvent;
        }

        void Start()
        {
            imageWidth = GetComponent<Image>().sprite.rect.width; 
        }

        void ArrivedEvent(ParkourEventData data)
        {
            if (data.action == ActionType.PushRubbish)
            {
                speed = 0f;
            }
        }

        void Update()
        {
            transform.position = new Vector3
            (
            transform.position.x - (Time.deltaTime * 100f * speed),
            transform.position.y,
            transform.position.z
            );
            // Example with Screen.width 1920 and image width 3840: the clone is made at x <= -(960
            // + 3840 - 1920 - 50) = -2830.
            if (this.bCreateNext == false && transform.position.x <= -(Screen.width / 2 + (this.imageWidth - Screen.width - 50f)))
            {
                {
                    GameObject go = Tools.AddChild(transform.parent.gameObject, gameObject);
                    go.transform.position = new Vector3
                    (
                        transform.position.x + this.imageWidth,
                        transform.position.y,
                        transform.position.z
                    );
                    // Strips any suffix before adding one, so names keep a single suffix across
                    // generations.
                    go.name = gameObject.name.Replace("(Clone)", string.Empty) + "(Clone)";
                    this.bCreateNext = true;
                }

            }
            // In the same example, the copy is destroyed at x <= -(960 + 3840 + 50) = -4850.
            if (transform.position.x <= -(Screen.width / 2 + this.imageWidth + 50f))
            {
                DestroyObject(gameObject);
            }
        }

        private void OnDestroy()
        {
            ParkourEventManager.parkourEvent -= ArrivedEvent;
        }
    }

}
