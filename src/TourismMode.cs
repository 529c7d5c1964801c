/*
 * Declares an empty MonoBehaviour component with no fields or behavior of its own.
 */
using LitJson;
using System;
using XLua;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Object = UnityEngine.Object;

public class TourismMode : MonoBehaviour
{
}
