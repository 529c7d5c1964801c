/*
 * Holds two lookup keys and two category IDs for a button; -1 marks an unset ID.
 */
using UnityEngine;

public class OneGetDatsButton : MonoBehaviour {

    public string key;
    public string smallKey;
    public int oneId=-1;
    public int twoId = -1;
}
