using System;
using UnityEngine;
using Dev90Lib.Observer;
using Object = UnityEngine.Object;

public class CheckPoinControl : MonoBehaviour
{
    public GameObject efectRotate;

    // Use this for initialization
    void Start()
    {
        // Only an object named exactly StartPospoin shows its effect from the start. Others wait
        // for ShowEfect.
        if (gameObject.name != "StartPospoin")
        {
            efectRotate.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void ShowEfect() {
        efectRotate.SetActive(true);
    }

}
