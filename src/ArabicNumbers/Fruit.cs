/*
 * A falling number fruit. CatchFruit places it at height 30 in its column and activates it; after
 * the given delay it sets Animator State 1, and EndDown hides it and reports a miss if it is below
 * -940.
 */
using UnityEngine;
using System.Collections;

namespace ArabicNumbers
{
    public class Fruit : MonoBehaviour
    {
        public CatchFruit catchFruit;
        private Animator anim;

        void Awake()
        {
            anim = gameObject.GetComponent<Animator>();
        }

		public void StartDown(float X , float Seconds)
		{
			gameObject.transform.localPosition = new Vector3 (X , 30 , 0);
			gameObject.SetActive (true);
			StartCoroutine (doDown (Seconds));
		}

		IEnumerator doDown(float Seconds)
		{
			yield return new WaitForSeconds (Seconds);
			anim.SetInteger ("State", 1);
		}

        public void EndDown()
        {
            gameObject.SetActive(false);

			if (transform.localPosition.y < -940) 
			{
				catchFruit.Miss ();
			}
        }
    }
}
