/*
 * Shows the Bianpao effect when a correct "鞭炮" choice is broadcast, by setting the Animator's
 * "Show" flag and playing bianpaoSound. EndAnimator broadcasts EndBianpao with this object's name.
 */
using UnityEngine;
namespace SpringFestival
{
    public class Bianpao : MonoBehaviour
    {

        private AudioSource audioSource;
        public AudioClip bianpaoSound;
        private Animator anim;
        void Awake()
        {
            audioSource = Camera.main.GetComponent<AudioSource>();
            anim = gameObject.GetComponent<Animator>();
            DriveMonsterEventManager.driveEvent += ArrivedEvent;
        }

        private void ArrivedEvent(DriveMonsterEventData data)
        {
            // Only correct and item are checked, not action, so any event carrying these values
            // triggers the effect.
            if (data.correct && data.item == "鞭炮")
            {
                anim.SetBool("Show", true);
                audioSource.PlayOneShot(bianpaoSound);
            }
        }

        private void EndAnimator()
        {
            DriveMonsterEventData data = new DriveMonsterEventData();
            data.action = ActionType.EndBianpao;
            data.sender = gameObject.name;
            DriveMonsterEventManager.NewEvent(data);
        }

        private void OnDestroy()
        {
            DriveMonsterEventManager.driveEvent -= ArrivedEvent;
        }
    }
}
