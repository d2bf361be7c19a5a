/*
 * A clock that opens a minigame and, once that minigame ends, can be used. Its behavior is chosen
 * by the pchel flag and by whether a character is in bed. SetMiniGameEnded, called at the
 * minigame's end, hides the minigame and swaps timeStart for timeEnd. It also turns blinking back
 * on and, for the pchel variant, notifies target and marks "sonflow" ready. Otherwise the later
 * click branch does the notifying.
 */
using UnityEngine;
using System;
using DG.Tweening;

namespace FenveFen {
    public class GeneralClock : MonoBehaviour {
        public bool minigameEnded;
        public GameObject minigame;
        public Animator animator;
        public OutputObject target;
        public GameObject timeStart;
        public GameObject timeEnd;
        public bool use;
        public bool pchel;
        public SpriteRenderer aura;
        public bool blinkable;
        private float timeBlink;
        private float timedelay;

        void Start() {
            // The int overload gives a delay of 5 to 9 seconds.
            timedelay = UnityEngine.Random.Range(5, 10);
        }
        void OnMouseUp() {
            print("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            // The pchel variant opens the minigame only while a character is in bed.
            if(minigameEnded == false && SceneController.Instance.isCharInBed() && pchel == true) {
                SceneController.Instance.PlayBell();
                print("book");
                minigame.SetActive(true);
            }
            // The bed conditions make the two branches below exclusive, and the else-if applies to
            // both variants once the minigame has ended and use is set.
            if(minigameEnded == false && SceneController.Instance.isCharInBed() == false && pchel == false) {
                SceneController.Instance.PlayTicTac();
                print("book");
                blinkable = false;
                minigame.SetActive(true);
            } else if(minigameEnded && SceneController.Instance.isCharInBed() == false && use) {
                // Disabling the collider makes winding happen once.
                GetComponent<BoxCollider>().enabled = false;
                SceneController.Instance.PlayWindClock();
                blinkable = false;
                if(animator!=null) {
                    animator.SetTrigger("put");
                }
				target.targetMessage.SendMessage(target.metodName, "reaction2");
            }
        }

        void Update() {

            Blink();
        }

        private void Blink() {
            timeBlink += Time.deltaTime;
            if(blinkable && timeBlink >= timedelay) {
                timeBlink = 0;
                // The fade-in repeats five times, then the alpha is forced back to zero.
                aura.DOFade(1, 0.6f).SetLoops(5).OnComplete(() => {
                    aura.color = new Color(aura.color.r, aura.color.g, aura.color.b, 0);
                });
            }
        }

        void f_Target() {
            target.targetMessage.SendMessage(target.metodName, "reaction2");
        }

        public void SetMiniGameEnded() {
            // timeStart and timeEnd are optional, but minigame must be assigned.
            if(timeStart!=null)
                timeStart.SetActive(false);
            if(timeEnd !=null)
                timeEnd.SetActive(true);
            minigame.SetActive(false);
            blinkable = true;
            minigameEnded = true;
            // The pchel variant notifies target here; the other variant waits for the winding
            // click.
            if(pchel) {
                f_Target();
                SceneController.Instance.setFrigerReady("sonflow");
                SceneController.Instance.PlayBell();

            }
        }
    }
}
