using DG.Tweening;
using UnityEngine;

/// <summary>
/// Demo of the two ways to build the same tween: a transform shortcut and a generic getter/setter
/// tween.
/// </summary>
public class Basics : MonoBehaviour
{
    public Transform cubeA;
    public Transform cubeB;

    /// <summary>
    /// Init must run before any tween is created so the recycling and safe-mode options apply to
    /// them.
    /// </summary>
    void Start()
    {
        // Initialize DOTween without recycling, with safe mode on and only errors logged
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        // Shortcut tween: move cubeA by (-2,2,0) relative to its position, yoyo loop forever
        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);

        // Generic tween with getter and setter: the same movement applied to cubeB
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
}
