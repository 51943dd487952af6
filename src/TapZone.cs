/*
 * Moves a MoveObject on every third tap and adds 1 money each time the move completes. It also
 * treats an upward swipe as a request for the dog's salto animation.
 */
using UnityEngine;

public class TapZone : MonoBehaviour
{
    int counter = 0;
    public MoveObject moveObject;
    Vector3 tempPos;
    void Start()
    {
        moveObject.OnMoveComplete = () => { PlayerData.instance.AddMoney(1);};
    }

    public void OnTap()
    {
        // Taps 1 and 2 only count up; tap 3 resets the counter and calls Move.
        counter++;
        if (counter % 3 == 0)
        {
            counter = 0;
            moveObject.Move();
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            tempPos = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Rise in screen pixels from press to release: 80 passes and 60 does not. The isStay
            // animator bool must also be set and the dog must be on its start place.
            if (Input.mousePosition.y - tempPos.y > 70&&MainController.instance.characterControl.animator.GetBool("isStay")&& MainController.instance.characterControl.isDogOnStartPlace)
            {
                MainController.instance.characterControl.SetSaltoAnimation();
            }
            tempPos = Vector3.zero;
        }
    }
}
