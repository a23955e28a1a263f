/*
 * Cycles a fire trap between off and burning for as long as it stays enabled: OnFire and OffFire
 * each start the other. They switch the three particle emissions, and the collider object follows
 * after 0.3 seconds. OnEnable sets the collider from whether MainFire is emitting and starts on
 * the phase chosen by offFire.
 */
using UnityEngine;
using System.Collections;

public class fireTraps : MonoBehaviour
{
    public ParticleSystem MainFire;
    public ParticleSystem smokeFire;
    public ParticleSystem lightFire;
    public GameObject Collider;

    public bool offFire;
    public float TimeFire =2f;
    // Use this for initialization
    void OnEnable()
    {
        if (MainFire.emissionRate==0)
        {
            Collider.SetActive(false);
            Debug.Log("000");
        }
        else
        {
            Collider.SetActive(true);
            Debug.Log("111");
        }
            // True starts by waiting to ignite; false starts by waiting to go out.
            if (offFire)
        {
            StartCoroutine(OnFire());
        }
        else
        if (!offFire)
        {
            StartCoroutine(OffFire());
             

        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    IEnumerator OnFire()
    {
        // The off wait is one second longer than the burn, so TimeFire 2 gives 3 seconds off and 2
        // seconds burning.
        yield return new WaitForSeconds(TimeFire+1f);
        AudioController.Play("FireSfx");
        MainFire.emissionRate = 30;
        smokeFire.emissionRate = 10;
        lightFire.emissionRate = 20;

        StartCoroutine(offcolider(true));
        StartCoroutine(OffFire());

    }    
    IEnumerator offcolider(bool isOn)
    {
        // The delay lets the collider lag the flames both on and off.
        yield return new WaitForSeconds(0.3f);
        if (isOn)
        {
            Collider.SetActive(true);
        }
        else
        {
            Collider.SetActive(false);
        }
    } 
    IEnumerator OffFire()
    {
        yield return new WaitForSeconds(TimeFire);
        MainFire.emissionRate =0;
        smokeFire.emissionRate =0;
        lightFire.emissionRate =0;
        StartCoroutine(offcolider(false));
        StartCoroutine(OnFire());

    } 
}
