/*
 * Empty component with no fields or logic, usable only as a marker on objects.
 */
using UnityEngine;

public class DrawLine : MonoBehaviour {
}
