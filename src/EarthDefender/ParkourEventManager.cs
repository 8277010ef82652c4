/*
 * Static broadcast channel for the runner game. SendNewEvent invokes every subscribed handler, or
 * nothing when none is subscribed. Because the channel is static, subscribers must unsubscribe
 * when destroyed.
 */
using UnityEngine;

namespace EarthDefender
{
    public class ParkourEventManager : MonoBehaviour
    {
        public delegate void ParkourEventDelegate(ParkourEventData data);
        public static ParkourEventDelegate parkourEvent;

        public static void SendNewEvent(ParkourEventData data)
        {
            if (parkourEvent != null)
            {
                parkourEvent.Invoke(data);
            }
        }
    }
    public class ParkourEventData
    {
        public ActionType action { get; set; }
        public string sender { get; set; }
    }

}
