/*
 * Each frame, not scaled by time, shifts the object by (0.06, 0.05, 0) × speed, reversing once x
 * passes 100 and again once x drops below 0.
 */
using UnityEngine;

/// <summary>
/// 场景灯光流动动画
/// </summary>
public class FLightAnimation : MonoBehaviour {

	public float speed = 0.5f;
	public int a;

	// Update is called once per frame
	void Update () {
        if (a == 0)
        {
            transform.position = transform.position + new Vector3(0.06f, 0.05f, 0) * speed;
        }
        else
        {
            transform.position = transform.position - new Vector3(0.06f, 0.05f, 0) * speed;
        }

        if (transform.position.x > 100)
        {
            a = 1;
        }

        if (transform.position.x < 0)
        {
            a = 0;
        }
    }
}
