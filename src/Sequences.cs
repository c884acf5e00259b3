using UnityEngine;
using DG.Tweening;

/// <summary>
/// Demo of a sequence built from appended, joined and inserted tweens, looped as a whole.
/// </summary>
public class Sequences : MonoBehaviour
{
    public Transform target;

    void Start()
    {
        // Create a sequence
        Sequence mySequence = DOTween.Sequence();

        // Use the Append and Join methods to create a sequence
        mySequence
            .Append(target.DOMoveY(2, 1))
            .Join(target.DORotate(new Vector3(0, 135, 0), 1))
            .Append(target.DOScaleY(0.2f, 1));

        // Use the Insert and SetLoop methods to define an absolute position and loop it
        mySequence
            .Insert(0, target.DOMoveX(4, mySequence.Duration()).SetRelative())
            .SetLoops(4, LoopType.Yoyo);
    }
}
