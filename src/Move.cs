/*
 * Moves and turns the object each frame from SimpleInput axes, keeping its height at the starting
 * y.
 */
using UnityEngine;
using XLua;

[Hotfix]
public class Move : ShowHideObject
{
    public float minimumY = -60F;
    public float maximumY = 60F;
    public float moveSpeed = 0.3f;
    public float sensitivity = 0.8f;
    /// <summary>
    /// Pitch is held in its own field so the clamp works on a signed value rather than on wrapped
    /// euler angles.
    /// </summary>
    public float rotY = 0F;
    public const string horizontalAxis = "Horizontal";
    public const string verticalAxis = "Vertical";
    public const string turnHAxis = "TurnH";
    public const string turnVAxis = "TurnV";

    public float inputHorizontal;
    public float inputVertical;
    public float turnHAxisV;
    public float turnVAxisV;

    public Vector3 posInit;
    // Use this for initialization
    public void Start()
    {
        posInit = transform.position;
    }

    public void LateUpdate()
    {
        //控制角色移动
        inputHorizontal = SimpleInput.GetAxis(horizontalAxis);
        inputVertical = SimpleInput.GetAxis(verticalAxis);
        if (inputHorizontal != 0 || inputVertical != 0)
        {
            // Local-space step scaled by moveSpeed per frame, so movement follows facing.
            transform.Translate(new Vector3(inputHorizontal, 0, inputVertical) * moveSpeed);
            Vector3 pos = transform.position;
            // Height forced back to the start value, which keeps the object on its initial plane
            // even when pitched.
            pos.y = posInit.y;
            transform.position = pos;
        }
        //控制画面上下左右旋转
        turnHAxisV = SimpleInput.GetAxis(turnHAxis);
        turnVAxisV = SimpleInput.GetAxis(turnVAxis);
        if (turnHAxisV != 0 || turnVAxisV != 0)
        {
            float rotX = transform.localEulerAngles.y + turnHAxisV * sensitivity;
            rotY += turnVAxisV * sensitivity;
            // Accumulated pitch clamped, e.g. 55 + 10 × 0.8 = 63 becomes 60; it is negated below
            // so the X angle is -60.
            rotY = Mathf.Clamp(rotY, minimumY, maximumY);
            transform.localEulerAngles = new Vector3(-rotY, rotX, 0);
        }
    }
}
