/*
 * Handles a click on one ship window. A closed window opens through the "doit" trigger. Then, if a
 * character is in the ship, the same click marks it closed again, calls CanStart and plays
 * "close".
 */
using UnityEngine;

namespace FenveFen
{
    public class ShipGlass : MonoBehaviour
    {

        public int windowNumber;
        public Animator animator;

        void OnMouseUp()
        {
            if (LuntikShip.Instance.isWindowClose(windowNumber))
            {
                animator.SetTrigger("doit");
                LuntikShip.Instance.mlWindowsShip[windowNumber].isClose = false;
            }
            if (LuntikShip.Instance.isCharInShip(windowNumber))
            {
                LuntikShip.Instance.mlWindowsShip[windowNumber].isClose = true;
                LuntikShip.Instance.CanStart();
                animator.SetTrigger("close");
            }
        }

    }
}
