/*
 * Runs the fruit-catching game: each round shows and speaks the target digit, drops the fruits for
 * that round's three choices, and judges the fruit the player's character touches. The correct
 * flag is passed to GetCatch as isNext, so a correct catch moves to the next digit while a wrong
 * one, or three misses, brings back the same digit with new distractors. When CatchConfig runs
 * out, a win object is added two seconds later. Sound goes through the main camera's AudioSource,
 * as looping background music plus one-shot cues.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ArabicNumbers
{
    public class CatchFruit : MonoBehaviour
    {
        public Text correctNum;
		/// <summary>
		/// Indexed by digit, so it needs one Fruit for each digit 0–9.
		/// </summary>
		public Fruit[] fruits;
		public CatchKing king;
        public GameObject[] judge;
        public GameObject win;
		private AudioSource source;
		/// <summary>
		/// Also indexed by digit, from 0 to 9.
		/// </summary>
		public AudioClip[] numClip;
		public AudioClip[] backClip;

        private CatchConfig config;
        private OneCatch one;
        /// <summary>
        /// Result of the last judged catch; StartCatch passes it to GetCatch and then clears it.
        /// </summary>
        private bool correct;

		private bool isActive;
		private int missCount;

		void Awake () 
		{
			source = Camera.main.GetComponent<AudioSource>();	
		}

		// Use this for initialization
        void Start()
        {
			source.clip = backClip[0];
			source.Play ();
            config = new CatchConfig();
            StartCatch();
        }

        private void StartCatch()
        {
            one = config.GetCatch(correct);
            if(one == null)
            {
                Invoke("ShowWin", 2);
                return;
            }
            correct = false;

			isActive = true;
			missCount = 0;

			correctNum.text = one.CorrectNumber.ToString();
			source.PlayOneShot (numClip [one.CorrectNumber],10f);
            float deltaX = -640;
            // Spreads the choices over a 1280-wide span centred on 0. With three choices the step
            // is 1280/4 = 320, giving x = -320, 0 and 320.
            float deltaW = 1280 / (one.RandomNumber.Count + 1);
            foreach (int n in one.RandomNumber)
            {
                float secs = 3;
                deltaX += deltaW;
				fruits[n].StartDown(deltaX,secs);
            }
        }

		public void OnCatch(int num)
		{
			if (!isActive)
				return;
			if (one.CorrectNumber == num) 
			{
				correct = true;
				judge [0].SetActive(true);
				source.PlayOneShot (backClip [1],10f);
			}
			else 
			{
				correct = false;
				judge [1].SetActive(true);
				source.PlayOneShot (backClip [2],10f);
			}
			king.ShowJudge(correct);
			Invoke("HideJudge",2);
				
			// Hides the round's fruits before StartCatch reuses them. StartCatch then calls
			// GetCatch with the flag set above.
			foreach (int n in one.RandomNumber)
			{
				fruits[n].EndDown();
			}
			StartCatch ();
		}

        void HideJudge()
        {
		    judge [0].SetActive(false);
		    judge [1].SetActive(false);
        }

		public void Miss()
		{
			
			// missCount is reset in every StartCatch, so only three misses within one round
			// restart it.
			missCount++;
			if (missCount == 3) {
				StartCatch ();
			}
		}

		public void Return()
		{
            source.PlayOneShot(backClip[3]);
            source.clip = backClip[4];
            source.Play();
            // Destroying the object runs OnDestroy, which stops KinectManager.
            DestroyObject(gameObject);
		}

        void ShowWin()
        {
			KinectManager.Stop ();
            Tools.AddChild(gameObject, win);
        }

		void OnDestroy()
		{
			KinectManager.Stop ();
		}
    }
}
