/*
 * The toothbrush the player moves with right-hand Kinect movement, touch or the mouse; it plays
 * its brushing animation when it touches a Yachong. While that animation runs, canbeContral blocks
 * all three inputs until EndAnimator sets it back. Kinect input uses the same scaled hand-change
 * scheme as Mouse, but with its own bounds, and move places the object straight away instead of
 * leaving it to Update.
 */
using UnityEngine;
using Windows.Kinect;
using UnityEngine.UI;

namespace Toothbrush
{
    public class Yashua : MonoBehaviour
    {

        #region 手部控制 
        Vector3 oldHandPosition = new Vector3();

        Vector3 targetPostion = new Vector3(85, 85);
        public AudioClip[] audioClip;
        private AudioSource source;
        private Animator anim;

        /// <summary>
        /// Cleared by a Yachong contact and restored by EndAnimator.
        /// </summary>
        private bool canbeContral = true;

        void Awake()
        {
            source = Camera.main.GetComponent<AudioSource>();
            anim = gameObject.GetComponent<Animator>();
        }

        void Start()
        {
            KinectManager.Start();
            KinectManager.NewBodyEvent += ArrivedBody;
        }

        void ArrivedBody(Body body)
        {
            Vector3 handPosition = new Vector3(body.Joints[JointType.HandRight].Position.X, body.Joints[JointType.HandRight].Position.Y);

            Vector3 newPositon = new Vector3();
            newPositon.x = this.gameObject.transform.localPosition.x + (handPosition.x - oldHandPosition.x) * 3000;
            newPositon.y = this.gameObject.transform.localPosition.y + (handPosition.y - oldHandPosition.y) * 1500;

            oldHandPosition = handPosition;

            move(newPositon);
        }

        void Update()
        {

            Vector3 position = this.gameObject.transform.localPosition;
            // Touch moves the brush only on the first frame of a touch (Began), while the mouse
            // moves it every frame the button is held.
            if (Input.touchCount > 0 && canbeContral)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    Vector2 touchPosition = Input.GetTouch(0).position;
                    // The target is 210 pixels right of the touch point, and z is fixed at -5
                    // after conversion.
                    touchPosition.x += 210;
                    position = Camera.main.ScreenToWorldPoint(touchPosition);
                    position.z = -5;
                    // Lerp's t is clamped to 1, so after the first second of play this jumps
                    // straight to the point.
                    this.transform.position = Vector3.Lerp(this.transform.position, position, Time.time);
                }
            }

            if (Input.GetMouseButton(0) && canbeContral)
            {
                Vector3 mousePosition = Input.mousePosition;
                mousePosition.x += 210;
                position = Camera.main.ScreenToWorldPoint(mousePosition);
                position.z = -5;
                this.transform.position = Vector3.Lerp(this.transform.position, position, Time.time);
            }
        }

        void move(Vector3 position)
        {

            // The bounds are asymmetric: x from -360 to 540 and y from -312 to 328. A target
            // outside them is dropped, not clamped.
            if (position.x > 540 || position.x < -360)
            {
                return;
            }
            if (position.y > 328 || position.y < -312)
            {
                return;
            }
            if (canbeContral)
            {
                targetPostion = position;
                if (Vector3.Distance(transform.localPosition, targetPostion) > 2)
                {
                    transform.localPosition = Vector3.Lerp(transform.localPosition, targetPostion, Time.time);
                }
            }
        }

        void OnTriggerEnter2D(Collider2D collider)
        {
            // Only contact with a Yachong starts brushing; other colliders are ignored.
            if (collider.GetComponent<Yachong>() == null) 
			{
				return;
			}
            source.PlayOneShot(audioClip[0]);
            canbeContral = false;
            anim.SetInteger("Status", 1);
        }

        public void EndAnimator()
        {
            canbeContral = true;
            anim.SetInteger("Status", 0);
        }

        void OnDestroy()
        {
            KinectManager.NewBodyEvent -= ArrivedBody;
        }

        #endregion
    }
}
