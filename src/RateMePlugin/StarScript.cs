/*
 * On each mouse press, raises OnStarClicked with this star's positive flag and its world x.
 */
using System;
using UnityEngine;

namespace RateMePlugin
{
    public class StarScript : MonoBehaviour
    {
        public bool positive;
        public static event Action<bool, float> OnStarClicked;

        void OnMouseDown()
        {
            if (OnStarClicked != null) OnStarClicked(positive, transform.position.x);
        }
    }
}
