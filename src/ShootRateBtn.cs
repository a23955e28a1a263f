/*
 * Shows TextAdd until the rate reward is claimed. A DartNinja hit on this trigger while online
 * calls the shared rate action, adds 200 coins, saves the claim and hides the text.
 */
using UnityEngine;
using SIS;

public class ShootRateBtn : MonoBehaviour
{
    public GameObject TextAdd;
    // Use this for initialization
    void Start()
    {
        // Once the saved KeyRate flag is true, the text stays hidden and the trigger grants
        // nothing more, so the reward is given once.
        if (ES2.Load<bool>(keyEs2.KeyRate))
        {
            TextAdd.SetActive(false);
        }
        else
        {
            TextAdd.SetActive(true);
        }

        if(SpinColider._instance.internetStatus)
        {
            Debug.Log(SpinColider._instance.internetStatus);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D coll2d)
    {
        if (coll2d.gameObject.tag == "DartNinja")
        {
            if (TextAdd)
            {
                if (ES2.Load<bool>(keyEs2.KeyRate))
                {
                    // Do not show text Addd Rate
                }
                else
                {
                    // Show text Addd Rate
                    if (SpinColider._instance.internetStatus)
                    {
                        // Hits while internetStatus is false do nothing, so the reward stays
                        // available.
                        SpinColider._instance.rateFc();
                        DBManager.IncreaseFunds("coins", 200);
                        ES2.Save<bool>(true, keyEs2.KeyRate);
                        TextAdd.SetActive(false);
                    }
                }
            }

        }
    }
}
