/*
 * Moves a pointer with the right hand's Kinect movement and passes the name of anything it touches
 * to Toothbrush.NextStep. Each body frame adds the hand's scaled change since the last frame to
 * the current position and stores the result as a target; Update then moves the pointer to that
 * target. It subscribes to KinectManager's body event in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;
using Windows.Kinect;
using UnityEngine.UI;

namespace Toothbrush
{
    public class Mouse : MonoBehaviour
    {
        public Toothbrush toothbursh;
        public Text testText1;
        public Text testText2;
        Vector3 targetPostion = new Vector3(260, 250);

        #region 鼠标控制

        Vector3 oldHandPosition = new Vector3();

        void Start()
        {
            // The second call decides the final state: the object stays active only if
            // KinectManager.Start returns true.
            gameObject.SetActive(Application.platform != RuntimePlatform.Android);
            gameObject.SetActive(KinectManager.Start());
            KinectManager.NewBodyEvent += ArrivedBody;
        }

        void ArrivedBody(Body body)
        {
            Vector3 handPosition = new Vector3(body.Joints[JointType.HandRight].Position.X, body.Joints[JointType.HandRight].Position.Y);

            Vector3 newPositon = new Vector3();
            // Control is relative: a hand move of 0.01 shifts the pointer 30 in x or 15 in y.
            // oldHandPosition starts at zero, so the first frame's change is the whole hand
            // position.
            newPositon.x = this.gameObject.transform.localPosition.x + (handPosition.x - oldHandPosition.x) * 3000;
            newPositon.y = this.gameObject.transform.localPosition.y + (handPosition.y - oldHandPosition.y) * 1500;

            oldHandPosition = handPosition;

            move(newPositon);
        }

        void Update()
        {
            if (Vector3.Distance(transform.localPosition, targetPostion) > 2)
            {
                // Vector3.Lerp clamps t to 1 and Time.time passes 1 after the first second, so
                // from then on this lands on the target at once.
                transform.localPosition = Vector3.Lerp(transform.localPosition, targetPostion, Time.time);
            }

        }

        void move(Vector3 position)
        {

            // A target outside ±670 by ±374 is dropped, not clamped, and the previous target
            // stays.
            if (position.x > 670 || position.x < -670)
            {
                return;
            }
            if (position.y > 374 || position.y < -374)
            {
                return;
            }
            targetPostion = position;
        }

        void OnTriggerEnter2D(Collider2D collider)
        {
            toothbursh.NextStep(collider.name);
        }

        void OnDestroy()
        {
            KinectManager.NewBodyEvent -= ArrivedBody;
        }
        #endregion
    }
}
