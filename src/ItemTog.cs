/*
 * Shows tiShi while the pointer hovers over btnPlay and hides it when the pointer leaves, using
 * event-trigger listeners added at start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class ItemTog : MonoBehaviour
{
    public Button btnPlay;
    public GameObject tiShi;

	// Use this for initialization
	void Start()
	{
        btnPlay.AddTriggersListener(EventTriggerType.PointerEnter, e =>
        {
            tiShi.SetActive(true);
        });
        btnPlay.AddTriggersListener(EventTriggerType.PointerExit, e =>
        {
            tiShi.SetActive(false);
        });
    }
}
