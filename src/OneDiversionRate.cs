/*
 * Serializable width, height and fullscreen flag.
 */
using UnityEngine;

[System.Serializable]
public struct OneDiversionRate
{
    public int width;
    public int height;
    public bool fullscreen;
}
