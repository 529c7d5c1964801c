/*
 * Spins its object every frame around axis at speed degrees per second in the chosen space.
 */
using UnityEngine;

public class ZiZhuan : ShowHideObject
{
    public float speed;
    public Vector3 axis= Vector3.up;
    public Space space=Space.Self;
    public virtual void Update()
    {
        transform.Rotate(axis, Time.deltaTime * speed, space);
    }
}
