/*
 * Runs one planting session. It plays backMusic on the camera's AudioSource and counts Finish
 * events from the flower channel. On the third Finish it schedules ShowWin eight seconds later,
 * which stops Kinect and adds winScene. Return destroys the session and switches back to
 * menuMusic.
 */
using UnityEngine;

namespace FlowerBlossom
{
    public class PlantFlower : MonoBehaviour
    {
        public GameObject winScene;
        public AudioClip menuMusic;
        public AudioClip backMusic;
        

        private AudioSource audioSource;

        private int finishCount = 0;

        private void Awake()
        {
            audioSource = Camera.main.GetComponent<AudioSource>();
            PlantFlowerEventManager.newEvent += ArrivedEvent;
        }
        private void Start()
        {
            audioSource.clip = backMusic;
            audioSource.Play();
        }

        private void ArrivedEvent(PlantFlowerEventData data)
        {
            if (data.action == ActionType.Finish)
            {
                finishCount++;

                // Because of ==, only the third Finish schedules the win; a fourth or later does
                // nothing.
                if (finishCount == 3)
                {
                    // Invoke looks the method up by name, so ShowWin must keep this exact name.
                    Invoke("ShowWin", 8);
                }
            }
        }

        private void ShowWin()
        {
            KinectManager.Stop();
            Tools.AddChild(this.gameObject, winScene);
        }

        public void Return()
        {
            // Unity defers destruction to the end of the frame, so the music change below still
            // runs, and OnDestroy then stops Kinect.
            DestroyObject(gameObject);
            audioSource.clip = menuMusic;
            audioSource.Play();
        }

        private void OnDestroy()
        {
            PlantFlowerEventManager.newEvent -= ArrivedEvent;
            KinectManager.Stop();
        }
    }
}
