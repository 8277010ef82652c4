/*
 * Handles the number lesson's menu. Each UI button calls Select with a code that shows or hides
 * panels, plays the lesson video, quits, or adds the game as a child of this object. Start sets
 * clip[1] as the looping background on the main camera's AudioSource.
 */
using UnityEngine;

namespace ArabicNumbers
{
    public class MenuArabic : MonoBehaviour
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
		}

        void Start()
        {
            Tools.AdaptResolution();
			audioSource.clip = clip[1];
			audioSource.Play();
        }

        public void Select(int index)
        {
			audioSource.PlayOneShot(clip[0]);
            // Every code plays the click first. Codes: 1 and 2 show and hide teams, 3 quits, 10
            // plays the video, 11 opens the game menu, 12 starts the game and closes the menu, 14
            // closes the menu, 15 and 16 show and hide the helper. Any other code only clicks.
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
                    movieManager.Play("1_ArabicNumbers.mp4");
                    break;
                case 11:
                    gameMenu.SetActive(true);
                    break;
                case 12:
                    Tools.AddChild(this.gameObject , game);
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
    }
}
