/*
 * Lets a prop be dragged with the mouse and snapped back home. Awake records the starting local
 * position. Releasing the button broadcasts UseProp with the object's name and returns the prop
 * there, and any UseProp event from any sender returns every Prop home.
 */
using UnityEngine;
using System.Collections;

namespace FlowerBlossom
{
    public class Prop : MonoBehaviour
    {
        Vector3 originPos;
        bool bSelect;

        private void Awake()
        {
            PlantFlowerEventManager.newEvent += ArrivedEvent;
            originPos = transform.localPosition;
        }

        void ArrivedEvent(PlantFlowerEventData data)
        {
            if (data.action == ActionType.UseProp)
            {
                transform.localPosition = originPos;
            }
        }

        /// <summary>
        /// Unity runs OnMouseDown as a coroutine when it returns IEnumerator, so this loop follows
        /// the cursor each physics step while the left button stays down.
        /// </summary>
        IEnumerator OnMouseDown()
        {
            Vector3 ScreenSpace = Camera.main.WorldToScreenPoint(transform.position);

            // offset keeps the grab point under the cursor instead of snapping the centre to it.
            // The object's screen depth is reused so the cursor maps onto the prop's plane.
            Vector3 offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z));
            while (Input.GetMouseButton(0))
            {
                Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z);

                Vector3 CurPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;
                // z is kept so the prop stays at its original depth while dragged.
                transform.position = new Vector3(CurPosition.x, CurPosition.y, transform.position.z);
                yield return new WaitForFixedUpdate();
            }
            PlantFlowerEventData data = new PlantFlowerEventData();
            data.action = ActionType.UseProp;
            data.prop = gameObject.name;
            // This broadcast also reaches ArrivedEvent on every Prop, this one included, which
            // sends each of them home.
            PlantFlowerEventManager.SendNewEvent(data);
            transform.localPosition = originPos;
        }

        private void OnDestroy()
        {
            PlantFlowerEventManager.newEvent -= ArrivedEvent;
        }
    }
}
