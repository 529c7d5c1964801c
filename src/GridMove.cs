/*
 * On each enable, places this object 0.05 units above the local position of the object named
 * MainScene.
 */
using UnityEngine;
using XLua;

[Hotfix]
public class GridMove : MonoBehaviour {
    GameObject mainScene;

    private void OnEnable() {
        mainScene = GameObject.Find("MainScene");
        this.gameObject.transform.localPosition = mainScene.transform.localPosition + new Vector3(0, 0.05f, 0);
    }
}
