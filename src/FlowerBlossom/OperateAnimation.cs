/*
 * Plays the operation animation for one flower when the right prop is applied. NeedHelp events
 * naming the parent object advance a step index into PlantFlowerConfig.FlowerGrowStep and re-arm
 * help. ShowAnimation runs only while help is pending and the prop matches the current step; it
 * sets the Animator's "Prop" integer and plays the matching clip. EndAnimation reports
 * EndOperateAnimation with the flower and prop, then hides the object.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FlowerBlossom
{
    public class OperateAnimation : MonoBehaviour
    {
        private AudioSource audioSource;
        public AudioClip[] clips;

        private Animator animator;
        private string flowerName;

        /// <summary>
        /// Maps each prop name to the Animator's "Prop" value, 1 to 4; ShowAnimation only indexes
        /// it with names that passed the step check.
        /// </summary>
        private Dictionary<string, int> PropToInt;
        /// <summary>
        /// Starts true so the first step can be performed before any NeedHelp event arrives.
        /// </summary>
        private bool bNeedHelp = true;
        private string propName;
        private int step;

        private void Awake()
        {
            PlantFlowerEventManager.newEvent += ArrivedEvent;
            audioSource = Camera.main.GetComponent<AudioSource>();
            animator = GetComponent<Animator>();
            // The parent object's name is this flower's identity, compared with each event's
            // flower field.
            flowerName = transform.parent.name;

            PropToInt = new Dictionary<string, int>();
            PropToInt.Add("种子", 1);
            PropToInt.Add("水壶", 2);
            PropToInt.Add("肥料", 3);
            PropToInt.Add("杀虫剂", 4);
        }

        private void ArrivedEvent(PlantFlowerEventData data)
        {
            if (data.action == ActionType.NeedHelp && data.flower == flowerName)
            {
                // step starts at 0. With five grow steps, NeedHelp events move it through 1 to 4
                // and re-arm help. Later ones still increment it but leave bNeedHelp false, and
                // ShowAnimation tests bNeedHelp before indexing.
                step++;

                if (step < PlantFlowerConfig.FlowerGrowStep.Count)
                {
                    bNeedHelp = true;
                }
            }
        }

        public void ShowAnimation(string propName)
        {
            // For example, at step 1 the expected prop is "水壶": passing "肥料" does nothing, while
            // passing "水壶" starts the animation and clears bNeedHelp until the next NeedHelp for
            // this flower.
            if (bNeedHelp && PlantFlowerConfig.FlowerGrowStep[step] == propName)
            {
                gameObject.SetActive(true);
                bNeedHelp = false;
                this.propName = propName;

                animator.SetInteger("Prop", PropToInt[propName]);
                // Every clip whose name equals the prop name is played, so duplicate names would
                // all sound at once.
                foreach (AudioClip temp in clips)
                {
                    if (temp.name == propName)
                    {
                        audioSource.PlayOneShot(temp);
                    }
                }
            }
        }

        public void EndAnimation()
        {
            PlantFlowerEventData data = new PlantFlowerEventData();
            data.action = ActionType.EndOperateAnimation;
            data.flower = flowerName;
            // propName is the one stored by the last accepted ShowAnimation.
            data.prop = propName;
            PlantFlowerEventManager.SendNewEvent(data);

            gameObject.SetActive(false);
        }

        private void OnDestroy()
        {
            PlantFlowerEventManager.newEvent -= ArrivedEvent;
        }
    }
}
