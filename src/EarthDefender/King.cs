/*
 * Player character of the runner game. Jumps come from a Kinect Jump gesture, the space key, any
 * touch or a mouse click, all routed into Jump. The canJump flag gates Jump until EndJumpAnimation
 * resets it. Touching the trash can switches both animators to status 2 and broadcasts
 * PushRubbish, and a KingCannotJump event locks jumping.
 */
using System.Timers;
using UnityEngine;
using UnityEngine.UI;
using Windows.Kinect;

namespace EarthDefender
{
    public class King: MonoBehaviour
    {
        private Animator kingAnimator;
        public Animator shaderAnimator;
        public Trash trash;
        public AudioClip jumpSound;
        private AudioSource audioSource;

        /// <summary>
        /// Cleared by Jump and by KingCannotJump, and only EndJumpAnimation sets it back. Once the
        /// can is close, Trash repeats KingCannotJump every frame, so a reset there lasts at most
        /// one frame.
        /// </summary>
        private bool canJump = true;//是否可以跳跃

        void Awake()
        {
            this.audioSource = Camera.main.GetComponent<AudioSource>();
            this.kingAnimator = GetComponent<Animator>();
            ParkourEventManager.parkourEvent += ArrivedEvent;
            KinectManager.Start();
            KinectManager.NewGestureEvent += ArrivedGesture;
        }

        private void ArrivedEvent(ParkourEventData data)
        {
            if (data.action == ActionType.KingCannotJump)
            {
                this.canJump = false;
            }
        }

        private void ArrivedGesture(GestureData data)
        {
            if (data.gtType == GestureType.Jump) {
                Jump();
            }
        }
        void Update()
        {
            // GetKey fires on every frame the key is held, but canJump makes repeated calls no-ops
            // until the jump ends.
            if (Input.GetKey(KeyCode.Space) || Input.touchCount > 0 || Input.GetMouseButtonDown(0))
            {
                Jump();
            }
        }

        private void Jump()
        {
            if (this.canJump)
            {
                this.canJump = false;
                // Status 1 starts the jump. shaderAnimator is kept at the same status as the
                // king's animator for every change.
                this.kingAnimator.SetInteger("Status", 1);
                this.shaderAnimator.SetInteger("Status", 1);
                audioSource.PlayOneShot(jumpSound);
            }
        }

        public void EndJumpAnimation()
        {
            this.kingAnimator.SetInteger("Status", 0);
            this.shaderAnimator.SetInteger("Status", 0);
            this.canJump = true;
        }

        public void PushRubbish()
        {
            this.trash.ShowRubbish();
        }

        /// <summary>
        /// Runs on every physics step while overlapping the can, so PushRubbish is broadcast
        /// repeatedly. The handlers only set flags and speeds, so repeats change nothing.
        /// </summary>
        void OnTriggerStay2D(Collider2D collider)
        {
            if (collider.name == "垃圾桶")
            {
                this.kingAnimator.SetInteger("Status", 2);
                this.shaderAnimator.SetInteger("Status", 2);

                ParkourEventData data = new ParkourEventData
                {
                    action = ActionType.PushRubbish
                };
                ParkourEventManager.SendNewEvent(data);
            }
        }

        void OnDestroy()
        {
            ParkourEventManager.parkourEvent -= ArrivedEvent;
            KinectManager.NewGestureEvent -= ArrivedGesture;
            KinectManager.Stop();

        }

    }

}
