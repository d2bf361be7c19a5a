/*
 * A click sends "reaction2" to the target's method and then deactivates this object.
 */
using UnityEngine;

public class Listik : MonoBehaviour
{
    public OutputObject target;
    private void OnMouseUp()
    {

        target.targetMessage.SendMessage(target.metodName, "reaction2");
        gameObject.SetActive(false);
       
    }


}
