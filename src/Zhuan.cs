/*
 * Spins the object about axis v by speed degrees per second.
 */
using UnityEngine;
using XLua;

[Hotfix]
public class Zhuan : MonoBehaviour {
    public float speed = 20f;
    public Vector3 v = Vector3.forward;
    public void Update() {
        transform.Rotate(v, speed * Time.deltaTime);
    }
}
