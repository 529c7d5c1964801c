/*
 * Declares a component class that defines no members of its own.
 */
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ZXing.QrCode;

public class UIDingDan : MonoBehaviour
{
}
