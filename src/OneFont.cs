/*
 * Serializable pair of a name and a Unity Font.
 */
using System;
using UnityEngine;

[Serializable]
public struct OneFont
{
    public string name;
    public Font font;
}
