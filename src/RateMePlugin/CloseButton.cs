/*
 * Raises the static OnClose event on each mouse press on this object.
 */
using System;
using UnityEngine;

namespace RateMePlugin
{
    public class CloseButton : MonoBehaviour
    {
        public static event Action OnClose;

        void OnMouseDown()
        {
            if (OnClose != null) OnClose();
        }
    }
}
