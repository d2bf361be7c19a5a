/*
 * Plays the LightOff animation on every release, without any conditions.
 */
using UnityEngine;

public class LampCaterpillar : MonoBehaviour
{
    private void OnMouseUp()
    {
        GetComponent<Animator>().SetTrigger("LightOff");
    }
}
