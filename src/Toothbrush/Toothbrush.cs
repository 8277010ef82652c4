/*
 * Drives the tooth-brushing lesson through five steps held in step. When NextStep reports the
 * right object for the current step by name, the object is removed and the king plays that step's
 * animation. When the animation ends, EndKingAnimator shows the next object, hint and arrow and
 * advances step. Step 2 hands over to Fight, whose NextStep("Yachong") calls EndKingAnimator
 * directly, and step 5 ends with a sound and the win scene three seconds later. KinectManager is
 * stopped when the win scene shows and when this object is destroyed.
 */
using UnityEngine;

namespace Toothbrush
{
    public class Toothbrush : MonoBehaviour
    {
        public Animator kingAnim;
        public GameObject yashua;
        public GameObject yagao;
        public GameObject fight;
        public GameObject shuibei;
        public GameObject maojin;
        public GameObject[] arrows;

        public UnityEngine.UI.Text helpText;

        public Animator momoBaby;
        public GameObject winScene;
        private AudioSource source;
        public AudioClip[] clip;

        /// <summary>
        /// Runs from 1 to 5. Only EndKingAnimator increments it, and it never goes past 5.
        /// </summary>
        private int step = 1;
        void Awake()
        {

            source = Camera.main.GetComponent<AudioSource>();
            yashua.GetComponent<Animator>().SetInteger("Status", 1);
        }

        // Use this for initialization
        void Start()
        {

            source.clip = clip[2];
            source.Play();
            helpText.text = "请拿牙刷";
            arrows[0].SetActive(true);
        }

        public void EndKingAnimator()
        {

            if (step == 1)
            {
                yagao.GetComponent<Animator>().SetInteger("Status", 1);
				helpText.text = "请拿牙膏";
				arrows[1].SetActive(true);
                step++;
                momoBaby.enabled = true;
            }
            else if (step == 2)
            {
                fight.SetActive(true);
                step++;
            }
            else if (step == 3)
            {
                shuibei.GetComponent<Animator>().SetInteger("Status", 1);
				helpText.text = "请拿水杯";
				arrows[2].SetActive(true);
                step++;
            }
            else if (step == 4)
            {
                maojin.GetComponent<Animator>().SetInteger("Status", 1);
				helpText.text = "请拿毛巾";
				arrows[3].SetActive(true);
                step++;
            }
            else if (step == 5)
            {
                source.PlayOneShot(clip[3]);
                // step is left at 5 here, so the lesson stays on its last step.
                Invoke("ShowWin", 3);
            }
        }

        public void NextStep(string objectName)
        {

            // Names must match exactly, and only the object for the current step counts; anything
            // else touched is ignored. kingAnim receives the step number as Status, so step 1
            // plays the king's first animation.
            if (step == 1 && objectName == "Yashua")
            {
                DestroyObject(yashua);
                kingAnim.SetInteger("Status", step);
                helpText.text = string.Empty;
                source.PlayOneShot(clip[4]);
                arrows[0].SetActive(false);
            }
            else if (step == 2 && objectName == "Yagao")
            {
                DestroyObject(yagao);
                kingAnim.SetInteger("Status", step);
                helpText.text = string.Empty;
                source.PlayOneShot(clip[4]);
                arrows[1].SetActive(false);
            }
            else if (step == 3 && objectName == "Yachong")
            {
                // Fight replaced the camera's clip with its own music, so the lesson's clip[2] is
                // restored before moving on.
                source.clip = clip[2];
                source.Play();
                // This step has no king animation, so the next step is started directly.
                EndKingAnimator();
            }
            else if (step == 4 && objectName == "Shuibei")
            {
                DestroyObject(shuibei);
                kingAnim.SetInteger("Status", step);
                helpText.text = string.Empty;
                source.PlayOneShot(clip[4]);
                arrows[2].SetActive(false);
            }
            else if (step == 5 && objectName == "Maojin")
            {
                DestroyObject(maojin);
                kingAnim.SetInteger("Status", step);
                helpText.text = string.Empty;
                source.PlayOneShot(clip[4]);
                arrows[3].SetActive(false);
            }
        }

        void ShowWin()
        {
			KinectManager.Stop ();
            Tools.AddChild(gameObject , winScene);
        }

        void DestroySelf()
        {
            source.clip = clip[1];
            source.Play();
            source.PlayOneShot(clip[0]);
            DestroyObject(gameObject);
        }

		void OnDestroy()
		{
			KinectManager.Stop ();
		}
    }
}
