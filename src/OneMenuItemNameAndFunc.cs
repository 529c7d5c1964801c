/*
 * Menu entry pairing a label with a UnityAction; a default value has a null action.
 */
using UnityEngine.Events;

public struct OneMenuItemNameAndFunc{
    public string name;
    public UnityAction action;
}
