/*
 * One message on the drive-monster channel. The effect scripts read correct and item, while
 * DriveMonster and Baby switch on action.
 */
using UnityEngine;

namespace SpringFestival
{
    public class DriveMonsterEventData
    {
        public ActionType action { get; set; }
        public bool correct { get; set; }
        public string item { get; set; }
        public string sender { get; set; }
    }
}
