/*
 * Loads remote media into UI elements and saves downloads to disk, all as coroutines the caller
 * must start. For each list entry, an element with a DisplayUGUI streams the URL as video, and any
 * other element gets the downloaded bytes as a RawImage texture. DownImgs waits for each entry
 * before starting the next. DownAFile reports progress every frame and signals completion through
 * a callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DownFileManager : ASingletonObject<DownFileManager>
{
    public string savePath;

    /// <summary>
    /// urlTitle is prefixed to each URL. action gets the index after every entry, skipped ones
    /// included, so it can count finished items.
    /// </summary>
    public IEnumerator DownImgs(List<OneImageOrVideoUrl> oneImageOrVideoUrls, bool isGet = true, Action<int> action = null, string urlTitle = null)
    {
        for (int i = 0; i < oneImageOrVideoUrls.Count; i++)
        {
            DisplayUGUI videoPlayer = oneImageOrVideoUrls[i].objImage.GetComponent<DisplayUGUI>();
            // An entry whose URL is empty or equals this one fixed literal is not loaded, but it
            // is still reported to action.
            if (!String.IsNullOrEmpty(oneImageOrVideoUrls[i].url) && oneImageOrVideoUrls[i].url != "https://storage.sample-files.example")
            {
                yield return DownloadImage(videoPlayer, urlTitle + oneImageOrVideoUrls[i].url, isGet, oneImageOrVideoUrls[i].objImage.GetComponent<RawImage>());
            }
            if (action != null)
            {
                action(i);
            }
        }
    }
    
    /// <summary>
    /// When isGet is false, only a video is closed and a RawImage is left as is. When there is no
    /// DisplayUGUI, rawImage must be non-null because its texture is assigned.
    /// </summary>
    public IEnumerator DownloadImage(DisplayUGUI displayUGUI,string url,bool isGet = true,RawImage rawImage = null)
    {
        if (url == null)
        {
            yield break;
        }
        if (isGet)
        {
            if (displayUGUI != null)
            {
                displayUGUI.AudioMuted = false;
                displayUGUI.Play();
                displayUGUI.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, url, false);
            }
            else
            {
                WWW www = null;
                // The finally block releases the WWW after the texture is taken, and also if the
                // enumerator is disposed before the download ends.
                try
                {
                    www = new WWW(url);
                    while (!www.isDone)
                    {
                        yield return null;
                    }

                    rawImage.texture = www.texture;
                }
                finally
                {
                    if (www != null)
                    {
                        www.Dispose();
                    }
                }
            }
        }
        else
        {
            if (displayUGUI != null)
            {
                displayUGUI.CloseVideo();
            }
        }
    }
    public IEnumerator DownAFile(string url, string savePath, Action<float> actionProgress = null, Action actionOver=null)
    {
        // A single WaitForEndOfFrame is reused for every frame of the wait.
        WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
        using (WWW w = new WWW(url))
        {
            while (!w.isDone)
            {
                if (actionProgress != null)
                {
                    // Progress runs from 0 to 1, but the loop exits as soon as isDone is true, so
                    // a final value of 1 is not passed on here.
                    actionProgress(w.progress);
                }
                yield return waitForEndOfFrame;
            }
            if (!String.IsNullOrEmpty(w.error))
            {
                Debug.Log(w.error);
            }
            else
            {
                FileUtilsTable.WriteAllBytes(savePath, w.bytes);
            }
        }
        // This runs whether the download failed or the file was written, and only after the WWW is
        // disposed.
        if (actionOver != null)
        {
            actionOver();
        }
    }
}
