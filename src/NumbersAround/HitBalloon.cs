using UnityEngine;
using UnityEngine.UI;

namespace NumbersAround
{
    /// <summary>
    /// Root of the balloon game: asks for one item at a time, shoots a bullet from the gun toward
    /// a click or touch, and judges each item that lands on the grass.
    /// </summary>
    public class HitBalloon : MonoBehaviour
    {
        public Text itemText;
        public GameObject gun;
        public GameObject bullet;
        // 0 is the right mark, 1 the wrong one; judgeClip follows the same order.
        public GameObject[] judge;
        public AudioClip[] judgeClip;
        public GameObject win;
        private AudioSource source;

        void Awake()
        {
            source = Camera.main.GetComponent<AudioSource>();
            HitBalloonConfig.NewGame();
        }

        void Start()
        {
            itemText.text = HitBalloonConfig.GetItem(false).itemName;
        }

        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                Shoot(Input.mousePosition);
            }
            else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
            {
                Shoot(Input.GetTouch(0).position);
            }
        }

        void Shoot(Vector3 screenPosition)
        {
            Vector3 direction = Camera.main.ScreenToWorldPoint(screenPosition) - gun.transform.position;
            direction.z = 0;
            GameObject go = Tools.AddChild(gameObject, bullet);
            go.transform.position = gun.transform.position;
            go.GetComponent<Rigidbody2D>().AddForce(direction.normalized * 1000);
        }

        /// <summary>
        /// Shows the right or wrong mark where the item landed, for 2 seconds. A right answer asks
        /// the next item, and after the last one the win scene appears 2 seconds later.
        /// </summary>
        public void Judge(string itemName, Vector3 position)
        {
            OneItem one = HitBalloonConfig.GetItem(false);
            if (one == null)
            {
                return;
            }
            int index = itemName == one.itemName ? 0 : 1;
            judge[index].transform.position = position;
            judge[index].SetActive(false);
            judge[index].SetActive(true);
            source.PlayOneShot(judgeClip[index]);
            Invoke("HideJudge", 2);
            if (index == 0)
            {
                one = HitBalloonConfig.GetItem(true);
                if (one == null)
                {
                    Invoke("ShowWin", 2);
                }
                else
                {
                    itemText.text = one.itemName;
                }
            }
        }

        void HideJudge()
        {
            judge[0].SetActive(false);
            judge[1].SetActive(false);
        }

        void ShowWin()
        {
            Tools.AddChild(gameObject, win);
        }
    }
}
