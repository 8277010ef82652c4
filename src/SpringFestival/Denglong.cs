/*
 * Sets its Animator's "Show" flag when a correct "鞭炮" choice is broadcast, at the same moment as
 * Bianpao; nothing here clears the flag.
 */
using UnityEngine;

namespace SpringFestival
{
    public class Denglong : MonoBehaviour
    {
        private Animator animator;
        void Awake()
        {
            animator = GetComponent<Animator>();
            DriveMonsterEventManager.driveEvent += ArrivedEvent;
        }

        private void ArrivedEvent(DriveMonsterEventData data)
        {
            if (data.correct && data.item == "鞭炮")
            {
                animator.SetBool("Show", true);
            }
        }

        private void OnDestroy()
        {
            DriveMonsterEventManager.driveEvent -= ArrivedEvent;
        }
    }
}
