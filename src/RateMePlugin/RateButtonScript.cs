/*
 * Raises the static OnRateClicked event on each mouse press on this object.
 */
using System;
using UnityEngine;

namespace RateMePlugin
{
    public class RateButtonScript : MonoBehaviour
    {
        public static event Action OnRateClicked;

        void OnMouseDown()
        {
            if (OnRateClicked != null) OnRateClicked();
        }
    }
}
