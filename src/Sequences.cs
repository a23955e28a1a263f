/*
 * Waits one second, then loops back and forth a sequence that moves the cube six units, turns it
 * out and back, and tints it yellow late.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Sequences : MonoBehaviour
{
    public Transform cube;
    public float duration = 4f;

    IEnumerator Start()
    {
        yield return new WaitForSeconds (1);

        Sequence s = DOTween.Sequence();

        s.Append (cube.DOMoveX(6, duration).SetRelative().SetEase(Ease.InOutQuad));

        // Two half-length yoyo loops span the whole move.
        s.Insert (0, cube.DORotate (new Vector3 (0f, 45f, 0f), duration / 2).SetEase(Ease.InQuad).SetLoops(2, LoopType.Yoyo));

        s.Insert (duration / 2, cube.GetComponent<Renderer>().material.DOColor (Color.yellow, duration / 2));

        s.SetLoops(-1, LoopType.Yoyo);
    }
}
