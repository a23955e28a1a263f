/*
 * Until a MissionComplete event, each frame where the camera is more than 0.1 units from
 * targetCamera along x restarts a one-second DOTween move of tempTarget toward it. It then copies
 * tempTarget's x onto this object, with y set to 0 and z set to -1.
 */
using DG.Tweening;
using Dev90Lib.Observer;
using UnityEngine;

public class MoveCamera : MonoBehaviour
{
    private bool isMoveCamera;
    public GameObject targetCamera;
    public Transform tempTarget;
    private ControlPlayer _controlplayer;
    // Use this for initialization
    void Start()
    {
        isMoveCamera = true;
        _controlplayer = ControlPlayer.Instance;
        this.RegisterListener(EventID.MissionComplete, (sender, param) =>
        {
            isMoveCamera = false;
        });
    }

    // Update is called once per frame
    void Update()
    {
        if (isMoveCamera)
        {
            ControlCamera();
        }
    }
    void ControlCamera()
    {
        if (Mathf.Abs(transform.position.x - targetCamera.transform.position.x) > 0.1f)
        {
            tempTarget.transform.DOMove(targetCamera.transform.position, 1f);
            transform.position = new Vector3
            {
                x = tempTarget.transform.position.x,
                z = -1
            };
        }
    }
}
