/*
 * Loads one of four fixed scene names through the legacy Application.LoadLevel call, one scene per
 * public method, so each method can be bound to a UI button.
 */
using UnityEngine;

public class TestMap : MonoBehaviour
{
 
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void OpenNewScreenBGR()
    {
        Application.LoadLevel("NewScreenBGR");
    }

    public void OpenNewScreenNoBGR() 
    {
        Application.LoadLevel("NewScreenNoBGR");
    }

    public void OpenOldScreenBGR()
    {
        Application.LoadLevel("OldScreenBGR");
    }

    public void OpenOldScreenNoBGR()
    {
        Application.LoadLevel("OldScreenNoBGR");
    }
}
