/*
 * A draggable character that the player drops into a ship window. While the character is dragged,
 * it eases toward the pointer. On release, it asks the ship for a window within 1.5 units. If that
 * window exists and is still open, the character moves there, its copy inside the window is shown,
 * the window is closed and the ship checks whether it can launch. Otherwise the character slides
 * back to where it stood at Awake.
 */
using DG.Tweening;
using FenveFen;
using UnityEngine;

namespace FenveFen
{
    public class MiniGamesChar : MonoBehaviour
    {
        public int id;
        Vector2 startPos;
        private void Awake()
        {
            startPos = transform.position;

        }

        private void OnMouseDown()
        {
            SceneController.Instance.PlayTakeSubject();
        }
        private void OnMouseDrag()
        {
            // Keeps the dragged character 2 units in front of the camera on z.
            float height = Camera.main.gameObject.transform.position.z + 2;
            // Lerping by deltaTime*5 each frame makes the character trail the pointer rather than
            // snap to it.
            this.transform.position = Vector3.Lerp(transform.position,
                new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, height), Time.deltaTime * 5);
        }

        private void OnMouseUp()
        {
            int window = LuntikShip.Instance.fPutCharInShip(this).id;
            Vector2 dest;
            
            print(LuntikShip.Instance.isWindowClose(window));
            // Rejects both "no window" (-1) and windows that already hold a character, since a
            // filled window is closed.
            if (window != -1 && !LuntikShip.Instance.isWindowClose(window))
            {
                SceneController.Instance.PlayOpenWindow();
                dest = LuntikShip.Instance.mlWindowsShip[window].window.transform.position;
                SceneController.Instance.PlayPlaceSubject();
                // The window only updates after the 0.5 s move ends, so the character visibly
                // arrives first.
                transform.DOMove(dest, 0.5f).OnComplete(() =>
                {
                    LuntikShip.Instance.mlWindowsShip[window].CharList[this.id].SetActive(true);

                    LuntikShip.Instance.mlWindowsShip[window].isCharInShip = true;
                    LuntikShip.Instance.FWindowClosed(window);
                    this.gameObject.SetActive(false);
                    LuntikShip.Instance.CanStart();
                });
            }
            else
                transform.DOMove(startPos, 0.5f);
        }
    }
}
