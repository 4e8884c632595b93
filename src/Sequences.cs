/*
 * Tweens target: it rises and turns together, then squashes, each step taking one second.
 * Meanwhile x moves 4 units over both. Four yoyo loops end it back at the start.
 */
using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour {

    public Transform target;

    void Start() {
        // DOTween Sequence
        Sequence tweenSequence = DOTween.Sequence();

        tweenSequence.Append(target.DOMoveY(2f, 1f));
        tweenSequence.Join(target.DORotate(new Vector3(0f, 135f, 0f), 1f));
        tweenSequence.Append(target.DOScaleY(.2f, 1f));

        // Starting from X = 0, also with MOVE/ROTATE stuff
        tweenSequence.Insert(0f, target.DOMoveX(4f, tweenSequence.Duration()).SetRelative());


        tweenSequence.SetLoops(4, LoopType.Yoyo);
    }
}
