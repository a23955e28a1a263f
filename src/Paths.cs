/*
 * Moves the target forever around the waypoints as a closed four-second path at constant speed,
 * turned to look slightly ahead.
 */
using UnityEngine;
using DG.Tweening;

public class Paths : MonoBehaviour
{
    public Transform target;
    public PathType pathType = PathType.CatmullRom;

    // Our path
    public Vector3[] waypoints = new Vector3[] {
        new Vector3(4f, 2f, 6f), 
        new Vector3(8f, 6f, 14f), 
        new Vector3(4f, 6f, 14f), 
        new Vector3(0f, 6f, 6f), 
        new Vector3(-3f, 0f, 0f) 
    };


    // Use this for initialization
    void Start()
    {
        // Passing true to SetOptions closes the path.
        Tween myTween = target.DOPath(waypoints, 4, pathType)
            .SetOptions(true)
             .SetLookAt(0.001f);

        myTween.SetEase(Ease.Linear).SetLoops(-1);
    }
}
