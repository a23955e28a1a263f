/*
 * When an object tagged Ninja enters this trigger, shows the tutorial canvas at CurrentStep and
 * hides it after TimeDisable seconds.
 */
using UnityEngine;
using System.Collections;

public class checkTutorial : MonoBehaviour {
    public int CurrentStep;
    public GameObject[] TutorialCanvas;
    public float TimeDisable=3;
    // Use this for initialization
    void Start()
    {
    }

	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Ninja")
        {
            TutorialCanvas[CurrentStep].SetActive(true);
            StartCoroutine(WaitAndHide());
            BoxCollider2D selfBoxCollider = gameObject.GetComponent<BoxCollider2D>();
            // Turning off the box collider keeps later entries from showing the canvas again, so
            // each trigger fires once.
            selfBoxCollider.enabled = false;
        }

    }

    IEnumerator WaitAndHide()
    {
        yield return new WaitForSeconds(TimeDisable);
        TutorialCanvas[CurrentStep].SetActive(false);
    }


}
