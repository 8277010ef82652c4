/*
 * Trash can at the end of the run. TheLastOneRubbish starts it sliding left at 200 units per
 * second, and once it reaches x 150 it locks the King's jumping. PushRubbish from the King stops
 * it. ShowRubbish plays the can's show animation and sound, and EndAnimation broadcasts EndGame,
 * which Parkour turns into the win scene.
 */
using System.Timers;
using UnityEngine;
using UnityEngine.UI;
using Windows.Kinect;

namespace EarthDefender
{
    public class Trash : MonoBehaviour
    {
        public AudioClip pushRubbishSound;
        private AudioSource audioSource;
        private Animator animator;
        private bool move = false;
        void Awake()
        {
            this.audioSource = Camera.main.GetComponent<AudioSource>();
            this.animator = GetComponent<Animator>();
            ParkourEventManager.parkourEvent += ArrivedEvent;
        }

        void ArrivedEvent(ParkourEventData data)
        {
            // Only these two events matter: the last item starts the move, and contact with the
            // King ends it.
            if (data.action == ActionType.TheLastOneRubbish)
            {
                this.move = true;
            }
            else if (data.action == ActionType.PushRubbish)
            {
                this.move = false;
            }
        }

        public void ShowRubbish()
        {
            this.animator.SetBool("Show", true);
            this.audioSource.PlayOneShot(pushRubbishSound);
        }

        void Update()
        {
            if (this.move)
            {
                transform.position = new Vector3(
                transform.position.x - (Time.deltaTime * 100f * 2),
                transform.position.y,
                transform.position.z);

                // Once the can has come to 150 or less, KingCannotJump repeats every frame.
                if (transform.position.x <= 150)
                {
                    ParkourEventData data = new ParkourEventData()
                    {
                        action = ActionType.KingCannotJump
                    };
                    ParkourEventManager.SendNewEvent(data);
                }
            }
        }

        /// <summary>
        /// Public entry point that ends the game by broadcasting EndGame.
        /// </summary>
        public void EndAnimation()
        {
            ParkourEventData data = new ParkourEventData()
            {
                action = ActionType.EndGame
            };
            ParkourEventManager.SendNewEvent(data);
        }

        void OnDestroy()
        {
            ParkourEventManager.parkourEvent -= ArrivedEvent;
        }
    }
}
