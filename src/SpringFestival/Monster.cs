using UnityEngine;

namespace SpringFestival
{
    /// <summary>
    /// The third wrong choice lets the monster take the baby and walk off with it; the game is lost
    /// 3 seconds later. Until then, the end of the firecrackers, always the last item, wins the game.
    /// </summary>
    public class Monster : MonoBehaviour
    {
        public float speed = 100;
        private int errorCount;
        private bool walking;

        void Awake()
        {
            DriveMonsterEventManager.driveEvent += ArrivedEvent;
        }

        private void ArrivedEvent(DriveMonsterEventData data)
        {
            if (data.action == ActionType.EndSelect && !data.correct)
            {
                errorCount++;
                if (errorCount == 3)
                {
                    walking = true;
                    Send(ActionType.TakeBaby);
                    Invoke("SendFail", 3);
                }
            }
            else if (data.action == ActionType.EndBianpao && !walking)
            {
                Send(ActionType.Win);
            }
        }

        void Update()
        {
            if (walking)
            {
                // Walks right; the baby follows 60 units behind.
                transform.position = new Vector3(transform.position.x + speed * Time.deltaTime, transform.position.y, transform.position.z);
            }
        }

        private void SendFail()
        {
            Send(ActionType.Fail);
        }

        private void Send(ActionType action)
        {
            DriveMonsterEventData data = new DriveMonsterEventData();
            data.action = action;
            data.sender = gameObject.name;
            DriveMonsterEventManager.NewEvent(data);
        }

        private void OnDestroy()
        {
            DriveMonsterEventManager.driveEvent -= ArrivedEvent;
        }
    }
}
