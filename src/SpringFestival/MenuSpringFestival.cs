/*
 * Runs this lesson's menu. Awake takes the main camera's AudioSource, and Start plays clip[1] on
 * it. Select is called with a button index: it plays clip[0] once, then shows or hides the teams,
 * game menu or helper panels, plays the video, quits, or adds a new game under this object. From
 * Awake until OnDestroy it also listens on DriveMonsterEventManager.driveEvent and adds a fresh
 * game when a ReStart event arrives.
 */
using UnityEngine;

namespace SpringFestival
{
    public class MenuSpringFestival : MonoBehaviour
    {
        public GameObject returnButton;
        public MovieManager movieManager;
        public GameObject teams;
        public GameObject gameMenu;
        public GameObject game;
        public GameObject helper;
        private AudioSource audioSource;
        public AudioClip[] clip;

        void Awake()
        {
            audioSource = Camera.main.GetComponent<AudioSource>();
            // The handler is added in Awake, so ReStart is caught even before Start runs.
            // OnDestroy removes it, because the static event would otherwise keep calling this
            // menu after it is destroyed.
            DriveMonsterEventManager.driveEvent += ArrivedEvent;
        }

        void Start()
        {
            Tools.AdaptResolution();
            audioSource.clip = clip[1];
            audioSource.Play();
        }

        private void ArrivedEvent(DriveMonsterEventData data)
        {
            // DriveMonster.ReStart destroys the failed game, so a fresh one takes its place.
            if (data.action == ActionType.ReStart)
            {
                Tools.AddChild(this.gameObject, game);
            }
        }

        public void Select(int index)
        {
            audioSource.PlayOneShot(clip[0]);
            // Indexes with no case, such as 13, still play the click but change nothing.
            switch (index)
            {
                case 1:
                    teams.SetActive(true);
                    break;
                case 2:
                    teams.SetActive(false);
                    break;
                case 3:
                    Application.Quit();
                    break;
                case 10:
                    movieManager.Play("9_SpringFestival.mp4");
                    break;
                case 11:
                    gameMenu.SetActive(true);
                    break;
                case 12:
                    Tools.AddChild(this.gameObject, game);
                    gameMenu.SetActive(false);
                    break;
                case 14:
                    gameMenu.SetActive(false);
                    break;
                case 15:
                    helper.SetActive(true);
                    break;
                case 16:
                    helper.SetActive(false);
                    break;
            }
        }

        void OnDestroy()
        {
            DriveMonsterEventManager.driveEvent -= ArrivedEvent;
        }
    }
}
