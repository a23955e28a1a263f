/*
 * Moves a platform vertically between StartPos at the top and EndPos at the bottom, with separate
 * up and down speeds. At rest the MoveDown type sits at EndPos and the MoveUp type at StartPos; a
 * Ninja-tagged rider is parented to the platform and sends it to the other end, and leaving sends
 * it back. CheckMove runs after each step and stops and snaps the platform at either bound.
 */
using UnityEngine;

public class ElevatorDown : MonoBehaviour {
    public TypeElevator _typeElevator;

    public bool isMove;
    public bool isMoveDown;

    public Transform StartPos;
    public Transform EndPos;

    public float speedUp;
    public float speedDown;

    void Start() {
        isMove = true;
    if(_typeElevator == TypeElevator.MoveDown){
            isMoveDown = true;
        }else{
            isMoveDown = false;
        } 
    }

    void Update() {
        if (isMove)
        {
            if (isMoveDown)
            {
                transform.Translate(Vector3.down * speedDown * Time.deltaTime);
            }
            else
            {
                transform.Translate(Vector3.up * speedUp * Time.deltaTime);
            }
        }
        CheckMove();
    }

    void OnTriggerEnter2D(Collider2D other){
        if(other.gameObject.tag == "Ninja"){

            // Parenting makes the rider follow the platform's Translate.
            other.gameObject.transform.SetParent(this.gameObject.transform);
            if (_typeElevator == TypeElevator.MoveDown)
            {
                isMoveDown = false;
            }

            if (_typeElevator == TypeElevator.MoveUp)
            {
                isMoveDown = true;
            }
            isMove = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Ninja")
        {
           
            other.gameObject.transform.SetParent(null);
            if (_typeElevator == TypeElevator.MoveDown)
            {
                isMoveDown = true;
            }
            else
            {
                isMoveDown = false;
            }
            isMove = true;
        }
    }

    public void CheckMove(){
        // StartPos must be above EndPos for these checks to work; the snap copies the full
        // position, so x and z jump to the marker too.
        if(this.transform.position.y >= StartPos.position.y){
            isMove = false;
            this.transform.position = StartPos.position;
        }

        if (this.transform.position.y <= EndPos.position.y)
        {
            isMove = false;
            this.transform.position = EndPos.position;
        }
    }
}
