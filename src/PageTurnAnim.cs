/*
 * Hides its GameObject once more than 0.4 seconds of frame time pass after each enable.
 */
using UnityEngine;

public class PageTurnAnim : MonoBehaviour
{
    private float t;
    private void OnEnable()
    {
        this.t = 0f;
    }
    private void Update()
    {
        this.t += Time.deltaTime;
        if (this.t > 0.4f)
        {
            base.gameObject.SetActive(false);
        }
    }
}
