/*
 * Broadcasts each FeedAnimalEventData passed to SendNewEvent to every handler added to the static
 * feedEvent; while no handler is added, the event is simply dropped.
 */
using UnityEngine;

namespace AnimalAround
{
    public class FeedAnimalEventManager : MonoBehaviour
    {
        public delegate void FeedAnimalEventDelegate(FeedAnimalEventData data);
        public static FeedAnimalEventDelegate feedEvent;

        public static void SendNewEvent(FeedAnimalEventData data)
        {
            if (feedEvent != null)
            {
                feedEvent(data);
            }
        }
    }

    public class FeedAnimalEventData
    {
        public ActionType action { get; set; }
        public string sender { get; set; }
    }
}
