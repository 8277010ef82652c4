/*
 * Controls the player's character in the catching game from the keyboard, a mouse drag or a Kinect
 * body, and reports every fruit it touches to CatchFruit. Keyboard movement and the Kinect spine
 * position both set the local x. Update samples x every 0.1 seconds to choose the Animator's State
 * (-1, 0 or 1), while Space or a detected jump sets State 2. It subscribes to KinectManager's
 * static body event in Start and unsubscribes in OnDestroy, so no callback reaches a destroyed
 * object.
 */
using UnityEngine;
using System.Collections;
using Windows.Kinect;
using UnityEngine.UI;

namespace ArabicNumbers
{
    public class CatchKing : MonoBehaviour
    {
        public CatchFruit catchFruit;
        public GameObject sweat;
        public GameObject flower;
        public Text text;

        private Animator anim;
		private float oldX;
		private float movelastTime;
        private float leftfootY;
        private float rightfootY;
        private float jumplastTime;

        void Awake()
        {
            anim = gameObject.GetComponent<Animator>();
        }

		// Use this for initialization
		void Start () 
		{
			KinectManager.Start ();
			KinectManager.NewBodyEvent += ArrivedBody;
		}

		void OnTriggerEnter2D(Collider2D collider)
		{
            // The fruit's object name is parsed as its digit, so every object that can touch this
            // collider must have an integer name, or int.Parse throws.
            catchFruit.OnCatch(int.Parse(collider.name));
		}

		// Update is called once per frame
		void Update () {

			Vector3 v3 = transform.localPosition;
			if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
			{
				v3 = new Vector3 (v3.x - 8, v3.y);
				// Refuses a step that would come within 200 of the screen edge. The return also
				// skips the animation update for that frame.
				if (v3.x < -Screen.width / 2+200)
				{
					return;
				}
				transform.localPosition = v3;
			} 
			if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
			{
				v3 = new Vector3 (v3.x + 8, v3.y);
				if (v3.x > Screen.width / 2-200)
				{
					return;
				}
				transform.localPosition = v3;
			}
			if (Input.GetKey (KeyCode.Space)) 
			{
				anim.SetInteger ("State", 2);
			}


			// Sampled every 0.1 s rather than every frame. At 60 fps, holding a key for about six
			// frames moves about 48, above the 10 threshold, which gives State 1.
			if (Time.time - movelastTime > 0.1f) 
			{
				if (v3.x - oldX > 10)
				{
					anim.SetInteger ("State", 1);
				}
				else if (v3.x - oldX < -10)
				{
					anim.SetInteger ("State", -1);
				}
				else 
				{
					anim.SetInteger ("State", 0);
				}
				oldX = v3.x;
				movelastTime = Time.time;
			}
		}
		
		IEnumerator OnMouseDown()
		{
			Vector3 ScreenSpace = Camera.main.WorldToScreenPoint(transform.position);
            
			// The offset keeps the grabbed point under the cursor instead of snapping the centre
			// to it.
			Vector3 offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z));
			while( Input.GetMouseButton(0))
			{
				Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z);
                
				Vector3 CurPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;
				transform.position = new Vector3(CurPosition.x, transform.position.y ,transform.position.z);
				yield return new WaitForFixedUpdate();      
			}
		}
        #region Kinect

        void ArrivedBody(Body body)
        {

            #region Position
            float PositionX;

            PositionX = body.Joints[JointType.SpineBase].Position.X;

            Vector3 oldPosition = transform.localPosition;
            // Kinect x is scaled by 640, so 0.5 becomes 320; y is kept.
            Vector3 newPosition = new Vector3(PositionX * 640, oldPosition.y);

            transform.localPosition = newPosition;

            #endregion
            #region Jump

            // These locals shadow the fields of the same names, which hold the readings from the
            // last sample.
            float leftfootY = body.Joints[JointType.FootLeft].Position.Y;
            float rightfootY = body.Joints[JointType.FootRight].Position.Y;

            text.text = "" + leftfootY;

            if (Time.time - jumplastTime > 0.1f)
            {
                // A jump needs both feet to rise within one 0.1 s sample: the left by more than
                // 0.020 and the right by more than 0.015.
                if (leftfootY - this.leftfootY > 0.020f)
                {
                    if (rightfootY - this.rightfootY > 0.015f)
                    {
                        anim.SetInteger("State", 2);
                    }
                }
                this.leftfootY = leftfootY;
                this.rightfootY = rightfootY;
                jumplastTime = Time.time;
            }
            #endregion
        }

        #endregion


        public void ShowJudge(bool Correct)
        {
            if (Correct)
            {
                // Turning the effect off first makes it start again even if it is still showing
                // from the last catch.
                flower.SetActive(false);
                flower.SetActive(true);
                flower.transform.localPosition = new Vector3(transform.localPosition.x - 10, transform.localPosition.y + 120);
            }
            else 
            {
                sweat.SetActive(false);
                sweat.SetActive(true);
            }
        }

		void OnDestroy()
		{
            KinectManager.NewBodyEvent -= ArrivedBody;
		}
    }
}
