/*
 * At startup, reads the available disk space and, if it is at or below checkSpace, offers through
 * a select panel to delete every file in the Temp/WhileWatching folder under the streaming assets
 * path. The object destroys itself once either prompt callback runs, or at once when no prompt is
 * needed.
 */
using System.IO;
using SimpleDiskUtils;
using UnityEngine;

public class DetectionSpaceHint : ShowHideObject
{
    public float checkSpace = 1.5f;

    public void Start()
    {
        bool isWindow = false;
        float freeSpaceMb = 0;

        //SimpleDiskUtils
        freeSpaceMb = DiskUtils.CheckAvailableSpace(true) / 1024f;

        Debug.Log("剩余空间：" + freeSpaceMb);
        // A reading of exactly zero skips the whole check, and Dispose is not called in that case,
        // so the object stays alive.
        if (freeSpaceMb != 0)
        {
            if (freeSpaceMb <= checkSpace)
            {
                FileInfo[] fileInfos = new DirectoryInfo(AddressData.Instance.streamingAssetsPath + @"/Temp/WhileWatching").GetFiles();//获取目标目录中的文件集
                Debug.Log(string.Format("该清理了，文件数量：{0}", fileInfos.Length));
                // An empty cache folder needs no prompt, so isWindow stays false and the object is
                // disposed below.
                if (fileInfos.Length != 0)//有缓存文件
                {
                    isWindow = true;
                    CanvasShow.Instance.panelSelect.OnShow("检测到您的存储空间过低\n是否清理本软件缓存？", delegate {
                        for (int i = 0; i < fileInfos.Length; i++)
                        {
                            fileInfos[i].Delete();
                        }
                        CanvasShow.Instance.panelTiShi.TiShi("清理完成！");
                        Dispose();
                    }, Dispose);
                }
            }
            if (!isWindow)
            {
                Dispose();
            }
        }
    }
    public void Dispose()
    {
        Destroy(gameObject);
    }
}
