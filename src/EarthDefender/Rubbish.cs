/*
 * Spawns the runner's items one after another. Each instance takes the next name from the config
 * in Start, shows the matching sprite and broadcasts AppearRubbish, which advances the progress
 * bar. Once the config is empty, it broadcasts TheLastOneRubbish, which sets the trash can moving,
 * and removes itself. While scrolling, it clones itself once to spawn the next item, and touching
 * the King scores it through Parkour.Judge.
 */
using System;
using System.Timers;
using UnityEngine;
using UnityEngine.UI;
using Windows.Kinect;

namespace EarthDefender
{
    public class Rubbish : MonoBehaviour
    {
        public Parkour parkour;
        public GameObject starts;
        public GameObject wuya;
        public Sprite[] rubbishSprite;
        int minDistance = 300;
        int maxDistance = 700;
        int minHight = 60;
        int maxHight = 130;
        private bool bCreateNext = false;
        void Start()
        {
            string name = this.parkour.config.Next();
            if (name != null)
            {
                // When several sprites share the name, the last one wins; with no match the
                // current sprite is kept.
                foreach (Sprite img in rubbishSprite)
                {
                    if (img.name == name)
                    {
                        this.gameObject.GetComponent<Image>().sprite = img;
                    }
                }
                gameObject.name = name;
                ParkourEventData data = new ParkourEventData()
                {
                    action = ActionType.AppearRubbish
                };
                ParkourEventManager.SendNewEvent(data);
            }
            else
            {
                ParkourEventData data = new ParkourEventData()
                {
                    action = ActionType.TheLastOneRubbish
                };
                ParkourEventManager.SendNewEvent(data);
                DestroyObject(gameObject);
            }
        }

        void Update()
        {
            // Moves left at 200 units per second.
            transform.position = new Vector3
            (
            transform.position.x - (Time.deltaTime * 100f * 2),
            transform.position.y,
            transform.position.z
            );
            // The next item spawns 300 to 699 units beyond the right edge at a y of 60 to 129; int
            // Random.Range excludes the max.
            if (this.bCreateNext == false && transform.position.x < Screen.width / 2)
            {
                {
                    GameObject go = Tools.AddChild(transform.parent.gameObject, gameObject);
                    go.transform.position = new Vector3
                    (
                    Screen.width / 2 + UnityEngine.Random.Range(this.minDistance, this.maxDistance),
                        UnityEngine.Random.Range(this.minHight, this.maxHight),
                        transform.position.z
                    );

                    this.bCreateNext = true;
                }

            }
            if (transform.position.x <= -(Screen.width / 2) - this.minDistance)
            {
                DestroyObject(gameObject);
            }
        }

        void OnTriggerEnter2D(Collider2D collider)
        {
            if (collider.name == "King")
            {
                // Hiding the image and disabling the collider keeps the item from being judged
                // twice.
                gameObject.GetComponent<Image>().enabled = false;
                gameObject.GetComponent<BoxCollider2D>().enabled = false;

                bool correct=this.parkour.config.IsRubbish(gameObject.name);
                // Rubbish counts as a hit to collect and anything else as an error. On an error,
                // wuya is toggled off and on so it is re-enabled even if still active.
                if (correct)
                {
                    starts.SetActive(true);
                    this.parkour.Judge(true);
                }
                else
                {
                    wuya.SetActive(false);
                    wuya.SetActive(true);
                    this.parkour.Judge(false);
                }
            }
        }

    }
}
