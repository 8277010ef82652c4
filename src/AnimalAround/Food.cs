/*
 * Lets a child pick up a food sprite with Kinect gestures or with the mouse, carry it to an animal
 * and feed it. The step field is a small state machine kept in sync across every food through
 * broadcast feed events: 0 is idle, 1 is highlighted by an Over event, 2 is selected and following
 * the hand, and -1 means another food was selected. ArrivedGesture turns gestures into Over,
 * Select and Feed events, and ArrivedEvent applies them. ArrivedBody moves the food while in step
 * 2, and Update shrinks it as it rises. The trigger callbacks decide whether a Feed consumes the
 * food or sends it back to originalPos.
 */
using System;
using System.Collections;
using System.Timers;
using UnityEngine;
using Windows.Kinect;

namespace AnimalAround
{
    //食物控制类
    public class Food: MonoBehaviour
    {
        private Animator animator;
        /// <summary>
        /// Hand position from the previous body frame. The zero vector means there is no previous
        /// frame, and every reset path sets it back to zero so the next drag starts without a jump.
        /// </summary>
        private Vector3 oldHandPosition = new Vector3();//旧的手的位置
        private Vector3 originalPos; //原始位置
        /// <summary>
        /// Index into FeedAnimalConfig.FoodPositions whose x equals originalPos.x, or -1 when none
        /// matches. A HandUpHorizontal gesture whose extend parses to this index highlights this
        /// food.
        /// </summary>
        private int posIndex;//原始位置索引
        /// <summary>
        /// Set on trigger enter and cleared on exit of the matching animal. It is read only when a
        /// Feed event arrives in step 2.
        /// </summary>
        private bool correctAnimal = false;//当前动物是否为食物对应的动物
        /// <summary>
        /// 0 is idle, 1 highlighted, 2 selected and draggable, and -1 means another food was
        /// selected. Feed events and the DefaultHand gesture return it to 0.
        /// </summary>
        private int step = 0;

        void Awake()
        {
            this.animator = GetComponent<Animator>();
        }

        void Start()
        {
            // These subscriptions are static events, so each one is removed again in OnDestroy, or
            // when the food is eaten.
            KinectManager.Start();
            KinectManager.NewGestureEvent += ArrivedGesture;
            KinectManager.NewBodyEvent += ArrivedBody;
            FeedAnimalEventManager.feedEvent += ArrivedEvent;
            StartCoroutine(Shake());
        }

        /// <summary>
        /// 让食物微微晃动 便于小朋友辨识
        /// </summary>
        /// <returns></returns>
        private IEnumerator Shake()
        {
            // A random delay of 0 to 1 seconds before the animation starts keeps the foods from
            // shaking in step. The resting position is captured only after that delay.
            yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 1f));
            this.originalPos = transform.position;
            this.posIndex = FeedAnimalConfig.FoodPositions.FindIndex(p => p.x == this.originalPos.x);
            this.animator.SetBool("Shake", true);
        }

        /// <summary>
        /// Runs on every food for every broadcast event, so each food works out its own step from
        /// whether it is the sender.
        /// </summary>
        private void ArrivedEvent(FeedAnimalEventData data)
        {
            if (data.action == ActionType.Over)
            {
                // Only the highlighted food grows to 1.5 and becomes selectable. All others shrink
                // back and return to idle, so at most one food is highlighted at a time.
                if (data.sender == gameObject.name)
                {
                    transform.localScale = new Vector3(1.5f, 1.5f, 1f);
                    step = 1;
                }
                else
                {
                    transform.localScale = new Vector3(1f, 1f, 1f);
                    step = 0;
                }
            }
            else if (data.action == ActionType.Select)
            {
                // Select reaches every food. The highlighted one becomes draggable, and any other
                // ends at -1, so its own gestures send nothing until a Feed resets it.
                if (step == 1)
                {
                    step = 2;
                }
                else
                {
                    step = -1;
                }
            }
            else if (data.action == ActionType.Feed)
            {
                // Only the dragged food is judged. It is eaten if it is over its animal; otherwise
                // it returns to its resting position and scale with its animator back on.
                if (step == 2)
                {
                    if (correctAnimal)
                    {
                        // Unsubscribing here stops the eaten food from reacting to later gestures
                        // and events.
                        gameObject.SetActive(false);
                        FeedAnimalEventManager.feedEvent -= ArrivedEvent;
                        KinectManager.NewGestureEvent -= ArrivedGesture;
                        KinectManager.NewBodyEvent -= ArrivedBody;
                    }
                    else
                    {
                        this.animator.enabled = true;
                        transform.position = this.originalPos;
                        transform.localScale = new Vector3(1f, 1f, 1f);
                    }
                }
                // Every food returns to idle after any Feed, so a new round needs a fresh
                // HandUpHorizontal gesture.
                step = 0;
                oldHandPosition = new Vector3();
            }
        }

        private void ArrivedGesture(GestureData data)
        {
            //食物原本进行的动作 喂食状态后停止
            if (data.gtType == GestureType.DefaultHand)
            {
                step = 0;
                this.animator.enabled = true;
                transform.localScale = new Vector3(1f, 1f, 1f);
                transform.position = this.originalPos;
                //防止下一次喂食出现意料外的坐标移动
                oldHandPosition = new Vector3();
            }
            // Because of short-circuit evaluation, int.Parse runs only for HandUpHorizontal
            // gestures in step 0, and it throws if extend is not an integer.
            if (step == 0 && data.gtType == GestureType.HandUpHorizontal && int.Parse(data.extend) == this.posIndex)
            {
                FeedAnimalEventData gestureEvent = new FeedAnimalEventData
                {
                    action = ActionType.Over,
                    sender = gameObject.name
                };
                FeedAnimalEventManager.SendNewEvent(gestureEvent);
            }
            // Closing the right hand while highlighted selects the food, and opening it while
            // dragging feeds it. These checks look only at hand state, not at the gesture type.
            if (step == 1 && data.body.HandRightState == HandState.Closed)
            {
                FeedAnimalEventData gestureEvent = new FeedAnimalEventData
                {
                    action = ActionType.Select,
                    sender = gameObject.name
                };
                FeedAnimalEventManager.SendNewEvent(gestureEvent);
            }
            if (step == 2 && data.body.HandRightState == HandState.Open)
            {
                FeedAnimalEventData gestureEvent = new FeedAnimalEventData
                {
                    action = ActionType.Feed,
                    sender = gameObject.name
                };
                FeedAnimalEventManager.SendNewEvent(gestureEvent);
            }
        }

        private void ArrivedBody(Body body)
        {
            if (step == 2)
            {
                // Disabling the animator stops the shake animation from overwriting the position
                // set below.
                this.animator.enabled = false;
                Vector3 handPosition = new Vector3(body.Joints[JointType.HandRight].Position.X, body.Joints[JointType.HandRight].Position.Y, body.Joints[JointType.HandRight].Position.Z);
                //赋初值
                if (this.oldHandPosition == default(Vector3)) {
                    this.oldHandPosition = handPosition;
                }
                Vector3 newFoodPosition = new Vector3();
                // Hand movement is scaled into local units. Moving right by 0.01 moves the food 30
                // to the right, raising the hand 0.01 moves it 15 up, and moving 0.01 toward the
                // sensor (z falls) moves it a further 5 up.
                newFoodPosition.x = transform.localPosition.x + (handPosition.x - oldHandPosition.x) * 3000;
                newFoodPosition.y = transform.localPosition.y + (handPosition.y - oldHandPosition.y) * 1500 + (handPosition.z - oldHandPosition.z) * -500;
                // Stored before the bounds checks, so a move rejected at the edge is dropped
                // rather than carried into the next frame.
                this.oldHandPosition = handPosition;
                // Moves of 3 units or less are ignored. Since oldHandPosition has already
                // advanced, they are not accumulated either.
                if (Vector3.Distance(transform.localPosition, newFoodPosition) > 3f)
                {
                    //边缘检测
                    if (newFoodPosition.x < -680 || newFoodPosition.x > 680)
                    {
                        return;
                    }
                    if (newFoodPosition.y < -384 || newFoodPosition.y > 384)
                    {
                        return;
                    }
                    transform.localPosition = Vector3.Lerp(transform.localPosition, newFoodPosition, Time.time);
                }
            }

        }

        /// <summary>
        /// The mouse path skips the highlight and select steps. Pressing puts this food straight
        /// into step 2, and it follows the cursor until the left button is released. Then a Feed
        /// event is broadcast, so ArrivedEvent judges it like a gesture drop.
        /// </summary>
        private IEnumerator OnMouseDown()
        {
            step = 2;
            this.animator.enabled = false;
            Vector3 ScreenSpace = Camera.main.WorldToScreenPoint(transform.position);
            // The offset between the object and the click point keeps the grabbed spot under the
            // cursor instead of snapping the centre to it. The object's screen depth is reused so
            // it stays in its plane.
            Vector3 offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z));
            while (Input.GetMouseButton(0))
            {
                Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z);
                Vector3 CurPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;
                transform.position = new Vector3(CurPosition.x, CurPosition.y, transform.position.z);
                // Moves once per physics step until the button is released.
                yield return new WaitForFixedUpdate();
            }
            FeedAnimalEventData eventData = new FeedAnimalEventData()
            {
                action = ActionType.Feed,
                sender = gameObject.name
            };
            FeedAnimalEventManager.SendNewEvent(eventData);
        }

        /// <summary>
        /// While dragged, the food shrinks with vertical distance from where it rested: s = 1 -
        /// |dy| / distance, clamped below at a per-food minimum. Example: with distance 200 and dy
        /// 100, s is 0.5; the 200 entry with floor 0.7 gives 0.7, while the one with floor 0.4
        /// keeps 0.5.
        /// </summary>
        private void Update()
        {
            //按比例缩子食物大小
            if (step == 2)
            {
                //食物边缘与最上面的碰撞区域距离
                int distance = 0;
                switch (gameObject.name)
                {
                    case "蚊子":
                        distance = 550;
                        break;
                    case "骨头":
                        distance = 200;
                        break;
                    case "老鼠":
                        distance = 500;
                        break;
                    case "棒棒糖":
                        distance = 200;
                        break;
                    case "花":
                        distance = 650;
                        break;
                }
                float s = 1 - Mathf.Abs(this.originalPos.y - transform.position.y) / distance;
                switch (gameObject.name)
                {
                    case "蚊子":
                        s = s < 0.4f ? 0.4f : s;
                        break;
                    case "骨头":
                        s = s < 0.7f ? 0.7f : s;
                        break;
                    case "老鼠":
                        s = s < 0.5f ? 0.5f : s;
                        break;
                    case "棒棒糖":
                        s = s < 0.4f ? 0.4f : s;
                        break;
                    case "花":
                        s = s < 0.4f ? 0.4f : s;
                        break;
                }
                transform.localScale = new Vector3(s, s, 1f);
            }
        }

        void OnTriggerEnter2D(Collider2D collider)
        {
            // Entering any collider overwrites the flag, so it is true only if the last collider
            // entered is this food's animal.
            this.correctAnimal = collider.name == FeedAnimalConfig.GetAnimal(gameObject.name);
        }

        void OnTriggerExit2D(Collider2D collider)
        {
            // Leaving an unrelated collider keeps the flag; only leaving the matching animal
            // clears it.
            if (collider.name == FeedAnimalConfig.GetAnimal(gameObject.name))
            {
                this.correctAnimal = false;
            }

        }

        void OnDestroy()
        {
            // Removing a handler that was already removed when the food was eaten does nothing in
            // C#. Kinect is stopped as well.
            FeedAnimalEventManager.feedEvent -= ArrivedEvent;
            KinectManager.NewGestureEvent -= ArrivedGesture;
            KinectManager.NewBodyEvent -= ArrivedBody;
            KinectManager.Stop();
        }

    }

}
