/*
 * One message on the flower event channel. Senders fill only the fields they need and leave the
 * rest null or default.
 */
using UnityEngine;

namespace FlowerBlossom
{
    public class PlantFlowerEventData
    {
        public ActionType action { get; set; }
        public string prop { get; set; }
        public string flower { get; set; }
        public Vector3 position { get; set; }
        public string sender { get; set; }


        public override string ToString()
        {
            // position is not part of the string form.
            return action.ToString() + "," + flower + "," + prop + "," + sender;
        }
    }
}
