using UnityEngine;

namespace FenveFen
{
    public static class GetScreen
    {
        /// <summary>
        /// The world x of the screen's right edge.
        /// </summary>
        public static float right
        {
            get { return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x; }
        }
    }
}
