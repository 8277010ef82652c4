/*
 * Moves a Kinect-driven hand cursor and lets it pick up and drop props. Each body frame from
 * KinectManager.NewBodyEvent turns the right hand's movement since the last frame into a target
 * local position for the parent object, and Update moves the parent toward that target while it
 * lies inside the screen. A prop that enters the trigger becomes the grab candidate. Closing the
 * hand moves the prop under the parent; opening it moves the prop up to the grandparent and
 * broadcasts UseProp with the prop's name. bgrab and the collider's enabled flag together keep the
 * held prop from being swapped while it is carried.
 */
using UnityEngine;
using Windows.Kinect;

namespace FlowerBlossom
{
    public class Mouse : MonoBehaviour
    {
        //状态图
        public Sprite open;
        public Sprite close;

        //手抓到的道具
        private GameObject grabProp;
        private bool bgrab;

        //目标位置
        private Vector3 targetPostion = new Vector3(-660, 350);
        /// <summary>
        /// Previous right-hand position in Kinect space. It starts at zero, so the first frame's
        /// delta is the full hand coordinate times the gains.
        /// </summary>
        private Vector3 oldHandPosition;

        private BoxCollider2D boxCollider2D;


        private void Awake()
        {
            boxCollider2D = GetComponent<BoxCollider2D>();
        }
        // Use this for initialization
        void Start()
        {
            // The cursor stays active only when KinectManager.Start returns true; the body handler
            // is subscribed either way.
            gameObject.SetActive(KinectManager.Start());
            KinectManager.NewBodyEvent += ArrivedBody;
        }

        private void ArrivedBody(Body body)
        {


            //任何时候都操作
            {
                Vector3 newHandPosition = new Vector3(body.Joints[JointType.HandRight].Position.X, body.Joints[JointType.HandRight].Position.Y);
                Vector3 moveVector = new Vector3();
                // The mapping is delta-based: a 0.01 move right adds 30 to x and a 0.01 move up
                // adds 15 to y. The delta is added to where the parent is now, not to the previous
                // target.
                moveVector.x = transform.parent.localPosition.x + (newHandPosition.x - oldHandPosition.x) * 3000;
                moveVector.y = transform.parent.localPosition.y + (newHandPosition.y - oldHandPosition.y) * 1500;

                oldHandPosition = newHandPosition;

                targetPostion = moveVector;
            }



            // Hand states other than Closed and Open leave the grab state unchanged.
            if (body.HandRightState == HandState.Closed)
            {
                //抓到道具,合并父物体并且自身摄像头跟随右手
                if (!bgrab && grabProp != null)
                {
                    grabProp.transform.parent = transform.parent;
                    grabProp.transform.localPosition = new Vector3(0, 0, 0);

                    transform.parent = transform.parent;


                    bgrab = true;
                    // While bgrab is true both trigger handlers ignore props, so grabProp stays
                    // the held object until release.
                    boxCollider2D.enabled = false;
                }
            }
            else if (body.HandRightState == HandState.Open)
            {
                //放置掉落
                if (bgrab && grabProp != null)
                {
                    //道具等级提升
                    grabProp.transform.parent = transform.parent.parent;

                    transform.parent.parent = transform.parent.parent;


                    // Only action and prop are set; flower stays null in this event.
                    PlantFlowerEventData data = new PlantFlowerEventData();
                    data.action = ActionType.UseProp;
                    data.prop = grabProp.name;
                    PlantFlowerEventManager.SendNewEvent(data);

                    grabProp = null;
                    bgrab = false;
                    // Re-enabling the collider lets the next prop touched become the candidate.
                    boxCollider2D.enabled = true;
                }
            }
        }

        private void Update()
        {
            // Within 4 units of the target the parent is left alone, so small hand jitter does not
            // move it.
            if (Vector3.Distance(transform.parent.localPosition, targetPostion) < 4)
            {
                return;
            }

            //限制在屏幕内，防止背景摄像头小范围移动引起手脱离跟踪越界报错
            if (targetPostion.x > Screen.width / 2 || targetPostion.x < -Screen.width / 2)
            {
                return;
            }
            if (targetPostion.y > Screen.height / 2 || targetPostion.y < -Screen.height / 2)
            {
                return;
            }

            transform.parent.localPosition = Vector3.Lerp(transform.parent.localPosition, targetPostion, Time.time);
            
        }

        void OnTriggerEnter2D(Collider2D collider)
        {
            if (!bgrab)
            {
                // Only objects with these four exact names can become the candidate, and contacts
                // are ignored while a prop is held.
                if (collider.name == "种子" || collider.name == "水壶" || collider.name == "肥料" || collider.name == "杀虫剂")
                {
                    grabProp = collider.gameObject;
                }
            }
        }
        void OnTriggerExit2D(Collider2D collider)
        {
            // Leaving any of the four props clears the candidate while nothing is held, even if it
            // is not the one stored.
            if (!bgrab && (collider.name == "种子" || collider.name == "水壶" || collider.name == "肥料" || collider.name == "杀虫剂"))
            {
                grabProp = null;
            }

        }

        private void OnDestroy()
        {
            // Unsubscribing before stopping keeps the static event from calling into this
            // destroyed cursor.
            KinectManager.NewBodyEvent -= ArrivedBody;
            KinectManager.Stop();
        }
    }
}
