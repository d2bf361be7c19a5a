/*
 * A clickable fruit that flies once to one of two destinations and notifies the receiver with
 * "catch". It then marks its trigger ready in SceneController, plays a sound and destroys itself.
 * While blinkable, its aura pulses at a random interval.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;


namespace FenveFen {
    public class Berries : MonoBehaviour {
        public string nameTriger;
        public List<BerriesTarget> mlDest = new List<BerriesTarget>();
        public Sprite nornBerries;
        public bool blinkable;
        public SpriteRenderer aura;
        private float timeBlink;
        private float timedelay;
        private bool flying;

        void Start() {
            // The int overload excludes the maximum, so the delay is 7, 8 or 9 seconds.
            timedelay = Random.Range(7, 10);
        }
        void OnMouseUp() {
            // The object is destroyed when the tween finishes, so flying is never cleared and a
            // second click never starts another flight.
            if(flying) return;
            flying = true;

            SceneController.Instance.PlayTouchFruit();
            // cat flips once per fruit, so successive fruit alternate between mlDest[0] and
            // mlDest[1]; mlDest needs at least two entries.
            SceneController.Instance.cat = !SceneController.Instance.cat;
            // Starting from cat false, the first fruit flips it to true and goes to mlDest[0], and
            // the second goes to mlDest[1].
            int index = !SceneController.Instance.cat ? 1 : 0;
            GetComponent<SpriteRenderer>().sprite = nornBerries;
            GetComponent<SpriteRenderer>().sortingOrder = 10;
            transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            // The callback runs after the one-second move, so notification and destruction happen
            // on arrival.
            transform.DOMove(mlDest[index].dest.position, 1).OnComplete(() => {
                mlDest[index].dest.SendMessage(mlDest[index].methodName, "catch");
                SceneController.Instance.setFrigerReady(nameTriger);
                SceneController.Instance.PlayHroom();
                Destroy(gameObject);
            });
        }

        void Update() {
            Blink();
        }

        private void Blink() {
            timeBlink += Time.deltaTime;
            // timeBlink keeps growing while blinkable is false, so turning blinking on after a
            // long pause pulses on the next frame.
            if(blinkable && timeBlink >= timedelay) {
                timeBlink = 0;
                // Repeats the fade-in five times, then forces the alpha back to zero.
                aura.DOFade(1, 0.6f).SetLoops(5).OnComplete(()=> {
                    aura.color = new Color(aura.color.r, aura.color.g, aura.color.b, 0);
                });
            }
        }
    }

    /// <summary>
    /// Pairs a destination transform with the method name that receives "catch".
    /// </summary>
    [System.Serializable]
    public class BerriesTarget {
        public Transform dest;
        public string methodName;
    }
}
