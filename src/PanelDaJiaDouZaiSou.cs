/*
 * Builds a keyword list each time the panel is enabled: it fetches strings from the network and
 * spawns one randomly coloured button per entry under content. Clicking a button copies its
 * keyword into the main title's search input, runs OnSouSuo and hides this panel. On disable, the
 * spawned buttons are destroyed and the search input is cleared one second later.
 */
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PanelDaJiaDouZaiSou : APanelUniversal
{
    public GameObject prefabOneDaJiaSou;
    public Transform content;
    public override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(ASingletonObject<NetProbably>.Instance.GetGuanJianCi((data) =>
        {
            for (int i = 0; i < data.data.Count; i++)
            {
                // A per-iteration copy is needed because all closures share the for-loop variable
                // i, which equals data.data.Count once the loop ends, so every button would index
                // past the end.
                int ii = i;
                GameObject go = Instantiate(prefabOneDaJiaSou, content);
                go.GetComponentInChildren<Text>().text = data.data[ii];
                go.GetComponent<GFramework.RoundedImage>().color = Tools.RandomBeautifulColor();
                go.GetComponent<Button>().onClick.AddListener(() =>
                {
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelMainTitle.inputSouSuo.text = data.data[ii];
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelMainTitle.OnSouSuo();
                    Hide();
                });
            }
        }));   
    }

    public void OnDisable()
    {
        content.DestroyChinds();
        // The delayed clear runs on the overlay canvas singleton because coroutines on this panel
        // stop once its GameObject is deactivated.
        ASingletonObject<CanvasSpaceOverlay>.Instance.StartCoroutine(ClearInput());
    }
   public IEnumerator ClearInput()
    {
        yield return new WaitForSeconds(1);
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelMainTitle.inputSouSuo.text = string.Empty;
    }
}
