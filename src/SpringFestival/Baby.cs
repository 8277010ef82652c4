/*
 * Animates the baby in response to the drive-monster event channel. A correct EndSelect sets
 * Status 1 with the first clip, and a wrong one sets Status 2 with the second. TakeBaby tilts and
 * lifts the baby, and Update then keeps it trailing monsterPosition. PlayNormal resets Status to 0
 * and broadcasts EndBaby, which DriveMonster uses to start the next round.
 */
using UnityEngine;

namespace SpringFestival
{
    public class Baby : MonoBehaviour
    {
        public GameObject monsterPosition;
        public AudioClip[] clips;

        private Animator animator;

        private AudioSource audioSource;
        private bool isTooken;

        private void Awake()
        {
            animator = gameObject.GetComponent<Animator>();
            audioSource = Camera.main.GetComponent<AudioSource>();
            DriveMonsterEventManager.driveEvent += ArrivedEvent;
        }

        private void ArrivedEvent(DriveMonsterEventData data)
        {
            if (data.action == ActionType.EndSelect && data.correct)
            {
                animator.SetInteger("Status", 1);
                audioSource.PlayOneShot(clips[0]);
            }
            else if (data.action == ActionType.EndSelect && !data.correct)
            {
                animator.SetInteger("Status", 2);
                // The second argument scales the wrong-choice sound's volume by 3.
                audioSource.PlayOneShot(clips[1],3);
            }
            else if (data.action == ActionType.TakeBaby)
            {
                // The rotation and lift apply once per TakeBaby event, so each repeat adds another
                // 45 degrees and 30 units.
                transform.Rotate(0, 0, 45, Space.Self);
                transform.position = new Vector3(transform.position.x, transform.position.y + 30, transform.position.z);
                animator.SetInteger("Status", 2);
                audioSource.PlayOneShot(clips[1]);
                isTooken = true;
            }
        }

        /// <summary>
        /// Broadcasting EndBaby is what makes DriveMonster present the next set of items.
        /// </summary>
        public void PlayNormal()
        {
            animator.SetInteger("Status", 0);
            DriveMonsterEventData data = new DriveMonsterEventData();
            data.action = ActionType.EndBaby;
            data.sender = gameObject.name;
            DriveMonsterEventManager.NewEvent(data);
        }

        private void OnDestroy()
        {
            DriveMonsterEventManager.driveEvent -= ArrivedEvent;
        }

        private void Update()
        {
            if(isTooken)
            {
                // Only x follows the monster, 60 units to its left; y and z stay where TakeBaby
                // left them.
                transform.position = new Vector3(monsterPosition.transform.position.x - 60, transform.position.y, transform.position.z);
            }
        }
    }
}
