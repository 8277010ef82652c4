/*
 * Drives the hint image for one flower, identified by the parent object's name. A NeedHelp event
 * shows the image and sets the Animator's "Prop" integer from the event's prop; for "杀虫剂" it also
 * activates the chongZiAnimator object. GoodJob hides the image, and EndOperateAnimation with
 * "杀虫剂" sets that animator's "Die" flag.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace FlowerBlossom
{
    public class OperateTips : MonoBehaviour
    {

        public Animator chongZiAnimator;

        private Animator animator;
        private Image image;

        private string flowerName;
        private Dictionary<string, int> PropToInt;

        private void Awake()
        {
            animator = GetComponent<Animator>();
            image = GetComponent<Image>();
            flowerName = transform.parent.name;

            PropToInt = new Dictionary<string, int>();
            PropToInt.Add("种子", 1);
            PropToInt.Add("水壶", 2);
            PropToInt.Add("肥料", 3);
            PropToInt.Add("杀虫剂", 4);
            PlantFlowerEventManager.newEvent += ArrivedEvent;
        }


        private void ArrivedEvent(PlantFlowerEventData data)
        {
            if (data.action == ActionType.NeedHelp && data.flower == flowerName)
            {
                image.enabled = true;
                // An unknown prop hides the image again. Dictionary.ContainsKey throws on a null
                // key, so NeedHelp events must carry a prop.
                if (PropToInt.ContainsKey(data.prop))
                {
                    animator.SetInteger("Prop", PropToInt[data.prop]);
                    if (data.prop == "杀虫剂")
                    {
                        chongZiAnimator.gameObject.SetActive(true);
                    }
                }
                else
                {
                    image.enabled = false;
                }
            }
            else if (data.action == ActionType.GoodJob && data.flower == flowerName)
            {
                image.enabled = false;
            }
            else if (data.action == ActionType.EndOperateAnimation && data.flower == flowerName && data.prop == "杀虫剂")
            {
                // Only the pesticide operation ends the chongZi animation; other props'
                // EndOperateAnimation events are ignored here.
                chongZiAnimator.SetBool("Die", true);
            }

        }

        private void OnDestroy()
        {
            PlantFlowerEventManager.newEvent -= ArrivedEvent;
        }

    }
}
