/*
 * Records when the app goes to the background. When it returns, it looks for a loaded scene whose
 * name starts with "Main". If more than two hours have passed since the pause, it calls
 * SceneLoadManager.ToStart to go back to the start scene. Only the first matching scene is
 * checked, and nothing happens if no such scene is loaded.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseCheckResetLogin : MonoBehaviour
{
    /// <summary> 
    /// 后台暂停时间 
    /// </summary> 
    public DateTime pauseTime;

    /// <summary> 
    /// 当从后台切换到前台 
    /// </summary> 
    /// <param name="pause">Pause.</param> 
    public void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            pauseTime = DateTime.Now;
        }
        else
        {
            int sceneCount = SceneManager.sceneCount;
            for (int i = 0; i < sceneCount; i++)
            {
                Scene scene = SceneManager.GetSceneAt(i);
                if (scene.name.StartsWith("Main"))
                {
                    // For example, a pause of 2 hours 1 minute triggers the reset, but a pause of
                    // 1 hour 59 minutes does not.
                    TimeSpan subTimeSpan = new TimeSpan(2, 0, 0);
                    if (DateTime.Now - pauseTime > subTimeSpan)
                    {
                        // If no pause was recorded, pauseTime is still DateTime.MinValue, so the
                        // gap always exceeds two hours.
                        ASingletonObject<SceneLoadManager>.Instance.ToStart();
                    }

                    break;
                }
            }
        }
    }
}
