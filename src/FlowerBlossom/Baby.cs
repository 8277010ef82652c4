/*
 * Show activates this object and sets its animator speed and the baby's x scale to -speed. With
 * speed fixed at -1, both become 1.
 */
using System.Timers;
using UnityEngine;

namespace FlowerBlossom
{
    public class Baby : MonoBehaviour
    {
        public GameObject baby;
        private int speed = -1;
        private Animator animator;
        void Awake()
        {
            this.animator = GetComponent<Animator>();
        }

        void Start()
        {
        }

        void Show()
        {
            gameObject.SetActive(true);
            this.animator.speed = -this.speed;
            this.baby.transform.localScale =new Vector3(-this.speed,1,1);
        }

        void Update()
        {
        }
    }
}
