/*
 * Rotates the object back and forth between the Euler angles begin and end by advancing a
 * normalized time by speed each frame.
 */
using UnityEngine;

public class LightAni : ShowHideObject {
    public Vector3 begin;
    public Vector3 end;
    public float speed = 1;
    private float time;
    public bool loop;

    private void Start() {
        // A speed of 1 or more is reset to 0.5, so one sweep always lasts more than one second (2
        // seconds after the reset).
        if (speed >= 1) {
            speed = 0.5f;
        }
    }
    private void Update() {
        //begin里面是起始角度，end里面是结束角度
        time += Time.deltaTime * speed;
        transform.localEulerAngles = Vector3.Lerp(begin, end, time);
        // Past 1 the time restarts at 0; without loop the endpoints swap so the next sweep runs
        // back, while with loop it jumps back to begin.
        if (time > 1) {
            time = 0;
            if (loop==false) {
                Vector3 temp = end;
                end = begin;
                begin = temp;
            }
        }
        
    }
}
