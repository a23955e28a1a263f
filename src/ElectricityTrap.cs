/*
 * Cycles a lightning beam on and off: OnTrap tweens LightningEnd to EndPoint and OffTrap back to
 * LightningStart over timeEfect seconds, ScaleCollider stretches ColliderTrap in x to the beam's
 * current length each frame, and ControlTrap counts down the active phase and switches when its
 * timer goes below zero.
 */
using UnityEngine;
using DG.Tweening;

public class ElectricityTrap : MonoBehaviour {

    public GameObject ColliderTrap;
    public Transform EndPoint;
    public Transform LightningStart;
    public Transform LightningEnd;

    public float tempLighting;
    public float tempDelay;
    private float timeLighting;
    private float delayTimeLightning;

    public float timeEfect;

    public bool IsLightning;

    private float MaxDistancePoint;
	// Use this for initialization
	void Start () {
        // Full beam length, measured once at start; ScaleCollider divides by it.
        MaxDistancePoint = (EndPoint.position - LightningStart.position).magnitude;
	    OnTrap();
	}
	
	// Update is called once per frame
	void Update () {
        ScaleCollider();
        ControlTrap();
	}



    private void OnTrap(){
        LightningEnd.transform.DOMove(EndPoint.transform.position, timeEfect);
        timeLighting = tempLighting;
        IsLightning = true;
    }

    private void OffTrap()
    {
        LightningEnd.transform.DOMove(LightningStart.transform.position, timeEfect);
        delayTimeLightning = tempDelay;
        IsLightning = false;
    }

    /// <summary>
    /// Scales the collider.
    /// </summary>
    void ScaleCollider(){
        Vector3 dist = LightningEnd.transform.position - LightningStart.transform.position;
        // With a full length of 4 and LightningEnd 2 units from the start, the x scale becomes
        // 0.5; it reaches 1 only when the beam is fully out.
        float ValueX = dist.magnitude / MaxDistancePoint;

        ColliderTrap.transform.localScale = new Vector3(ValueX, 1, 1);
    }

    private void ControlTrap(){
        if (IsLightning)
        {
            timeLighting -= Time.deltaTime;
        }
        else {
            delayTimeLightning -= Time.deltaTime;
        }

        // Setting the spent timer to 0.3 keeps it from firing again, as it is not counted down in
        // the other phase. With tempLighting 2 and tempDelay 1 the beam is on about 2 s, off about
        // 1 s.
        if (timeLighting < 0)
        {
            OffTrap();
            timeLighting = 0.3f;
        }

        if (delayTimeLightning < 0)
        {
            OnTrap();
            delayTimeLightning = 0.3f;
        }
    }


    void RotateCollider(Vector3 _StartPos, Vector3 _EndPos)
    {
        float pointA = _StartPos.x - _EndPos.x;
        float pointB = _StartPos.y - _EndPos.y;

        float alpha = Mathf.Atan(pointA / pointB);
        Debug.Log("Alpha:" + alpha);
        ColliderTrap.transform.eulerAngles = new Vector3(0, 0, alpha * 360 / (2 * Mathf.PI));
    }
}
