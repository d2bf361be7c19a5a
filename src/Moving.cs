/*
 * Moves the object back and forth between its starting position and destPos forever, mirroring it
 * horizontally at each end. The looping sequence is tagged with the object's name. TweenPause and
 * TweenPlay act on every tween carrying that name.
 */
using DG.Tweening;
using UnityEngine;

public class Moving : MonoBehaviour
{
    public float duration;
    public Vector3 startPos;
    public Vector3 destPos;

    private void Start()
    {
        // Overwrites any startPos set in the Inspector with the current position.
        startPos = transform.position;
        f_Move();
    }

    public void TweenPause()
    {
        DOTween.Pause(gameObject.name);
    }
    public void TweenPlay()
    {
        DOTween.Play(gameObject.name);
    }
    private void f_Move()
    {
        Sequence mySequence = DOTween.Sequence();
        mySequence.SetId(gameObject.name);
        mySequence.Append(transform.DOMove(destPos, duration).OnComplete(() => { Flip(); }));
        mySequence.Append(transform.DOMove(startPos, duration).OnComplete(() => { Flip(); }));
        mySequence.SetLoops(-1);
    }
    private void Flip()
    {
        transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
    }
    public void FActiveOff()
    {
        GetComponent<BoxCollider>().enabled = false;
    }
}
