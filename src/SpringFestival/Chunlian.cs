/*
 * Reacts to a correct "春联" choice by restarting three flash objects, showing duilian and playing
 * chunlianSound. One second later it broadcasts EndChunlian with this object's name.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SpringFestival
{
    public class Chunlian : MonoBehaviour
    {
        public GameObject flash1, flash2, flash3, duilian;

        private AudioSource audioSource;
        public AudioClip chunlianSound;

        void Awake()
        {
            DriveMonsterEventManager.driveEvent += ArrivedEvent;
            audioSource = Camera.main.GetComponent<AudioSource>();
        }

        private void ArrivedEvent(DriveMonsterEventData data)
        {
            if (data.correct && data.item == "春联")
            {
                // Switching each flash off and then on makes its enable callbacks run again, even
                // if it was already active.
                flash1.SetActive(false);
                flash1.SetActive(true);
                flash2.SetActive(false);
                flash2.SetActive(true);
                flash3.SetActive(false);
                flash3.SetActive(true);
                duilian.SetActive(true);
                audioSource.PlayOneShot(chunlianSound);
                // Invoke finds EndAnimator by name, one second from now.
                Invoke("EndAnimator", 1);
            }
        }

        private void EndAnimator()
        {
            DriveMonsterEventData data = new DriveMonsterEventData();
            data.action = ActionType.EndChunlian;
            data.sender = gameObject.name;
            DriveMonsterEventManager.NewEvent(data);
        }

        private void OnDestroy()
        {
            DriveMonsterEventManager.driveEvent -= ArrivedEvent;
        }
    }
}
