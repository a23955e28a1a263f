/*
 * Maps the A and D keys to ControlPlayer's left and right press and release calls, each key
 * handled on its own, and only while the player's isControl is set.
 */
using UnityEngine;

public class KeyBoar : MonoBehaviour {
	
	private ControlPlayer controlPlayer;

	// Use this for initialization
	void Start () {
		controlPlayer = ControlPlayer.Instance;
	}
	
	// Update is called once per frame
	void Update () {

        // Presses or releases in frames where isControl is false are not passed on.
        if (controlPlayer.isControl)
        {
            if (Input.GetKeyDown(KeyCode.A))
            {
                controlPlayer.MoveLeftDown();
                Debug.LogWarning("click down A");
            }
            if (Input.GetKeyUp(KeyCode.A))
            {
                controlPlayer.MoveLeftUp();
                Debug.LogWarning("click up A");
            }

            if (Input.GetKeyDown(KeyCode.D))
            {
                controlPlayer.MoveRightDown();
                Debug.LogWarning("click down D");
            }
            if (Input.GetKeyUp(KeyCode.D))
            {
                controlPlayer.MoveRightUp();
                Debug.LogWarning("click up D");
            }
        }
	}
}
