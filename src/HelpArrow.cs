/*
 * Activates its own GameObject when ShowArrow is called.
 */
using UnityEngine;

public class HelpArrow : MonoBehaviour {
    public static HelpArrow Instance;
    public Vector3 dest;
    private Vector3 startPos;

    public void ShowArrow() {
        this.gameObject.SetActive(true);
    }

}
