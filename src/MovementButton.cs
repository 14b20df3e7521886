/*
 * Drives one VirtualInput axis from a press handler. A press sets it to +1 or -1 according to
 * sign, and a release hands it back to the Unity input axis with the same name.
 */
using UnityEngine;

public class MovementButton : MonoBehaviour
{
    public VirtualInput.Axis movementAxis;		//vertical or horizontal
    public DirectionSign sign;

    private void OnPress(bool isPressed)
    {
        if(isPressed)
        {
            switch (sign)
            {
                case DirectionSign.Positive:
                    VirtualInput.SetAxis(movementAxis, 1);
                    break;
                case DirectionSign.Negative:
                    VirtualInput.SetAxis(movementAxis, -1);
                    break;
            }
        }
        else
        {
            // movementAxis.ToString() gives "Vertical" or "Horizontal", and an axis with that name
            // must be defined in the Input Manager.
            VirtualInput.SetAxis(movementAxis, Input.GetAxis(movementAxis.ToString()));
        }
    }
}
