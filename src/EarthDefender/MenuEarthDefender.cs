/*
 * Menu for the Earth Defender game, with the same layout as the animal menu. Awake takes the main
 * camera's AudioSource, and Start adapts the resolution and plays clip[1] as menu music. Select,
 * wired to buttons, plays clip[0] as a click and then acts on its code.
 */
using System.Timers;
using UnityEngine;
using UnityEngine.UI;
using Windows.Kinect;

namespace EarthDefender
{
    public class MenuEarthDefender : MonoBehaviour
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
            this.audioSource = Camera.main.GetComponent<AudioSource>();
        }

        void Start()
        {
            Tools.AdaptResolution();
            this.audioSource.clip = this.clip[1];
            this.audioSource.Play();
        }

        public void Select(int index)
        {
            this.audioSource.PlayOneShot(clip[0]);
            // 1 and 2 show and hide the teams panel, 3 quits, and 10 plays this game's intro
            // movie. 11 and 14 show and hide the game menu, 15 and 16 do the same for the helper,
            // and 12 puts a new game under this menu. Other codes only click.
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
                    movieManager.Play("7_EarthDefender.mp4");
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
    }

}
