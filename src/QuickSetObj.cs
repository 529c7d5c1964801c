/*
 * Holds a quick-set type and three GameObject point lists named 6, 8 and 10.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class QuickSetObj : MonoBehaviour
{
    public List<GameObject> listpoint6;
    public List<GameObject> listpoint8;
    public List<GameObject> listpoint10;
    public ObjectData.QuickSetType type;
}
