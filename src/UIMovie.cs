using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using RenderHeads.Media.AVProVideo;
public class UIMovie : ShowHideObject {
    public string movieFile;
    private RenderHeads.Media.AVProVideo.MediaPlayer player;
    public UIMovie()
    {
        movieFile = string.Empty;
    }
    public void LoadMovie()
    {
        StartCoroutine(Load());
    }
        public System.Collections.IEnumerator Load()
    {
        // A relative movieFile resolves against the process working directory; the request takes a file URL.
        string url = "file://" + new FileInfo(movieFile).FullName;

        using (WWW www = new WWW(url))
        {
            // Waits until the request completes; leaving the using block then disposes it.
            yield return www;
        }
    }
}
