/*
 * A walking character that runs to a door's destination point when fMove is called, facing the way
 * it travels. It ignores new requests while a move is running. On arrival it stops the run
 * animation, opens the door and plays its sound. It then loads the room scene once
 * SceneMotyaController reports a door count of 4. Awake stores the normal and x-mirrored scales
 * that Flip switches between.
 */
using DG.Tweening;
using FenveFen;
using UnityEngine;

namespace FenveFen
{
    public class Motya : MonoBehaviour
    {
        public static Motya Instance;
        public bool isMove;
        public Vector2 dest;
        public Animator anim;

        public Vector3 motyaScale;
        public Vector3 motyaScaleBack;


        private void Awake()
        {
            Instance = this;
            motyaScale = this.transform.localScale;
            // Mirrored copy of the starting scale, used when walking left.
            motyaScaleBack = new Vector3(motyaScale.x * -1, motyaScale.y, motyaScale.z);
        }

        float MoveTime(float s)
        {
            // Duration is half the distance, so speed is 2 units per second; for example, 6 units
            // takes 3 s.
            return s / 2;
        }

        public void fMove(Door door)
        {
            if (!isMove)
            {
                dest = door.dest.position;
                isMove = true;
                Vector3 v = dest - (Vector2)transform.position;
                anim.SetBool("run", true);
                Flip(v.x);
                SceneMotyaController.Instance.PlaySteps();
                transform.DOMove(dest, MoveTime( Vector2.Distance(door.dest.position, transform.position))).SetEase(Ease.Linear).OnComplete(() => 
                {
                    isMove = false;
                    anim.SetBool("run", false);
                    door.animator.SetTrigger("open");
                    SceneMotyaController.Instance.PlayDoor();
                    // Checked after each arrival; only a count of exactly 4 changes the scene.
                    if (SceneMotyaController.Instance.doorCount == 4)
                    {
                        SceneLoader.Instance.SwitchToScene(Scenes.tetyaMotyaRoom);
                    }
                    
                });
            }
        }

        public void f_SetDest(Vector2 dest)
        {
            this.dest = dest;
        }
        public void Flip(float x)
        {
            print(x);
            // When x is 0 the current facing is kept.
            if (x > 0)
            {
                transform.localScale = motyaScale;
            }
            else if (x < 0)
            {
                transform.localScale = motyaScaleBack;
            }
        }
    }
}
