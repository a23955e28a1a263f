/*
 * A lightning trap that switches between striking and resting on its own. OnTrap slides
 * LightningEnd out to EndPoint, and OffTrap slides it back to LightningStart. Each frame, the
 * collider's y scale is set to the current bolt length over the full length. ControlTrap counts
 * the strike down from tempLighting and the rest from tempDelay plus up to 0.3 s of random change,
 * and it shows the warning once the rest has less than timeWarning seconds left.
 */
using UnityEngine;
using DG.Tweening;
public class ThunderTrap : MonoBehaviour
{
    public GameObject EfectWarning;
    public GameObject ColliderTrap;
    public Transform EndPoint;
    public Transform LightningStart;
    public Transform LightningEnd;
    public float tempLighting;
    public float tempDelay;
    private float timeLighting;
    private float delayTimeLightning;

    public float timeEfect;
    public float timeWarning;
    public bool IsLightning;

    private float MaxDistancePoint;
	// Use this for initialization
	void Start () 
    {
        MaxDistancePoint = (EndPoint.position - LightningStart.position).magnitude;
        OnTrap();
	}
	
	// Update is called once per frame
	void Update () 
    {
        ScaleCollider();
        ControlTrap();
	}

    void OnTrap() 
    {
        LightningEnd.transform.DOMove(EndPoint.transform.position, timeEfect);
        timeLighting = tempLighting;
        IsLightning = true;
    }

    void OffTrap() 
    {
        LightningEnd.transform.DOMove(LightningStart.transform.position, timeEfect);
        delayTimeLightning = tempDelay + Random.Range(-0.3f, 0.3f);
        IsLightning = false;
    }

    void ScaleCollider() 
    {
       
        var DistanceOffPoint = (LightningEnd.transform.position - LightningStart.transform.position).magnitude;
        var PercentScale = DistanceOffPoint / MaxDistancePoint;
        ColliderTrap.transform.localScale = new Vector3(1, PercentScale, 1);
    }

    void ControlTrap() 
    {
        if (IsLightning)
        {
            timeLighting -= Time.deltaTime;
            EfectWarning.SetActive(false);
        }
        else
        {
            delayTimeLightning -= Time.deltaTime;
            if (delayTimeLightning < timeWarning && delayTimeLightning > 0.1f)
            {
                EfectWarning.SetActive(true);
            }
        }
        if (timeLighting < 0)
        {
            OffTrap();
            // The spent timer is reset to 0.3 and stops counting while the other phase runs, so it
            // cannot trigger again next frame.
            timeLighting = 0.3f;
        }

        if (delayTimeLightning < 0)
        {
            OnTrap();
            delayTimeLightning = 0.3f;
        }
    }
}
