using System;
using UnityEngine;

/// <summary>
/// Tells OnKeyPressed of each key that goes down.
/// </summary>
public class KeyListener : MonoBehaviour
{
    public static event Action<KeyCode> OnKeyPressed;

    void Update()
    {
        foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
        {
            if (Input.GetKeyDown(key) && OnKeyPressed != null)
            {
                OnKeyPressed(key);
            }
        }
    }
}
