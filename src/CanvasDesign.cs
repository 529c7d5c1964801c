/*
 * Sets up the right-click design UI. Every button in isVipFunctions opens the VIP prompt. If the
 * NetProbably singleton exists, Start requests id data and hands it to OnGetOneGetDatsIds, which
 * gives each child OneGetDatsButton its numeric ids by matching its key and smallKey against
 * "name" fields in the response. Data-button clicks are logged and then passed on to the left
 * design panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using RenderHeads.Media.AVProVideo;
using SimpleFileBrowser;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

//右键UI界面管理器
public class CanvasDesign : ASingletonObject<CanvasDesign>
{
    public PanelDesign panelDesign;
    public PanelZhiNengSheJi panelZhiNengSheJi;
    public List<UnityEngine.UI.Button> isVipFunctions;//检查功能是否为Vip
    // Start is called before the first frame update
    public IEnumerator Start()
    {
        // Every listed button gets the same listener, so any of them shows the VIP prompt; an
        // empty list adds nothing.
        for (int i = 0; i < isVipFunctions.Count; i++)
        {
            isVipFunctions[i].onClick.AddListener(IsVipFunction);
        }
        //获得信息
        if (ASingletonObject<NetProbably>.Instance)
        {
            // Start waits for the request to finish. Without the NetProbably instance, no ids are
            // assigned here.
            yield return ASingletonObject<NetProbably>.Instance.GetOneGetDatsIds(OnGetOneGetDatsIds);
        }
    }

    public void OnGetOneGetDatsIds(JsonData jd)
    {
        JsonData data = jd["data"];
        // Passing true includes inactive children, so hidden buttons also get their ids.
        OneGetDatsButton[] oneGetDatsButton = GetComponentsInChildren<OneGetDatsButton>(true);
        for (int i = 0; i < data.Count; i++)
        {
            for (int j = 0; j < oneGetDatsButton.Length; j++)
            {
                // For example, a data entry
                // {"name":"A","value":"12","son":[{"name":"b","value":"3"}]} gives a button with
                // key "A" and smallKey "b" oneId 12 and twoId 3.
                if (oneGetDatsButton[j].key.Equals(data[i]["name"].ToString()))
                {
                    string id = data[i]["value"].ToString();
                    // A value that is not an integer leaves oneId as it was.
                    if (int.TryParse(id, out int result))
                    {
                        oneGetDatsButton[j].oneId = result;
                    }

                    if (!string.IsNullOrEmpty(oneGetDatsButton[j].smallKey))
                    {
                        JsonData smallKeyData = data[i]["son"];
                        // The break stops at the first matching child whose value parses as an
                        // integer; a match with a non-numeric value keeps the search going.
                        for (int k = 0; k < smallKeyData.Count; k++)
                        {
                            if (oneGetDatsButton[j].smallKey
                                .Equals(smallKeyData[k]["name"].ToString()))
                            {
                                string sid = smallKeyData[k]["value"].ToString();
                                if (int.TryParse(sid, out result))
                                {
                                    oneGetDatsButton[j].twoId = result;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the first child, inactive ones included, whose key and smallKey both equal the
    /// arguments by exact string comparison, or null if none does.
    /// </summary>
    public OneGetDatsButton GetOneGetDatsButton(string key,string smallKey)
    {
        OneGetDatsButton[] oneGetDatsButton = GetComponentsInChildren<OneGetDatsButton>(true);
        for (int k = 0; k < oneGetDatsButton.Length; k++)
        {
            if (oneGetDatsButton[k].key == key&& oneGetDatsButton[k].smallKey == smallKey)
            {
                return oneGetDatsButton[k];
            }
        }
        return null;
    }

    /// <summary>
    /// 是否在体验模式中
    /// </summary>
    public void IsVipFunction()
    {
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelDesignVIPFunctionPrompt.Show();
    }

    public void OnOneGetDataButtonClick(OneGetDataButton one)
    {
        // Writes key, smallKey, oneId and twoId, separated by tabs, before forwarding the click.
        Debug.Log(one.key+'\t'+one.smallKey+'\t'+one.oneId+'\t'+one.twoId);
        panelDesign.panelDesignLeft.OnOneGetDataButtonClick(one);
    }

    public void ToMainScene()
    {
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelDesignExperienceOver.Show();
    }
}
