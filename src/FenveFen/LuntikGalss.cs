/*
 * A click marks the main character as ready on the ship, triggers this object's "doit" animation
 * and asks the ship to try launching.
 */
using UnityEngine;

namespace FenveFen
{
    public class LuntikGalss : MonoBehaviour
    {
        private void OnMouseUp()
        {
            Doit();

        }

        public void Doit()
        {
            SceneController.Instance.PlayTakeSubject();
            LuntikShip.Instance.luntikready = true;
            GetComponent<Animator>().SetTrigger("doit");
            LuntikShip.Instance.CanStart();
        }

    }
}
