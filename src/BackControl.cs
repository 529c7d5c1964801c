/*
 * Empty MonoBehaviour marked for xLua hotfix, with no fields or logic.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using XLua;

[Hotfix]
public class BackControl : MonoBehaviour {

}
