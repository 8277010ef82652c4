/*
 * The main menu: Select receives a button code, plays the click clip, and then either shows or
 * hides the teams panel, quits, or loads one of the lesson scenes by name. The scene names are
 * passed as strings to Application.LoadLevelAsync, so they must match the built scenes exactly.
 */
using UnityEngine;

namespace MainMenu
{
    public class Menu : MonoBehaviour
    {
        public GameObject returnButton;
        public GameObject teams;
        /// <summary>
        /// Assigned in the Inspector, unlike the lesson menus, which take the main camera's source.
        /// </summary>
        public AudioSource source;
        public AudioClip[] clip;

        private void Start()
        {
            Tools.AdaptResolution();
        }

        public void Select(int index)
        {
            source.PlayOneShot(clip[0]);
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
                // Codes 11 to 19 map in order to the nine lesson scenes; any other code only plays
                // the click.
                case 11:
                    Application.LoadLevelAsync("1 阿拉伯数字（接水果）");
                    break;
                case 12:
                    Application.LoadLevelAsync("2 刷牙");
                    break;
                case 13:
                    Application.LoadLevelAsync("3 身边的数字");
                    break;
                case 14:
                    Application.LoadLevelAsync("4 夜街中的车辆");
                    break;
                case 15:
                    Application.LoadLevelAsync("5 象形字（打地鼠）");
                    break;
                case 16:
                    Application.LoadLevelAsync("6 身边的动物");
                    break;
                case 17:
                    Application.LoadLevelAsync("7 我是地球小卫士");
                    break;
                case 18:
                    Application.LoadLevelAsync("8 花儿朵朵开");
                    break;
                case 19:
                    Application.LoadLevelAsync("9 过年");
                    break;
            }
        }
    }
}
