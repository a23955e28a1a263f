using UnityEngine;

/// <summary>
/// Empty behaviour with no logic.
/// </summary>
public class nodestroy : MonoBehaviour {

	// Use this for initialization 
    void Awake()
    {

    }
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
