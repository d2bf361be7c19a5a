/*
 * A door that opens on the first click. Opening swaps its sprite for one from SceneMotyaController
 * and increments the shared doorCount, which AnimationEvent.MotyaMOve checks for 4. The door then
 * hands itself to Motya.fMove. Until it opens, its aura pulses every 10 seconds.
 */
using UnityEngine;
using DG.Tweening;

namespace FenveFen {
    public class Door : MonoBehaviour {
        public OutputObject target;
        public Transform dest;
        public Animator animator;
        public SpriteRenderer doorsprite;
        bool isOpen;
        public bool blinkable;
        public SpriteRenderer aura;
        private float timeBlink;
        private float timedelay = 10;

        void OnMouseUp() {
            // Only this click path checks isOpen; calling OpenDoor directly again would increment
            // doorCount again.
            if(!isOpen) {

                OpenDoor();
            }
        }



        void Update() {
            Blink();
        }

        private void Blink() {
            timeBlink += Time.deltaTime;
            if(blinkable && timeBlink >= timedelay) {
                timeBlink = 0;
                aura.DOFade(1, 0.6f).OnComplete(() => {
                    aura.DOFade(0, 0.6f).SetDelay(3);
                });
            }
        }
        public void OpenDoor() {
            isOpen = true;
            // Stops further pulses; a fade that is already running still finishes.
            blinkable = false;
            doorsprite.sprite = SceneMotyaController.Instance.getSprite();
            SceneMotyaController.Instance.doorCount++;
            Motya.Instance.fMove(this);


            print(11111);
        }
    }
}
