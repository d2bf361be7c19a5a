/*
 * Gives a clickable object a click sound and a shrinking punch tween. When the tween ends, it
 * calls the method named target.metodName on target.targetMessage through SendMessage. id 0 gets a
 * stronger, slower punch than any other id.
 */
using UnityEngine;
using DG.Tweening;

public class StartButton : MonoBehaviour
{
    public OutputObject target;
    public AudioClip click;
    public int id;

    void OnMouseDown()
    {
        AudioSource.PlayClipAtPoint(click, Vector3.zero);

        if (id == 0)
        {
            transform.DOPunchScale(new Vector3(-0.3f, -0.3f, 0f), 0.5f, 2, 1)
                .OnComplete(() => target.targetMessage.SendMessage(target.metodName));
        }
        else
        {
            transform.DOPunchScale(new Vector3(-0.1f, -0.1f, 0f), 0.25f, 1, 1)
                .OnComplete(() => target.targetMessage.SendMessage(target.metodName));
        }
    }

    /// <summary>
    /// Sends the same message at once, with no sound or tween.
    /// </summary>
    void SendToTarget()
    {
        target.targetMessage.SendMessage(target.metodName);
    }

    void SendToTargetAgain()
    {
        target.targetMessage.SendMessage(target.metodName);
    }

}
