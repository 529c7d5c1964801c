/*
 * Static helpers covering file hashing, listing and copying, texture readback, string and time
 * conversion, file picking with a size limit, and QR code generation and reading. The only stored
 * state is an Android class handle that is created on first use and then reused. Clipboard copy
 * and the size check also show a prompt through the CanvasShow singleton's panelTiShi.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using UnityEngine;
using System.Collections;
using ZXing;
using ZXing.QrCode.Internal;
using LitJson;
using SFB;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Text.RegularExpressions;
using System.Collections.Generic;

public class Tools
{
    static AndroidJavaClass m_ajc = null;

    /// <summary> 获取md5 </summary>
    public static string GetMD5HashFromFile(string filePath)
    {
        try
        {
            FileStream file = new FileStream(filePath, FileMode.Open);
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] retval = md5.ComputeHash(file);
            file.Close();

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < retval.Length; i++)
            {
                // "x2" writes two lowercase hex digits per byte, so the 16-byte hash becomes 32
                // characters.
                sb.Append(retval[i].ToString("x2"));
            }
            return sb.ToString();
        }
        catch (Exception ex)
        {
            // Any failure, such as a missing file, is rethrown as a new Exception that carries
            // only the original message.
            throw new Exception("获取文件MD5失败，错误：" + ex.Message);
        }
    }

    //获取文件夹及其子文件夹下的所有文件
    public static List<FileInfo> GetFileInfos(DirectoryInfo dirPath)
    {
        List<FileInfo> allFile = new List<FileInfo>();

        //添加文件
        foreach (FileInfo file in dirPath.GetFiles())
        {
            allFile.Add(file);
        }

        //获取子文件夹
        foreach (DirectoryInfo dir in dirPath.GetDirectories())
        {
            // The search is depth-first: a folder's own files are listed before the files of its
            // subfolders.
            foreach (FileInfo file in GetFileInfos(dir))
            {
                allFile.Add(file);
            }
        }

        return allFile;
    }

    /// <summary>  Texture转Texture2D </summary>
    public static Texture2D TextureToTexture2D(Texture tex)
    {
        Texture2D tex2d = new Texture2D(tex.width, tex.height, TextureFormat.ARGB32, false);
        RenderTexture currentRT = RenderTexture.active;

        // Blitting into a temporary render texture works for any Texture source, and ReadPixels
        // then reads from whichever render texture is active.
        RenderTexture tmp = RenderTexture.GetTemporary(tex.width, tex.height, 32);
        Graphics.Blit(tex, tmp);

        RenderTexture.active = tmp;
        tex2d.ReadPixels(new Rect(0, 0, tmp.width, tmp.height), 0, 0);
        tex2d.Apply();
        // The previous active render texture is restored before the temporary one is released, so
        // later rendering is not redirected.
        RenderTexture.active = currentRT;
        RenderTexture.ReleaseTemporary(tmp);
        return tex2d;
    }

    /// <summary> 判断是否是Url链接 </summary>
    public static bool IsUrl(string str)
    {
        //判断是否是网址
        try
        {
            // The pattern needs http or https, at least one dot-separated host label and an
            // optional path. A null input throws inside IsMatch and lands in the catch, which
            // returns false.
            return Regex.IsMatch(str, @"^http(s)?://([\w-]+\.)+[\w-]+(/[\w- ./?%&=]*)?$");
        }
        catch (Exception)
        {
            return false;
        }
    }

    public static string MD5(string str)
    {
        // The input is trimmed before hashing. BitConverter yields "AB-CD-..." pairs, and
        // stripping the hyphens and lowercasing gives the same 32-character form as
        // GetMD5HashFromFile.
        var val = BitConverter.ToString(new MD5CryptoServiceProvider().ComputeHash(System.Text.Encoding.Default.GetBytes(str.Trim()))).Replace("-", string.Empty).ToLower();
        Debug.Log($"{str}\tMD5：{val}");
        return val;
    }

    static AndroidJavaClass AJC
    {
        get
        {
            if (m_ajc == null)
            {
                m_ajc = new AndroidJavaClass("com.yasirkula.unity.DebugConsole");
            }
            return m_ajc;

        }
    }
    /// <summary> 复制一个String值，可输入自定义提示语言 </summary>
    public static void CopyAValue(string v, string tiShi = "复制成功!", UnityAction actionOk = null)
    {
        v = v.Trim();
        // Hands the Interaction singleton's Ajo and the trimmed text to the static Java method
        // CopyText. The prompt that follows receives actionOk.
        AJC.CallStatic("CopyText", new object[] { ASingletonObject<Interaction>.Instance.Ajo, v });
        ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi(tiShi, null, null, actionOk, true);
    }


    /// <summary>
    /// 解决unicode编码，解决后中文显示不正常数据
    /// </summary>
    /// <param name="uni"></param>
    /// <returns></returns>
    public static string ToSolveTheCode(string uni)
    {
        return new Regex(@"(?i)\\[uU]([0-9a-f]{4})").Replace(uni, m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
    }

    /// <summary> 将int类型的时间转换成时间字符串 </summary>
    public static string ToTime(int timec, string format = "yyyy/MM/dd HH:mm:ss")
    {
        // int 转时间
        DateTime start = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        // timec counts seconds from the 1970 epoch after it is shifted to local time, so 86400
        // gives one day later. A negative value gives a time before the epoch.
        DateTime time = start.AddSeconds(timec);
        return time.ToString(format);
    }
    /// <summary> 判断文件是否大于指定Mb 大于返回false，小于等于返回true </summary>
    public static bool IsGreaterThan(string filePath, float size)
    {
        FileInfo file = new FileInfo(filePath);
        long fileSie = file.Length;
        // 1048576 bytes make one MB, so size 2 allows up to 2097152 bytes. A file of exactly that
        // length passes.
        if (fileSie > 1048576 * size)
        {
            ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi(string.Format("请上传{0}mb以内文件大小！", size), null, null, null, true);
            return false;
        }
        return true;
    }

    /// <summary>
    /// 选中一个文件,chickFileSize为0表示不检测，返回选中文件的地址，未选中或超出大小返回空字符串
    /// </summary>
    public static string SelectOneFile(string title, ExtensionFilter[] e, float chickFileSize = 0)
    {
        string s = string.Empty;
        // Opens a single-selection picker with no starting folder. The null and empty checks below
        // cover a cancelled dialog.
        var sss = StandaloneFileBrowser.OpenFilePanel(title, string.Empty, e, false);
        if (sss != null)
        {
            if (sss.Length > 0)
            {
                if (!string.IsNullOrEmpty(sss[0]))
                {

                    // Zero skips the size check. Any other limit routes through IsGreaterThan,
                    // which shows the prompt and returns false when the file is too large.
                    if (chickFileSize != 0)
                    {
                        if (IsGreaterThan(sss[0], chickFileSize))
                        {
                            s = sss[0];
                        }
                    }
                    else
                    {
                        s = sss[0];
                    }
                }
            }
        }
        return s;
    }


    /// <summary>
    /// 随机获取美丽的颜色
    /// </summary>
    public static Color RandomBeautifulColor()
    {
        float r = 1;
        float g = 0.5882353f;
        float b = UnityEngine.Random.Range(0.5882353f, 1);
        // One channel is always 1, one is 0.5882353 and one is random between them.
        List<float> cc = new List<float>() { r, g, b };
        List<float> rgb = new List<float>();
        for (int i = 0; i < 3; i++)
        {
            rgb.Add(cc[UnityEngine.Random.Range(0, cc.Count)]);
            // Each picked value is removed from cc, so the three values are shuffled across r, g
            // and b, for example (0.59, 1, 0.8).
            cc.Remove(rgb[i]);
        }
        return new Color(rgb[0], rgb[1], rgb[2]);

    }
    /// <summary>
    /// 文件夹 复制，但是不复制后缀为xianZhiExtension的文件
    /// sourcePath：复制文件的地方
    /// destinationPath：复制文件去的地方
    /// </summary>
    public static void CopyDirectory(string sourcePath, string destinationPath, string xianZhiExtension = null)
    {
        DirectoryInfo info = new DirectoryInfo(sourcePath);
        Directory.CreateDirectory(destinationPath);
        foreach (FileSystemInfo fsi in info.GetFileSystemInfos())
        {
            string destName = Path.Combine(destinationPath, fsi.Name);
            if (fsi is FileInfo)
            {
                if (!string.IsNullOrEmpty(xianZhiExtension))
                {
                    // This is a substring test on the extension, so "txt" and ".txt" both skip
                    // ".txt" files.
                    if (Path.GetExtension(fsi.FullName).Contains(xianZhiExtension))
                        continue;
                }
                // true overwrites an existing file at the destination.
                File.Copy(fsi.FullName, destName, true);
            }
            else
            {
                Directory.CreateDirectory(destName);
                // Subfolders are copied with null, so the extension filter only applies to files
                // directly inside sourcePath.
                CopyDirectory(fsi.FullName, destName, null);
            }
        }
    }


    /// <summary>
    /// 作用：安卓操作，解决安卓从AssetBundle文件夹中获取文件为空的问题
    /// file：要复制文件的地址
    /// savePath：复制到这个地址中去
    /// </summary>
    public static IEnumerator AndroidFromStreamingAssetsFileToPersistentDataFile(string file, string savePath)
    {
        // WWW is used because on Android, streaming assets sit inside the package and cannot be
        // read with File APIs.
        using (WWW www = new WWW(file))
        {
            yield return www;
            // The file is written only when the download has no error. An existing file at
            // savePath is deleted first, then recreated.
            if (www != null && string.IsNullOrEmpty(www.error))
            {
                if (File.Exists(savePath))
                    File.Delete(savePath);
                {
                    using FileStream stream = new FileStream(savePath, FileMode.Create);
                    stream.Write(www.bytes, 0, www.bytes.Length);
                    stream.GetAccessControl().ToString();
                    stream.Dispose();
                    stream.Close();
                }
            }
        }
    }


    /// <summary>
    /// 生成二维码 字符串转换为Image
    /// </summary>
    /// <returns></returns>
    public static Texture2D GenerateQRImage(string content, int width, int height)
    {

        // The hints ask for UTF-8 text, a one-module quiet margin and error correction level M.
        var hints = new Dictionary<ZXing.EncodeHintType, object>() {
          { ZXing.EncodeHintType.CHARACTER_SET,"UTF-8"}, {
            EncodeHintType.MARGIN, 1 },{ ZXing.EncodeHintType.ERROR_CORRECTION,
            ErrorCorrectionLevel.M} };

        var barcodeWriter = new ZXing.MultiFormatWriter();
        var bitMatrix = barcodeWriter.encode(
                content, BarcodeFormat.QR_CODE, width, height, hints
            );
        // The texture takes the encoded matrix's own size rather than the requested width and
        // height.
        var w = bitMatrix.Width;
        var h = bitMatrix.Height;
        var tex = new Texture2D(w, h);
        // x walks rows over the height and y walks columns over the width, so both the matrix and
        // SetPixel receive (column, row). Set modules become black and the rest white.
        for (int x = 0; x < h; x++)
        {
            for (int y = 0; y < w; y++)
            {
                if (bitMatrix[y, x])
                {
                    tex.SetPixel(y, x, Color.black);
                }
                else
                {
                    tex.SetPixel(y, x, Color.white);
                }
            }
        }
        // Apply uploads the pixels set above to the GPU.
        tex.Apply();

        return tex;

    }
    /// <summary>
    /// 识别二维码 将Image转字符串
    /// </summary>
    /// <returns></returns>
    public static string ShiBieQRImage(Texture2D img)
    {
        var barcodeReader = new ZXing.BarcodeReader();
        // Decodes from the flat Color32 array with the image size and returns null when no code is
        // found.
        var res = barcodeReader.Decode(img.GetPixels32(), img.width, img.height);
        if (res != null)
        {
            return res.Text;
        }
        return null;
    }
}
