/*
 * Swings the object about z forever from Start. A DOTween sequence turns it to -85 and then to +85
 * degrees, each over time seconds with sine easing, and the sequence then plays back and forth
 * with no end.
 */
using UnityEngine;
using DG.Tweening;
public class SekeletonTrap : MonoBehaviour
{
    private DG.Tweening.Sequence mySequence;
    public float time;
	// Use this for initialization
	void Start () {
        OnTrap();
	}
    
	// Update is called once per frame
	void Update () {
	
	}

     DG.Tweening.Tweener VibrateSkeleton(Transform _TarGet, float _rotate, float _time) 
     {
         return _TarGet.transform.DORotate(new Vector3(0, 0, _rotate), _time).SetEase(Ease.InOutSine);
     }

     void OnTrap() 
     {
         mySequence = DOTween.Sequence();
         mySequence.Append(VibrateSkeleton(transform, -85f, time));
         mySequence.Append(VibrateSkeleton(transform, 85f, time));
         mySequence.SetLoops(-1, LoopType.Yoyo);
     }

}
