/*
 * Plays the attached particle system once after timeDelay seconds, then again every timeRepeat
 * seconds.
 */
using UnityEngine;

public class MatrixAxis : MonoBehaviour {
 
    public float timeDelay;
    public float timeRepeat;
    private float tempTimeRepeat;
    private bool isStartTrap;
    ParticleSystem ParS;

    // Use this for initialization
    void Start ()
    {
        // The large start value keeps the repeat countdown from reaching zero during the delay;
        // the first play then resets it to timeRepeat.
        tempTimeRepeat = 1000f;
        isStartTrap = true;
        ParS = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update ()
    {
        if (timeDelay > 0)
        {
            timeDelay -= Time.deltaTime;
        }
        if (timeDelay <= 0 && isStartTrap)
        {
            ParS.Play();
            isStartTrap = false;
            tempTimeRepeat = timeRepeat ;
        }
        if(tempTimeRepeat > 0)
        {
            tempTimeRepeat -= Time.deltaTime;
        }
        // With timeDelay 1 and timeRepeat 2, plays happen at about 1, 3, 5 seconds.
        if(tempTimeRepeat <= 0)
        {
            tempTimeRepeat = timeRepeat;
            ParS.Play();
        }
    }

    public void StartTrap()
    {
    }
}
