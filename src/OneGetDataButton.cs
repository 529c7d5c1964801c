using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only one per object, so a click sends a single report to CanvasDesign.
/// </summary>
[DisallowMultipleComponent]
public class OneGetDataButton : OneGetDatsButton
{
    
    // Start is called before the first frame update
    public void Start()
    {
       
        GetComponent<Button>().onClick.AddListener((delegate
        {
            CanvasDesign.Instance.OnOneGetDataButtonClick(this);
        }));
        
    }
}
