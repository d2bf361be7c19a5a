/*
 * Plays the assigned particle system when this object's collider is clicked.
 */
using UnityEngine;

public class Dust : MonoBehaviour {
    public ParticleSystem system;

    void OnMouseDown() {
        system.Play();
    }
}
