/*
 * At Start, hides this sprite and disables the parent's collider when the key under name equals
 * 42.
 */
using UnityEngine;

public class HouseLight : MonoBehaviour {
    public string name;
    void Start() {
        if(StartMenu.f_GetKey(name) == 42) {
            GetComponent<SpriteRenderer>().enabled = false;
            this.transform.parent.GetComponent<BoxCollider>().enabled = false;
        }

    }
}
