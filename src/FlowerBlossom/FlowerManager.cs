/*
 * Routes events to one flower. A UseProp event plays the operate animation only while the focus
 * marker is shown. An EndOperateAnimation event naming this object passes the prop to
 * Flower.UseProp.
 */
using System.Timers;
using UnityEngine;

namespace FlowerBlossom
{
    public class FlowerManager: MonoBehaviour
    {
        public GameObject onFocus;
        public OperateAnimation operateAnimation;
        public Flower flower;
        private string flowerName;
        void Awake()
        {
            PlantFlowerEventManager.newEvent += ArrivedEvent;
            this.flowerName = gameObject.name;
        }
        void Start()
        {

        }
        void ArrivedEvent(PlantFlowerEventData data)
        {
            // The UseProp check looks at focus, not at the flower name, so the prop applies to
            // whichever flower is focused.
            if (data.action == ActionType.UseProp && this.onFocus.activeSelf)
            {
                this.operateAnimation.ShowAnimation(data.prop);
            }
            else if (data.action == ActionType.EndOperateAnimation && data.flower == this.flowerName)
            {
                this.flower.UseProp(data.prop);
            }
        }

        void OnTriggerEnter2D(Collider2D collider)
        {
            // Any collider except the one named Mouse shows or hides the focus marker.
            if (collider.name != "Mouse")
            {
                onFocus.SetActive(true);
            }
        }

        void OnTriggerExit2D(Collider2D collider)
        {
            if (collider.name != "Mouse")
            {
                onFocus.SetActive(false);
            }
        }

        void OnDestroy()
        {
            PlantFlowerEventManager.newEvent -= ArrivedEvent;
        }

    }
}
