/*
 * Root of the runner game. It owns the item sequence config and keeps the score that Rubbish
 * reports through Judge. On EndGame it stops Kinect and adds the win scene.
 */
using System.Timers;
using UnityEngine;
using UnityEngine.UI;
using Windows.Kinect;

namespace EarthDefender
{
    public class Parkour: MonoBehaviour
    {
        public ParkourConfig config;
        public Text scoreText;
        public GameObject winScene;
        public AudioClip menuMusic;
        public AudioClip backMusic;
        public AudioClip correctSound;
        public AudioClip errSound;
        private AudioSource audioSource;

        private int score = 0;


        void Awake()
        {
            this.audioSource = Camera.main.GetComponent<AudioSource>();
            ParkourEventManager.parkourEvent += ArrivedEvent;
            // Created in Awake so ProgressBar and Rubbish can read it in their Start methods,
            // which Unity runs after Awake for objects present at load.
            this.config = new ParkourConfig();
        }

        void Start()
        {
            this.audioSource.clip = backMusic;
            this.audioSource.Play();
        }
  
        void ArrivedEvent(ParkourEventData data)
        {
            if (data.action == ActionType.EndGame)
            {
                KinectManager.Stop();
                Tools.AddChild(this.gameObject, this.winScene);

            }
        }
        public void Judge(bool correct)
        {
            if (correct)
            {
                this.score++;
                this.scoreText.text = this.score.ToString();
                audioSource.PlayOneShot(correctSound);

            }
            else
            {
                audioSource.PlayOneShot(errSound);
            }
        }

        public void Return()
        {
            // DestroyObject defers removal to the end of the frame, so the music switch below
            // still runs.
            DestroyObject(gameObject);
            this.audioSource.clip = this.menuMusic;
            this.audioSource.Play();
        }

        void OnDestroy()
        {
            ParkourEventManager.parkourEvent -= ArrivedEvent;
        }


    }

}
