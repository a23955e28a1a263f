/*
 * At start, reads the saved trail index and shows only the matching scarf object, hiding the rest.
 */
using UnityEngine;

public class SelectScarf : MonoBehaviour {
    public GameObject[] ScarfNinja;
    // Use this for initialization

    void Start () {
        Debug.Log(ScarfNinja.Length);
        // With no saved value, or a value outside 0 to 5, no case matches and the scarves keep
        // their scene state.
        if (ES2.Exists (keyEs2.KeyTrail)) {
						switch (ES2.Load<int> (keyEs2.KeyTrail)) {
					case 0:
						SlelectScarfFc (0);
						break;
					case 1:
						SlelectScarfFc (1);
						break;
					case 2:
						SlelectScarfFc (2);
						break;
					case 3:
						SlelectScarfFc (3);
						break;
					case 4:
						SlelectScarfFc (4);
						break;
			case 5:
				SlelectScarfFc (5);
				break;
				}
		}
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    void SlelectScarfFc(int Num)
    {
        // All are hidden first so exactly one ends up active; Num must be a valid ScarfNinja
        // index.
        for (int i = 0; i < ScarfNinja.Length; i++)
        {
            ScarfNinja[i].gameObject.SetActive(false);
        } 
        ScarfNinja[Num].gameObject.SetActive(true);
    }
}
