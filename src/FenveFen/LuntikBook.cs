/*
 * A clickable book that switches between two scene groups, and while blinkable it pulses an aura
 * sprite. A click passes the current minigameEnded flag to SwitchScene. Before the minigame ends,
 * the click moves MuzObject forward to z -7, plays character sound 2 and shows the second group.
 * Once the flag is set, it pushes MuzObject back to z -110, restores the first group, stops
 * blinking and tells SceneController to put character 0 in bed.
 */
using DG.Tweening;
using FenveFen;
using UnityEngine;

namespace FenveFen
{
    public class LuntikBook : MonoBehaviour
    {
        public GameObject MuzObject;
        public GameObject sceneOne;
        public GameObject sceneTwo;
        public bool minigameEnded;
        public bool blinkable;
        public SpriteRenderer aura;

        /// <summary>
        /// Seconds since the last pulse. A pulse starts every timedelay (3) seconds while blinkable
        /// is set.
        /// </summary>
        float timeBlink = 0;
        float timedelay = 3;
        private void OnMouseUp()
        {
                SwitchScene(minigameEnded);
        }

        private void Update()
        {
            Blink();
        }

        void Blink()
        {
            timeBlink += Time.deltaTime;
            if (blinkable && timeBlink >= timedelay)
            {
                timeBlink = 0;
                // Fades alpha to 1 over 0.6 s. DOTween's default restart looping replays this five
                // times, and afterwards the alpha is forced back to 0.
                aura.DOFade(1, 0.6f).SetLoops(5).OnComplete(() => { aura.color = new Color(aura.color.r, aura.color.g, aura.color.b, 0); });
                
              
            }
        }

        public void SwitchScene(bool isended)
        {
            if (!isended)
            {
                MuzObject.transform.position = new Vector3(0, 0, -7);
                SoundController.Instance.PlaySoundChar(2);
                sceneOne.SetActive(false);
                sceneTwo.SetActive(true);
            }
            else
            {
                MuzObject.transform.position = new Vector3(0, 0, -110);
                sceneOne.SetActive(true);
                sceneTwo.SetActive(false);
                blinkable = false;
                // Only runs when isended is true, so this latches minigameEnded on.
                minigameEnded = isended;
                SceneController.Instance.setCharInBed(0);
            }
        }
        void gx()
        {
            aura.color = new Color(aura.color.r, aura.color.g, aura.color.b, 0); 
        }
    }
}
