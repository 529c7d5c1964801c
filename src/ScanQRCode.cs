/*
 * Shows the live camera feed through a DisplayUGUI and, once a second, tries to decode a barcode
 * from its pixels with ZXing. The first non-empty result is passed to openScene.Open on
 * CanvasSpaceOverlay, and polling then ends. Enabling the object creates and starts the camera
 * texture and the polling coroutine. Disabling it stops and destroys the texture.
 */
using System.Collections;
using UnityEngine;
using ZXing;

public class ScanQRCode : ShowHideObject
{
    private WebCamTexture webCamTexture;
    public string resultText;

    // Use this for initialization
    public void Awake()
    {
    }

    public void OnEnable()
    {
        // A result from an earlier showing is not a new scan.
        resultText = null;
        // This requests a third of the screen size, but the device may deliver a different
        // resolution.
        webCamTexture = new WebCamTexture(Screen.width / 3, Screen.height / 3);
        WebCamDevice[] devices = WebCamTexture.devices;
        // Uses the first camera in the device list, if there is one.
        if (devices.Length != 0)
        {
            webCamTexture.deviceName = devices[0].name;
        }
        // Camera frames appear on screen through the display's default texture.
        GetComponent<RenderHeads.Media.AVProVideo.DisplayUGUI>()._defaultTexture = webCamTexture;
        webCamTexture.Play();

        StartCoroutine(ScanI());
    }

    public IEnumerator ScanI()
    {
        // The loop ends only on a successful decode, so an empty result keeps polling every
        // second.
        while (true)
        {
            yield return new WaitForSeconds(1);
            Scan();
            if (string.IsNullOrEmpty(resultText) == false)
            {
                //说明扫描到了
                StartCoroutine(OnOk());
                yield break;
            }
        }
    }

    public IEnumerator OnOk()
    {
        ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.Open(resultText);
        yield break;
    }

    public void Scan()
    {
        if (webCamTexture != null)
        {
            // Until the camera delivers frames the texture reports a tiny size, so scanning waits
            // until its width exceeds 100.
            if (webCamTexture.width > 100)
            {
                resultText = Decode(webCamTexture.GetPixels32(),webCamTexture.width,webCamTexture.height);
            }
        }
    }

    public string Decode(Color32[] colors, int width, int height)
    {
        BarcodeReader reader = new BarcodeReader();
        // A null result means no code was found in this frame, and Decode then returns null.
        var result = reader.Decode(colors, width, height);
        if (result != null)
            return result.Text;
        else
            return null;
    }

    public void OnDisable()
    {
        // After the texture is stopped and destroyed, the field is cleared so that a pending Scan
        // call skips the camera.
        webCamTexture.Stop();
        Destroy(webCamTexture);
        webCamTexture = null;
    }
}
