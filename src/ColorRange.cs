/*
 * Holds an inspector-set array of colors on a ShowHideObject component.
 */
using UnityEngine;

public class ColorRange : ShowHideObject {
    public Color[] cols;
}
