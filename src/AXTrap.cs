/*
 * Swings the object like a pendulum about its z axis, between +AlphaRotate and -AlphaRotate, with
 * a one-second shake before and after each swing. Start clamps the angle, sets the starting pose,
 * then builds one DOTween sequence that loops forever.
 */
using UnityEngine;
using DG.Tweening;

public class AXTrap : MonoBehaviour {

    private Sequence mysequence;

    public float timeDelay;

    public float timeWarning;

    public float AlphaRotate;

    public float speedRotate;

    private Vector3 startRotate;

    private Vector3 endRotate;

    void Start () {
        // Clamps the angle to 0..90 degrees; for example -120 becomes 120 and then 90.
        if (AlphaRotate < 0)
        { AlphaRotate = Mathf.Abs(AlphaRotate); }
        if (AlphaRotate > 90)
        { AlphaRotate = 90f; }
        transform.eulerAngles = new Vector3(0, 0, AlphaRotate);
        startRotate = new Vector3(0, 0, AlphaRotate);
        endRotate = new Vector3(0, 0, -AlphaRotate);
        StartTrap();
    }

    #region custom move

    void StartTrap()
    {
        mysequence = DOTween.Sequence();
        mysequence.Append(Warning(transform,1f));
        mysequence.Append(RotateAX(transform,endRotate,speedRotate));
        mysequence.Append(Warning(transform, 1f));
        // Yoyo plays the whole sequence backward on alternate loops, so the swing returns to
        // +AlphaRotate; -1 makes it loop without end.
        mysequence.SetLoops(-1,LoopType.Yoyo);
    }
    DG.Tweening.Tweener RotateAX(Transform _transform,Vector3 _rotate,float _time)
    {
        return _transform.DORotate(_rotate, _time).SetEase(Ease.InOutQuad);
    }
    DG.Tweening.Tweener Warning(Transform _transform, float _time)
    {
        // Shakes z by up to 20 degrees at a vibrato of 60, without fading out.
        return _transform.DOShakeRotation(_time,new Vector3(0,0,20), 60, 10f, false);
    }
    #endregion
}
