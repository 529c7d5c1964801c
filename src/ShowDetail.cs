/*
 * Declares an empty MonoBehaviour with no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShowDetail : MonoBehaviour
{
    
}
