/*
 * Static broadcast channel for flower events: SendNewEvent calls every handler added to newEvent,
 * in order and synchronously, and does nothing when none are subscribed.
 */
using UnityEngine;

namespace FlowerBlossom
{
    public class PlantFlowerEventManager : MonoBehaviour
    {
        public delegate void PlantFlowerEventDelegate(PlantFlowerEventData data);
        public static PlantFlowerEventDelegate newEvent;
        public static void SendNewEvent(PlantFlowerEventData data)
        {
            if (newEvent != null)
            {
                newEvent(data);
            }
        }
    }
}
