using UnityEngine;
using DG.Tweening;

/// <summary>
/// Two looping tween demos that move cubeA and cubeB by the same relative offset in two different
/// ways.
/// </summary>
public class Basics : MonoBehaviour {

    public Transform cubeA, cubeB;

    void Start() {
        /*   EXAMPLE NO1
         *  DO NOT USE Same X pos for Dotween with same parent
         */
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
       
        // SetRelative makes the target an offset from the start position. A loop count of -1 with
        // Yoyo moves back and forth forever.
        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);

        /* EXAMPLE NO2
         * 1. Code lines for X Y Z
         */

        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
}
