/*
 * Grows one flower through the prop sequence in PlantFlowerConfig.FlowerGrowStep. It asks for the
 * first prop in Start. UseProp advances a step only when the right prop arrives while a request is
 * open, switching visuals at steps 1, 2 and 5 and broadcasting Finish when the sequence ends.
 * After each UseProp a new request is scheduled 5 to 14 seconds later, so hints keep reappearing
 * until the flower is done.
 */
using System;
using System.Linq;
using System.Timers;
using UnityEngine;

namespace FlowerBlossom
{
    //花的成长
    public class Flower: MonoBehaviour
    {
        public Animator zhongZi, huaLei, chengHua;
        public GameObject huaLeiShader, chengHuaShader;
        public GameObject stars;
        public AudioClip huaLeiSound;
        public AudioClip chengHuaSound;
        private AudioSource audioSource;
        private string flowerName;
        private int step;
        private bool needhelp = true;//该阶段需要提示 用于控制提示时间间隔 使提示能间歇性出现
        void Awake()
        {
            this.audioSource = Camera.main.GetComponent<AudioSource>();
            // Events carry the parent's name, and FlowerManager forwards props only when it
            // matches that manager's own object name.
            this.flowerName = transform.parent.name;
        }
        void Start()
        {
            PlantFlowerEventData data = new PlantFlowerEventData()
            {
                action = ActionType.NeedHelp,
                flower = this.flowerName,
                prop = PlantFlowerConfig.FlowerGrowStep[step]
            };
            PlantFlowerEventManager.SendNewEvent(data);
        }
        /// <summary>
        /// 给花朵添加属性 使其向下一个成长阶段发展
        /// </summary>
        /// <param name="propName"></param>
        public void UseProp(string propName)
        {
            if (step < PlantFlowerConfig.FlowerGrowStep.Count)
            {
                // needhelp blocks a second correct prop before the next reminder, so repeating the
                // prop cannot skip a step.
                if (propName == PlantFlowerConfig.FlowerGrowStep[step] && this.needhelp)
                {
                    this.step++;
                    this.needhelp = false;
                    PlantFlowerEventData data1 = new PlantFlowerEventData()
                    {
                        action = ActionType.GoodJob,
                        flower = this.flowerName
                    };
                    PlantFlowerEventManager.SendNewEvent(data1);
                    // step is the count of props used: 1 shows the seed, 2 swaps it for the bud,
                    // and 5 swaps the bud for the bloom. Other counts change no visuals.
                    switch (step)
                    {
                        case 1:
                            this.zhongZi.gameObject.SetActive(true);
                            break;
                        case 2:
                            this.zhongZi.SetBool("Show", false);
                            this.huaLei.gameObject.SetActive(true);
                            this.huaLeiShader.SetActive(true);
                            this.audioSource.PlayOneShot(huaLeiSound);
                            break;
                        case 5:
                            this.huaLei.SetBool("Show", false);
                            this.chengHua.gameObject.SetActive(true);
                            this.huaLeiShader.SetActive(false);
                            this.chengHuaShader.SetActive(true);
                            this.stars.SetActive(true);
                            this.audioSource.PlayOneShot(chengHuaSound);
                            break;
                    }
                    if (step == PlantFlowerConfig.FlowerGrowStep.Count)
                    {
                        PlantFlowerEventData data2 = new PlantFlowerEventData()
                        {
                            action = ActionType.Finish
                        };
                        PlantFlowerEventManager.SendNewEvent(data2);
                    }
                }
                // Scheduled even for a wrong prop, so every call adds another reminder. The int
                // range gives 5 to 14 seconds.
                Invoke("SendNeed", UnityEngine.Random.Range(5, 15));
            }
        }
        private void SendNeed()
        {
            // Reopens the request and repeats the hint for the current step; after the last step
            // nothing is sent.
            if (step < PlantFlowerConfig.FlowerGrowStep.Count)
            {
                this.needhelp = true;
                PlantFlowerEventData data = new PlantFlowerEventData
                {
                    action = ActionType.NeedHelp,
                    flower = this.flowerName,
                    prop = PlantFlowerConfig.FlowerGrowStep[this.step]
                };
                PlantFlowerEventManager.SendNewEvent(data);
            }

        }

    }
}
