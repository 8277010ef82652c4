/*
 * Runs the Yachong phase of the toothbrush lesson. It shows one randomly chosen target at a time
 * and counts down from nine on each hit. At zero it hands control back to Toothbrush with
 * NextStep("Yachong") and hides itself. It swaps the camera's background clip for backMusic when
 * it starts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Toothbrush
{
    public class Fight : MonoBehaviour
    {
        public Toothbrush toothbrush;
        public Text yachongNumText;
        public GameObject[] yachongs;
        public AudioClip backMusic;
        private AudioSource source;

        private int RemainYachong = 9;

        void Awake()
        {
            source = Camera.main.GetComponent<AudioSource>();
        }

        // Use this for initialization
        void Start()
        {
            source.clip = backMusic;
            source.Play();
            yachongNumText.text = RemainYachong.ToString();
            ShowYachong();
        }

        public void HitYachong(int index)
        {
            RemainYachong--;
            yachongNumText.text = RemainYachong.ToString();
            // Leaves a one-second gap before the next target appears.
            Invoke("ShowYachong", 1);
        }

        public void ShowYachong()
        {
            if (RemainYachong == 0)
            {
                toothbrush.NextStep("Yachong");
                gameObject.SetActive(false);
                return;
            }
            System.Random r = new System.Random();
            // Draws 0–9, so yachongs needs at least ten entries; the same index can come up again.
            int index = r.Next(0, 10);
            yachongs[index].SetActive(true);
        }
    }
}
