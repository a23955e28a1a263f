using UnityEngine;

public class BackGroundControl : MonoBehaviour {
    private Transform CamPos;
    private Transform CharPos;
    public float Proportion;

    // Use this for initialization
    void Start () {
        CamPos = GameObject.FindGameObjectWithTag("MainCamera").transform;
        

    }
	
	// Update is called once per frame
	void Update () {
        // x = camX * (1 - Proportion). With Proportion 0.2 and the camera at 10, the layer sits at
        // 8 and moves at 80% of camera speed.
        gameObject.transform.position = new Vector3(CamPos.position.x - CamPos.position.x * Proportion, gameObject.transform.position.y, 0);
	}
}
