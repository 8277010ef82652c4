/*
 * Moves the king marker along the progress bar one step per AppearRubbish event and fills the bar
 * to match the marker.
 */
using System.Timers;
using UnityEngine;
using UnityEngine.UI;
using Windows.Kinect;

namespace EarthDefender
{
    public class ProgressBar: MonoBehaviour
    {
        public Parkour parkour;
        public Transform king;
        public GameObject finishBar;
        private float perStepDistance = 0; //每一步距离
        private float perProgress = 0;//每一步进度
        private Vector3 kingTargetPosition;
        private int step = 0;//人物处于几步
        private float barLenght;//进度条长度
        void Awake()
        {
            ParkourEventManager.parkourEvent += ArrivedEvent;
        }
        void Start()
        {
            this.barLenght = this.finishBar.GetComponent<RectTransform>().rect.width;
            // Splits the bar width into one step per item; GetItemCount is 27.
            this.perStepDistance = this.barLenght / this.parkour.config.GetItemCount();
            this.perProgress = 1f / this.parkour.config.GetItemCount();
        }

        void ArrivedEvent(ParkourEventData data)
        {
            if (data.action == ActionType.AppearRubbish)
            {
                this.step = this.step + 1;
                // The target x counts from the bar's left end. Example: a width of 540 gives 20
                // per step, so after 3 items the target is -270 + 60 = -210.
                this.kingTargetPosition = new Vector3(-this.barLenght / 2 + this.perStepDistance * this.step, this.king.localPosition.y, this.king.localPosition.z);
            }
        }


        void Update()
        {
            //小王的坐标调整
            if (this.step != 0)
            {
                // The marker glides toward the target at 16 units per second and does nothing
                // before the first item.
                this.king.localPosition = Vector3.MoveTowards(this.king.localPosition, this.kingTargetPosition, Time.deltaTime * 16f);
                // The fill follows the marker's current x: at -210 on a 540 bar it is 60 / 540,
                // about 0.11.
                this.finishBar.GetComponent<Image>().fillAmount = (this.king.localPosition.x + this.barLenght / 2) / this.barLenght;
            }
        }


        void OnDestroy()
        {
            ParkourEventManager.parkourEvent -= ArrivedEvent;
        }

    }

}
