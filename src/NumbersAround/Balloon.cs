/*
 * A drifting balloon that carries an item and bursts when a bullet hits it. Awake picks a random
 * sprite and takes the explosion's tint from the sprite's name. Update pushes the balloon left and
 * toward y = 0 with a random wobble that is renewed each second. On a bullet hit the pushing
 * stops, its parts are hidden or disabled, the explosion shows and the item falls under gravity.
 */
using UnityEngine;

namespace NumbersAround
{
    public class Balloon : MonoBehaviour
    {
        #region Pubvar
        public Sprite[] balloonSprites;
        public GameObject item;
        public GameObject explosion;
        public SpriteRenderer explosionDi;
        public AudioClip explosionSound;
        #endregion

        #region Private var

        private AudioSource audioSource;
        private float flotage;
        private Rigidbody2D rigibody;
        private bool bHit;
        private Sprite balloonSprite;
        #endregion

        void Awake()
        {
            audioSource = Camera.main.GetComponent<AudioSource>();
            balloonSprite = balloonSprites[UnityEngine.Random.Range(0, balloonSprites.Length)];
            GetComponent<SpriteRenderer>().sprite = balloonSprite;
            rigibody = GetComponent<Rigidbody2D>();
            // Sprite names must be three comma-separated 0–255 numbers; for example "255,128,0"
            // gives a colour of (1, 0.502, 0). A name without three numeric parts makes Awake
            // throw.
            string[] balloonColor = balloonSprite.name.Split(',');
            float[] balloonC = new float[3];
            balloonC[0] = float.Parse(balloonColor[0]) / 255;
            balloonC[1] = float.Parse(balloonColor[1]) / 255;
            balloonC[2] = float.Parse(balloonColor[2]) / 255;
            explosionDi.color = new Color(balloonC[0], balloonC[1], balloonC[2]);
        }

        void Start()
        {
            ChangeForce();
        }

        void ChangeForce()
        {
            flotage = UnityEngine.Random.Range(-1f, 1f);
            // Reschedules itself, so the wobble is redrawn every second.
            Invoke("ChangeForce", 1);
        }

        void Update()
        {
            if (!bHit)
            {
                // The vertical force acts like a spring toward local y 0. At y = 2 it is -10 plus
                // the wobble in [-1, 1]; at y = -2 it is +10 plus the wobble.
                rigibody.AddForce(new Vector2(-0.7f, -transform.localPosition.y * 5 + flotage));
            }
        }

        void OnCollisionEnter2D(Collision2D coll)
        {
            if (coll.gameObject.name.Contains("Bullet"))
            {
                bHit = true;
                audioSource.PlayOneShot(explosionSound);
                GetComponent<DistanceJoint2D>().enabled = false;
                GetComponent<SpriteRenderer>().enabled = false;
                GetComponent<Rigidbody2D>().Sleep();
                GetComponent<EdgeCollider2D>().enabled = false;
                explosion.SetActive(true);
                // Gravity scale 1 lets the carried item fall once the balloon has burst.
                item.GetComponent<Rigidbody2D>().gravityScale = 1;
            }
        }
    }
}
