/*
 * Static broadcast for drive-monster events: NewEvent calls every subscribed handler synchronously
 * and does nothing when none are subscribed.
 */
using UnityEngine;

namespace SpringFestival
{
    public class DriveMonsterEventManager : MonoBehaviour
    {

        public delegate void DriveMonsterEventHandle(DriveMonsterEventData data);
        public static DriveMonsterEventHandle driveEvent;

        public static void NewEvent(DriveMonsterEventData data)
        {
            if (driveEvent != null)
            {
                driveEvent(data);
            }
        }
    }
}
