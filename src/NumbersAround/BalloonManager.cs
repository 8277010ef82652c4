/*
 * Spawns a balloon at the prefab's own position and then re-invokes itself after a random 2–3
 * seconds, so spawning keeps repeating.
 */
using UnityEngine;

namespace NumbersAround
{
    public class BalloonManager : MonoBehaviour
    {
        public GameObject prefab_balloon;

        // Use this for initialization
        void Start()
        {
            CreateBalloon();
        }

        void CreateBalloon()
        {
            GameObject balloon = Tools.AddChild(this.gameObject, prefab_balloon);
            balloon.transform.position = prefab_balloon.transform.position;
            Invoke("CreateBalloon", UnityEngine.Random.Range(2f, 3f));
        }
    }
}
