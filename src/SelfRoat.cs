using UnityEngine;
using XLua;

[Hotfix]
public class SelfRoat : MonoBehaviour {

    public float speed = 5;

    // Update is called once per frame
    private void Update() {
        // Turns around the local z axis by speed degrees per second.
        transform.Rotate(new Vector3(0, 0, this.speed * Time.deltaTime));
    }
}
