/*
 * A target in the Fight phase. On start it picks Animator Status 0 or 1 and plays its appear
 * sound. Any trigger contact sets Status 2, with a sound, 1.2 seconds later. Die hides it and
 * reports the hit to Fight.
 */
using UnityEngine;

namespace Toothbrush
{
    public class Yachong : MonoBehaviour
    {
        public Fight fight;
        private AudioSource source;
        public AudioClip[] clip;

        void Awake()
        {
            source = Camera.main.GetComponent<AudioSource>();
        }

        void Start()
        {
            System.Random r = new System.Random();
            // The upper bound is exclusive, so the index is 0 or 1.
            int index = r.Next(0, 2);
            gameObject.GetComponent<Animator>().SetInteger("Status", index);
            source.PlayOneShot(clip[0]);
        }

        void OnTriggerEnter2D(Collider2D collider)
        {
            Invoke("gotodie", 1.2f);
        }

        void gotodie()
        {
            source.PlayOneShot(clip[1]);
            gameObject.GetComponent<Animator>().SetInteger("Status", 2);
        }

        public void Die()
        {
            gameObject.SetActive(false);
            // The object's name must be an integer, since it is parsed and passed as the index.
            fight.HitYachong(int.Parse(gameObject.name));
        }
    }
}
