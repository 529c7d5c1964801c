/*
 * Keeps the screen awake at quality level index 5, frees unused assets and forces garbage
 * collection every 60 seconds, and on non-Windows platforms turns a quit request into a return to
 * the main scene or a confirm dialog; there, only RealQuit lets the app actually close.
 */
using System;
using UnityEngine;

//******************* 文件名：GameManager.cs *******************//
//******************* 最后更新：2020.3.20 *******************//
//******************* 备  注：游戏控制管理，图像、声音管理 *******************//
/// <summary>
/// 游戏控制管理，图像、声音管理
/// </summary>
public class GameManager : ASingletonObject<GameManager>
{
    private bool isQuit;

    public void Start()
    {
        QualitySettings.SetQualityLevel(5);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        //每60秒剥离一次当前未使用的资源
        InvokeRepeating("ImmediatelyCleanMemory", 60, 60);
    }

    public void CleanMemory(int wait)
    {
        // Adds one clean-up after wait seconds on top of the repeating one.
        Invoke("ImmediatelyCleanMemory", wait);
    }

    public void ImmediatelyCleanMemory()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
        Debug.Log("清理内存");
    }

    public void RealQuit()
    {
        // Must be set before Quit so OnApplicationQuit does not cancel this quit.
        isQuit = true;
        Quit();
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void OnApplicationQuit()
    {
        CancelInvoke();
        if (!isQuit && Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.WindowsPlayer)
        {
            Application.CancelQuit();
            if (ASingletonObject<CanvasDesign>.Instance)
                ASingletonObject<CanvasDesign>.Instance.ToMainScene();
            else
                ASingletonObject<CanvasShow>.Instance.panelSelect.OnShow("亲，是否要退出？", RealQuit, null, "退出", "不退出");
        }
    }
}
