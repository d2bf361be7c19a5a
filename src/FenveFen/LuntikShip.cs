/*
 * A ship that launches once every window holds a character and is closed, and the main character
 * is ready. Dragged characters ask fPutCharInShip for the nearest window, then FWindowClosed marks
 * it closed. Each of these steps calls CanStart, which checks isShipReady. The static Instance is
 * set in Awake, so other objects reach this ship through it.
 */
using DG.Tweening;
using FenveFen;
using System.Collections.Generic;
using UnityEngine;

namespace FenveFen
{
    public class LuntikShip : MonoBehaviour
    {
        public static LuntikShip Instance;
        public List<ItemsShip> mlWindowsShip = new List<ItemsShip>();
        public Animator anim;
        public bool luntikready;
        public bool blinkable;
        public SpriteRenderer aura;

        float timeBlink = 0;
        /// <summary>
        /// While blinkable, the aura flashes every 10 seconds.
        /// </summary>
        float timedelay = 10;
        bool started;
        private void Awake()
        {
            Instance = this;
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
                // Fades the aura in over 0.6 s, then fades it out after holding for 3 s.
                aura.DOFade(1, 0.6f).OnComplete(() => { aura.DOFade(0, 0.6f).SetDelay(3); });


            }
        }


        public bool isCharInShip(int windowNumber)
        {
            return mlWindowsShip[windowNumber].isCharInShip;
        }

        public bool isWindowClose(int windowNumber)
        {
            // A negative index, such as the -1 "no window" result, counts as not closed.
            if (windowNumber >= 0) return mlWindowsShip[windowNumber].isClose;
            return false;
        }

        public void CanStart()
        {


            // Launch needs every window filled and closed plus the main character ready; an empty
            // window list leaves only the last condition. The ship launches once.
            if (!started && isShipReady())
            {
                started = true;
                SceneController.Instance.PlayCloseHatch();
                blinkable = false;
                // The hatch sound plays at once, and the launch sound and animation follow one
                // second later.
                Invoke(nameof(StartShip), 1);
            }
        }
        private void StartShip()
        {
            SceneController.Instance.PlayStartUfo();
            anim.SetTrigger("start");
        }

        private bool isShipReady()
        {
            foreach (ItemsShip items in mlWindowsShip)
            {
                if (!(items.isCharInShip && items.isClose))
                {
                    return false;
                }
            }

            if (!(luntikready))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Plays the window sound, triggers the window's close animation and flags it closed.
        /// Readiness also needs isCharInShip, which the caller sets.
        /// </summary>
        public void FWindowClosed(int index)
        {
            print("closedWindow");
            SceneController.Instance.PlayCloseWindow();
            mlWindowsShip[index].animator.SetTrigger("close");
            mlWindowsShip[index].isClose = true;
        }


        /// <summary>
        /// Returns the window nearest to the character, but only one strictly closer than 1.5
        /// units. Example: windows at 1.2 and 0.8 yield the 0.8 one, and windows at 1.5 or more
        /// yield id -1. The id returned is the item's windowCount, and callers use it as a list
        /// index.
        /// </summary>
        public Dest fPutCharInShip(MiniGamesChar character)
        {
            Dest dest = new Dest();
            foreach (ItemsShip item in mlWindowsShip)
            {
                if (Vector2.Distance(item.window.transform.position, character.gameObject.transform.position) < 1.5f)
                {
                    if (Vector2.Distance(item.window.transform.position, character.gameObject.transform.position) < dest.distance)
                    {
                        dest.id = item.windowCount;
                        dest.distance = Vector2.Distance(item.window.transform.position, character.gameObject.transform.position);
                    }
                }
            }
            return dest;
        }
        void gy()
        {
            aura.DOFade(0, 0.6f).SetDelay(3);
        }
    }

    public class Dest
    {
        public int id;
        public float distance;
        /// <summary>
        /// Defaults mean "no window": id -1, with 1.5 as the starting distance limit.
        /// </summary>
        public Dest() { id = -1; distance = 1.5f; }
    }

    [System.Serializable]
    public class ItemsShip
    {
        public Animator animator;
        public GameObject window;
        public int windowCount;
        public bool isClose;
        public bool isCharInShip;
        /// <summary>
        /// Indexed by MiniGamesChar.id to show that character's copy inside the window.
        /// </summary>
        public List<GameObject> CharList = new List<GameObject>();
    }
}
