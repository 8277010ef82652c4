/*
 * Reacts to a correct "门神" choice by restarting flash1, showing the menshen object and playing
 * menshenSound. One second later it broadcasts EndMenshen with this object's name.
 */
using UnityEngine;
namespace SpringFestival
{
    public class Menshen : MonoBehaviour
    {
        public GameObject flash1, menshen;

        private AudioSource audioSource;
        public AudioClip menshenSound;

        void Awake()
        {
            DriveMonsterEventManager.driveEvent += ArrivedEvent;
            audioSource = Camera.main.GetComponent<AudioSource>();
        }

        private void ArrivedEvent(DriveMonsterEventData data)
        {
            if (data.correct && data.item == "门神")
            {
                // Switching flash1 off and then on makes its enable callbacks run again, even if
                // it was already active.
                flash1.SetActive(false);
                flash1.SetActive(true);
                menshen.SetActive(true);
                audioSource.PlayOneShot(menshenSound);
                // Invoke finds EndAnimator by name, so the method must keep this exact name.
                Invoke("EndAnimator", 1);
            }
        }

        private void EndAnimator()
        {
            DriveMonsterEventData data = new DriveMonsterEventData();
            data.action = ActionType.EndMenshen;
            data.sender = gameObject.name;
            DriveMonsterEventManager.NewEvent(data);
        }
        private void OnDestroy()
        {
            DriveMonsterEventManager.driveEvent -= ArrivedEvent;
        }
    }
}
