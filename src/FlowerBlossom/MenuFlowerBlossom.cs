/*
 * Runs the flower-blossom menu. Start plays the second entry of clip as background music on the
 * main camera's AudioSource. Every UI choice comes through Select as an integer code: it first
 * plays the first clip as a click, then toggles a panel, quits, plays a movie or spawns the game.
 * Awake must fetch the AudioSource before Start and Select use it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FlowerBlossom
{
    public class MenuFlowerBlossom : MonoBehaviour
    {
        public GameObject returnButton;

        public MovieManager movieManager;
        public GameObject teams;
        public GameObject gameMenu;
        public GameObject game;
        public GameObject helper;

        //本地音频
        private AudioSource audioSource;
        public AudioClip[] clip;

        private void Awake()
        {
            // The main camera must exist and carry an AudioSource, because Start and Select use
            // this reference without checking it.
            audioSource = Camera.main.GetComponent<AudioSource>();
        }

        void Start()
        {
            Tools.AdaptResolution();
            // clip needs at least two entries: index 1 is the background track here, and index 0
            // is the click sound played in Select.
            audioSource.clip = clip[1];
            audioSource.Play();
        }

        /// <summary>
        /// The codes come in open/close pairs: 1/2 show and hide teams, 11/14 do the same for
        /// gameMenu, and 15/16 for helper. Code 12 hands game to Tools.AddChild with this object
        /// and hides the menu. Any other code, such as 13, only plays the click.
        /// </summary>
        public void Select(int index)
        {
            audioSource.PlayOneShot(clip[0]);
            switch (index)
            {
                //介绍
                case 1:
                    {
                        teams.SetActive(true);
                    }
                    break;
                case 2:
                    {
                        teams.SetActive(false);
                    }
                    break;
                case 3:
                    {
                        Application.Quit();
                    }
                    break;
                case 10:
                    {
                        movieManager.Play("8_FlowerBlossom.mp4");
                    }
                    break;
                case 11:
                    {
                        gameMenu.SetActive(true);
                    }
                    break;
                case 12:
                    {
                        Tools.AddChild(this.gameObject, game);
                        gameMenu.SetActive(false);
                    }
                    break;
                case 14:
                    {
                        gameMenu.SetActive(false);
                    }
                    break;
                case 15:
                    {
                        helper.SetActive(true);
                    }
                    break;
                case 16:
                    {
                        helper.SetActive(false);
                    }
                    break;
                default:
                    break;
            }
        }
	
    }
}
