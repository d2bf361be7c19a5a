/*
 * A bed spot. A click only works once SceneController reports the bed ready. The spot then
 * disables its own collider, puts character index in bed, plays the bed sound and sends "goBed" to
 * the target's method.
 */
using FenveFen;
using UnityEngine;

namespace FenveFen
{
    public class PlaceSleep : MonoBehaviour
    {
        public OutputObject target;
        public int index;

        private void OnMouseUp()
        {
            if(SceneController.Instance.isBedReady())
            {
                GetComponent<BoxCollider>().enabled = false;
                SceneController.Instance.setCharInBed(index);
                SceneController.Instance.PlayGoBed();
                target.targetMessage.SendMessage(target.metodName, "goBed");
            }
        }
    }
}
