/*
 * A draggable scene item that is picked up, dragged and dropped. Pressing it pauses any Moving
 * tween and may play a scene-specific pick-up sound through SceneController. Dragging eases it
 * toward the cursor in the destination's depth. On release, the 2D distance to mDestPos is
 * compared with minDistance. A trigger item dropped close enough reports its name, slides onto the
 * destination, stops blinking and sends "reaction2" to target. A close non-trigger item, while the
 * character is in bed, is hidden and messages target. Any other drop slides it back to its start
 * and resumes its tween. Meanwhile a blinkable item pulses its aura every few seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace FenveFen
{
    public partial class ItemControl : MonoBehaviour
    {
        public Animator mAnimator;
        public string nameTrigerObj;
        public Transform mDestPos;
        public float minDistance;
        private Vector3 mStartPos;
        public OutputObject target;
        public bool isTrigerObj = false;
        public bool objNotTriger = false;
        public bool showAftreSet;
        Moving mcMoving;
        public bool blinkable;
        public bool needArrow;
        public SpriteRenderer aura;
        float timeBlink;
        float timedelay;
        private void Start()
        {
            // The int overload of Random.Range excludes the upper bound, so the pause between aura
            // pulses is 7, 8 or 9 seconds.
            timedelay = Random.Range(7, 10);
            mStartPos = transform.position;
            // A non-trigger item becomes its own destination, so isCanStayOnPlace measures a
            // distance of 0 and passes whenever minDistance is positive.
            if (!isTrigerObj)
            {
                mDestPos = transform;
            }

            mcMoving = GetComponent<Moving>();
            print(mcMoving + "<>" + gameObject.name );
            Blink();
        }

      
        private void Update()
        {
            Blink();
        }
        public void OnMouseDown()
        {
            setnimatePause();
            // A Moving item keeps changing position, so its return point is taken at the press
            // rather than the one stored in Start.
            if (mcMoving != null)
            {
                mStartPos = transform.position;
            }
            switch (SceneController.Instance.scene)
            {
                case Enums.Scenes.KuzyaRoom:
                    if (!isTrigerObj)
                    {
                        SceneController.Instance.PlayTakeSubject();
                    }
                    break;
                case Enums.Scenes.babaKapaRoom:case Enums.Scenes.MilaRoom:
                    SceneController.Instance.PlayTakeSubject();
                    break;
                case Enums.Scenes.piskarPoom:
                    if (isTrigerObj)
                    {
                        SceneController.Instance.PlayTakeSubject();
                    }
                    break;
                default:
                    break;
            }
        }
        public void OnMouseDrag()
        {
            setnimatePause();
            // A factor of deltaTime*5 closes about 8% of the gap per frame at 60 fps, so the item
            // trails the cursor; z comes from mDestPos.
            transform.position =Vector3.Lerp( transform.position ,new Vector3(
                Camera.main.ScreenToWorldPoint(Input.mousePosition).x,
                Camera.main.ScreenToWorldPoint(Input.mousePosition).y,mDestPos.position.z ),Time.deltaTime*5);
        }
        public void OnMouseUp()
        {
            print(isCanStayOnPlace());
            if (isCanStayOnPlace() && isTrigerObj )
            {
                switch (SceneController.Instance.scene)
                {
                    case Enums.Scenes.KuzyaRoom:
                        // Only names matching mlTrigers entries 0 or 1 get the blanket or pillow
                        // sound, but placement continues for any name.
                        if (nameTrigerObj.Equals(SceneController.Instance.mlTrigers[0]))
                        {
                            SceneController.Instance.PlayPlaceBlanket();
                        }
                        else if (nameTrigerObj.Equals(SceneController.Instance.mlTrigers[1]))
                        {
                            SceneController.Instance.PlayPlacePillow();
                        }
                        break;
                    case Enums.Scenes.babaKapaRoom: case Enums.Scenes.MilaRoom:
                        SceneController.Instance.PlayPlaceSubject();
                        break;
                    case Enums.Scenes.piskarPoom:
                        if (isTrigerObj)
                        {
                            SceneController.Instance.PlayPlaceSubject();
                        }
                        break;
                    default:
                        break;
                }
                if (mAnimator != null)
                {
                    mAnimator.SetTrigger("put");
                }
                
                // SceneController is told which trigger was placed, keyed by nameTrigerObj.
                SceneController.Instance.setFrigerReady(nameTrigerObj);
                transform.DOMove(mDestPos.position, 1f);
                blinkable = false;
                target.targetMessage.SendMessage(target.metodName,"reaction2");
                if (mcMoving != null)
                {
                    mcMoving.FActiveOff();
                }
                if (!showAftreSet)
                {
                    gameObject.SetActive(false);
                }
            }
            else if (isCanStayOnPlace() && objNotTriger && SceneController.Instance.isCharInBed())
            {
                gameObject.SetActive(false);
                target.targetMessage.SendMessage(target.metodName);

            }
            else
            {
                // Failed drop: the item tweens back over 0.5 s, and its Moving tween resumes only
                // once it has arrived.
                SceneController.Instance.PlayBackSubject();
                transform.DOMove(mStartPos, 0.5f)
                         .OnComplete(() =>
                         {
                             SetAnimatedPlay();
                         });
                // Items flagged objNotTriger return silently without sending "reaction1".
                if (!objNotTriger)
                {
                    target.targetMessage.SendMessage(target.metodName, "reaction1");
                }
            }
        }
        void setnimatePause()
        {
            if (mcMoving != null)
            {
                mcMoving.TweenPause();
            }
        }
        void SetAnimatedPlay()
        {
            if (mcMoving != null)
            {
                mcMoving.TweenPlay();
            }
        }
        bool isCanStayOnPlace()
        {

            print(Vector2.Distance(transform.position, mDestPos.position));
            // z is ignored, so (1,1,5) against (1,2,0) gives 1.
            return Vector2.Distance(transform.position, mDestPos.position) < minDistance;
        }

        void Blink()
        {
            // timeBlink grows even while blinkable is false, so enabling blinking after the delay
            // has passed starts a pulse on the next call.
            timeBlink += Time.deltaTime;
            if (blinkable && timeBlink >= timedelay)
            {
                timeBlink = 0;
                // A 0.6 s fade to full alpha repeated 5 times takes about 3 s, after which
                // HideAura makes the aura transparent again.
                aura.DOFade(1, 0.6f).SetLoops(5).OnComplete(HideAura);
            }
        }

        void HideAura()
        {
            aura.color = new Color(aura.color.r, aura.color.g, aura.color.b, 0);
        }

        void ResumeAnimation()
        {
            SetAnimatedPlay();
        }
    }
}
