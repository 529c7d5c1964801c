/*
 * Tags a GameObject with a group name; it holds data only.
 */
using UnityEngine;

public class GroupConnection : MonoBehaviour
{
     public string groupName;
}
