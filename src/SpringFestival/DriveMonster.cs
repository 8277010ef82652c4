/*
 * Runs the drive-monster round loop. StartGame resets the flags, builds a fresh
 * DriveMonsterGameConfig and shows three shuffled items on the left, middle and right panels, and
 * selection opens one second later. A choice comes either from a closed right hand after a
 * HandUpHorizontal gesture highlighted a panel, or from OnTouchSelect. Select broadcasts EndSelect
 * with the result. EndBaby starts the next round, and the config advances only if the last choice
 * was correct. Fail, Win and ReStart events show the reset scene, show the win scene or restart.
 */
using UnityEngine;
using Windows.Kinect;

namespace SpringFestival
{
    public class DriveMonster : MonoBehaviour
    {
        public GameObject winScene;
        public GameObject resetScene;

        public SelectPanel leftPanel, middlePanel, rightPanel;

        private AudioSource audioSource;
        public AudioClip backMusic;
        public AudioClip menuMusic;
        public AudioClip clickSound;
        public AudioClip rightSound;
        public AudioClip errSound;

        /// <summary>
        /// Recreated by each StartGame, so the sequence of correct items starts over.
        /// </summary>
        private DriveMonsterGameConfig config;
        private OneAction one;
        /// <summary>
        /// Guards against double selection: false while a round is being shown and after a choice,
        /// true one second after the panels appear.
        /// </summary>
        private bool isSelect = false;
        /// <summary>
        /// Result of the last choice. It is passed to GetOneAction, so a wrong answer repeats the
        /// same correct item.
        /// </summary>
        private bool correct = false;
        private bool endGame=false;

        /// <summary>
        /// -1 means no panel is highlighted, and 0 to 2 mean left, middle, right. It starts at 0,
        /// so a closed hand before any gesture picks the left panel.
        /// </summary>
        private int handDirection;

        private void Awake()
        {
            audioSource = Camera.main.GetComponent<AudioSource>();
            DriveMonsterEventManager.driveEvent += ArrivedEvent;
            KinectManager.NewGestureEvent += ArrivedGesture;
        }

        void Start()
        {
            KinectManager.Start();
            StartGame();
        }

        private void StartGame()
        {
            audioSource.clip = backMusic;
            audioSource.Play();
            isSelect = false;
            correct = false;
            config = new DriveMonsterGameConfig();
            StartOneAction();
        }

        private void StartOneAction()
        {
            one = config.GetOneAction(correct);
            // null means the config has no further round. No panels are shown and isSelect stays
            // false.
            if (one != null)
            {
                leftPanel.Show(one.RandomItem[0]);
                middlePanel.Show(one.RandomItem[1]);
                rightPanel.Show(one.RandomItem[2]);
                // Selection opens one second after the panels are shown; Invoke needs the method
                // name unchanged.
                Invoke("SetIsSelect", 1);
            }

        }

        private void SetIsSelect()
        {
            isSelect = true;
        }

        private void ArrivedEvent(DriveMonsterEventData data)
        {
            if (data.action == ActionType.EndBaby)
            {
                StartOneAction();
            }
            else if (data.action == ActionType.Fail)
            {
                // After Fail this object stops receiving drive events and gestures, so only
                // resetScene reacts from here on.
                DriveMonsterEventManager.driveEvent -= ArrivedEvent;
                KinectManager.NewGestureEvent -= ArrivedGesture;
                KinectManager.SetTips(false);
                resetScene.SetActive(true);
            }
            else if (data.action == ActionType.Win)
            {
                DriveMonsterEventManager.driveEvent -= ArrivedEvent;
                KinectManager.NewGestureEvent -= ArrivedGesture;
                KinectManager.Stop();
                Tools.AddChild(this.gameObject, winScene);
            }
            else if (data.action == ActionType.ReStart)
            {
                StartGame();
            }
        }

        private void ArrivedGesture(GestureData data)
        {
            if (endGame) return;
            // A closed right hand takes precedence over the gesture type and picks whichever panel
            // was last highlighted; data.body must be present.
            if (data.body.HandRightState == HandState.Closed && handDirection != -1)
            {
                Select(handDirection);
            }
            else if (data.gtType == GestureType.HandUpHorizontal)
            {
                // extend carries the panel index as the text "0", "1" or "2"; any other value
                // leaves the highlight unchanged.
                if (data.extend == "0")
                {
                    leftPanel.Select(true);
                    middlePanel.Select(false);
                    rightPanel.Select(false);
                    handDirection = 0;
                }
                else if (data.extend == "1")
                {
                    leftPanel.Select(false);
                    middlePanel.Select(true);
                    rightPanel.Select(false);
                    handDirection = 1;
                }
                else if (data.extend == "2")
                {
                    leftPanel.Select(false);
                    middlePanel.Select(false);
                    rightPanel.Select(true);
                    handDirection = 2;
                }
            }
            else if (data.gtType == GestureType.DefaultHand)
            {
                leftPanel.Select(false);
                middlePanel.Select(false);
                rightPanel.Select(false);
                handDirection = -1;
            }
        }

        /// <summary>
        /// The touch path skips the highlight step and passes 0, 1 or 2 straight to Select.
        /// </summary>
        public void OnTouchSelect(int direction)
        {
            Select(direction);
        }

        private void Select(int direction)
        {
            // Returns silently before a round opens or after a choice. A direction outside 0 to 2
            // keeps correct from the previous round.
            if (isSelect)
            {
                switch (direction)
                {
                    case 0:
                        // For example, if RandomItem is ["梨子", "春联", "蜗牛"] and CorrectItem is
                        // "春联", direction 1 sets correct to true and 0 or 2 set it false.
                        correct = one.RandomItem[0] == one.CorrectItem;
                        break;
                    case 1:
                        correct = one.RandomItem[1] == one.CorrectItem;
                        break;
                    case 2:
                        correct = one.RandomItem[2] == one.CorrectItem;
                        break;
                    default:
                        break;
                }

                isSelect = false;
                if (!correct)
                {
                    audioSource.PlayOneShot(errSound);
                }
                else
                {
                    audioSource.PlayOneShot(rightSound);
                }
                DriveMonsterEventData data = new DriveMonsterEventData();
                data.action = ActionType.EndSelect;
                data.correct = correct;
                // item is always the round's correct item, even for a wrong choice, which is why
                // listeners such as Chunlian also check correct.
                data.item = one.CorrectItem;
                data.sender = gameObject.name;
                DriveMonsterEventManager.NewEvent(data);

            }
        }

        public void ReStart()
        {
            // Unity removes the object at the end of the frame, so the ReStart broadcast below is
            // still sent.
            DestroyObject(this.gameObject);
            DriveMonsterEventData data = new DriveMonsterEventData();
            data.action = ActionType.ReStart;
            DriveMonsterEventManager.NewEvent(data);
        }

        public void Return()
        {
            audioSource.PlayOneShot(clickSound);
            audioSource.clip = menuMusic;
            audioSource.Play();
            DestroyObject(this.gameObject);

            KinectManager.Stop();
        }

        private void OnDestroy()
        {
            // Also covers the Fail and Win paths; removing a handler that is no longer subscribed
            // leaves a C# delegate unchanged.
            DriveMonsterEventManager.driveEvent -= ArrivedEvent;
            KinectManager.NewGestureEvent -= ArrivedGesture;
        }
    }
}
