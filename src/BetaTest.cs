using UnityEngine;

public class BetaTest : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Scenes are loaded by name, so each name must be in the build scene list.
    /// </summary>
    public void LoadTestMap()
    {
        Application.LoadLevel("TestMap");
    }
    public void LoadTestEnemy()
    {
        Application.LoadLevel("TestEnemy");
    }
    public void LoadTestTrap()
    {
        Application.LoadLevel("TestTrap");
    }
}
