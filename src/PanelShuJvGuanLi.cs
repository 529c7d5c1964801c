/*
 * Backs up the folder at backPath into one uncompressed zip file with a .dat extension, and
 * restores such a file back into that folder. Each button opens a file dialog and then starts a
 * coroutine. The coroutine shows the wait panel, sets SharpZipLib's default code page to GB2312,
 * runs the zip or unzip step synchronously, waits two seconds, and then shows a prompt. backPath
 * is the shared state: Start turns it into a full path, so both buttons depend on Start having run
 * first. While extracting, UnZipFile skips any entry whose target would fall outside that folder.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using SFB;
using UnityEngine;
using UnityEngine.UI;

public class PanelShuJvGuanLi : APanelUniversal
{
    public override void Start()
    {
        base.Start();
        // The inspector value is appended to the streaming assets path, so from here on backPath
        // is both the backup source and the restore target.
        this.backPath = ASingletonObject<AddressData>.Instance.streamingAssetsPath + this.backPath;
        this.btnBeiFen.onClick.AddListener(this.OnClickBtnBeiFen);
        this.btnHuiFu.onClick.AddListener(this.OnClickBtnHuiFu);
    }

    public void OnClickBtnHuiFu()
    {
        ExtensionFilter[] extensions = new ExtensionFilter[]
        {
            new ExtensionFilter("汇美数据文件", new string[]
            {
                "dat"
            })
        };
        string file = Tools.SelectOneFile("选择汇美数据文件", extensions, 0f);
        if (!string.IsNullOrEmpty(file))
        {
            Debug.Log(file);
            // Only the file name is checked, against the same prefix that OnClickBtnBeiFen puts
            // into its default name, so a renamed backup is rejected.
            if (!Path.GetFileName(file).StartsWith("汇美软件的数据备份"))
            {
                ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("您选择的不是汇美数据备份", null, null, null, true);
                return;
            }
            base.StartCoroutine(this.OnHuiFuData(file));
        }
    }

    public void OnClickBtnBeiFen()
    {
        // An empty folder leaves nothing to back up, so the user is told and no dialog opens; the
        // folder must already exist, or DirectoryInfo throws here.
        if (new DirectoryInfo(this.backPath).GetFiles().Length + new DirectoryInfo(this.backPath).GetDirectories().Length == 0)
        {
            ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("您没有上传本地图片和视频", null, null, null, true);
            return;
        }
        ExtensionFilter[] extensions = new ExtensionFilter[]
        {
            new ExtensionFilter("汇美数据文件", new string[]
            {
                "dat"
            })
        };
        DateTime now = DateTime.Now;
        // The default name is the restore prefix plus the current year, month and day without zero
        // padding; an empty result means the dialog was cancelled.
        string file = StandaloneFileBrowser.SaveFilePanel("选择备份数据的保存位置", string.Empty, string.Format("汇美软件的数据备份_{0}年{1}月{2}日", now.Year, now.Month, now.Day), extensions);
        if (!string.IsNullOrEmpty(file))
        {
            base.StartCoroutine(this.OnBackData(file));
        }
    }

    public IEnumerator OnHuiFuData(string s)
    {
        string path = s.Replace('\\', '/');
        Debug.Log(string.Format("恢复备份：{0}", path));
        ASingletonObject<CanvasShow>.Instance.panelWait.Show();
        ASingletonObject<CanvasShow>.Instance.panelWait.text.text = "正在恢复数据中...";
        // This is a process-wide SharpZipLib setting, set before the entry names are read so that
        // names stored as GB2312 decode the way they were written.
        ZipConstants.DefaultCodePage = Encoding.GetEncoding("gb2312").CodePage;
        string msg = string.Empty;
        // Extraction runs synchronously inside this frame. Its return value is discarded, and msg
        // is only logged, so the completion prompt below appears on success and on failure alike.
        UnZipFile(path, this.backPath, ref msg);
        Debug.Log(msg);
        // The work is already done at this point; the two waits only keep the wait panel on screen
        // for about two seconds.
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(1f);
        ASingletonObject<CanvasShow>.Instance.panelWait.text.text = string.Empty;
        ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
        ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("恢复已完成！", null, null, null, true);
    }

    public IEnumerator OnBackData(string s)
    {
        string path = s.Replace('\\', '/');
        Debug.Log(string.Format("备份保存位置：{0}", path));
        ASingletonObject<CanvasShow>.Instance.panelWait.Show();
        ASingletonObject<CanvasShow>.Instance.panelWait.text.text = "正在备份数据中...";
        ZipConstants.DefaultCodePage = Encoding.GetEncoding("gb2312").CodePage;
        PanelShuJvGuanLi.CreateZip(this.backPath, path);
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(1f);
        ASingletonObject<CanvasShow>.Instance.panelWait.text.text = string.Empty;
        ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
        // Opens the folder that holds the new backup in the operating system's file browser.
        System.Diagnostics.Process.Start(Path.GetDirectoryName(path));
        ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("备份已完成！", null, null, null, true);
    }

    public static void CreateZip(string sourceFilePath, string destinationZipFilePath)
    {
        // The trailing separator makes subIndex cut it off as well. For a source of root\ (5
        // characters), the file root\img\a.png is stored as img\a.png.
        if (sourceFilePath[sourceFilePath.Length - 1] != Path.DirectorySeparatorChar)
        {
            sourceFilePath += Path.DirectorySeparatorChar;
        }
        ZipOutputStream zipOutputStream = new ZipOutputStream(File.Create(destinationZipFilePath));
        // Level 0 stores the files without compressing them.
        zipOutputStream.SetLevel(0);
        try
        {
            PanelShuJvGuanLi.CreateZipFiles(sourceFilePath, zipOutputStream, sourceFilePath.Length);
            // Finish writes the zip's closing directory; the finally block closes the file even
            // when writing throws.
            zipOutputStream.Finish();
        }
        finally
        {
            zipOutputStream.Close();
        }
    }

    /// <summary>
    /// Walks the tree depth first. subIndex stays the length of the top-level root through every
    /// level of recursion, so entry names keep their full subfolder path.
    /// </summary>
    public static void CreateZipFiles(string sourceFilePath, ZipOutputStream zipStream, int subIndex)
    {
        ICSharpCode.SharpZipLib.Checksum.Crc32 crc = new ICSharpCode.SharpZipLib.Checksum.Crc32();
        string[] fileSystemEntries = Directory.GetFileSystemEntries(sourceFilePath);
        foreach (string entryPath in fileSystemEntries)
        {
            if (Directory.Exists(entryPath))
            {
                PanelShuJvGuanLi.CreateZipFiles(entryPath, zipStream, subIndex);
            }
            else
            {
                FileStream fileStream = File.OpenRead(entryPath);
                // Each file is read whole into memory, because the CRC and the size must be set on
                // the entry before it is put.
                byte[] bytes = new byte[fileStream.Length];
                fileStream.Read(bytes, 0, bytes.Length);
                ZipEntry zipEntry = new ZipEntry(entryPath.Substring(subIndex))
                {
                    DateTime = DateTime.Now,
                    Size = fileStream.Length
                };
                fileStream.Close();
                // One Crc32 is shared by every file in this loop, so it is reset before each file.
                crc.Reset();
                crc.Update(bytes);
                zipEntry.Crc = crc.Value;
                zipStream.PutNextEntry(zipEntry);
                zipStream.Write(bytes, 0, bytes.Length);
            }
        }
    }

    /// <summary>
    /// Returns the name of the last file found at the archive's top level, or "1;" plus the
    /// exception message on failure; msg receives a readable outcome either way.
    /// </summary>
    public string UnZipFile(string TargetFile, string fileDir, ref string msg)
    {
        string rootFile = string.Empty;
        string result;
        ZipInputStream zipInputStream = null;
        FileStream fileStream = null;
        try
        {
            zipInputStream = new ZipInputStream(File.OpenRead(TargetFile.Trim()));
            string directory = fileDir;
            string rootDir = string.Empty;
            ZipEntry zipEntry;
            while ((zipEntry = zipInputStream.GetNextEntry()) != null)
            {
                // First check, on the raw entry name joined to fileDir, so that names climbing out
                // with ".." are skipped before any directory is created.
                if (!PanelShuJvGuanLi.IsInsideFolder(fileDir, fileDir + "/" + zipEntry.Name))
                {
                    continue;
                }
                // rootDir is the entry's directory. When it contains "/", it is cut just after the
                // first one, so img/sub becomes img/.
                rootDir = Path.GetDirectoryName(zipEntry.Name);
                if (rootDir.IndexOf("/") >= 0)
                {
                    rootDir = rootDir.Substring(0, rootDir.IndexOf("/") + 1);
                }
                string dirName = Path.GetDirectoryName(zipEntry.Name);
                string fileName = Path.GetFileName(zipEntry.Name);
                if (dirName != string.Empty)
                {
                    directory = fileDir + "/" + dirName;
                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }
                }
                else if (fileName != string.Empty)
                {
                    directory = fileDir;
                    rootFile = fileName;
                }
                // This matches when the directory has no "/" to cut; for a top-level file both
                // values are empty, so directory becomes fileDir followed by a slash.
                if (dirName == rootDir)
                {
                    directory = fileDir + "/" + rootDir;
                }
                if (fileName != string.Empty)
                {
                    // The target is checked again, as the file is written under directory.
                    if (!PanelShuJvGuanLi.IsInsideFolder(fileDir, directory + "/" + fileName))
                    {
                        continue;
                    }
                    // File.Create overwrites an existing file of the same name.
                    fileStream = File.Create(directory + "/" + fileName);
                    byte[] data = new byte[2048];
                    int size;
                    // The entry is copied in 2048-byte chunks until Read returns 0 at the end of
                    // the current entry.
                    while ((size = zipInputStream.Read(data, 0, data.Length)) > 0)
                    {
                        fileStream.Write(data, 0, size);
                    }
                    fileStream.Close();
                }
            }
            zipInputStream.Close();
            msg = "解压成功！";
            result = rootFile;
        }
        catch (Exception ex)
        {
            // Either stream can still be null, depending on where the exception was thrown.
            fileStream?.Close();
            zipInputStream?.Close();
            msg = "解压失败，原因：" + ex.Message;
            result = "1;" + ex.Message;
        }
        return result;
    }

    /// <summary>
    /// Resolves both paths to full form and compares them by prefix, ignoring case. The root always
    /// ends in a separator, so for folder /d/back the path /d/backup/x returns false.
    /// </summary>
    private static bool IsInsideFolder(string folder, string path)
    {
        string root = Path.GetFullPath(folder + "/");
        if (root[root.Length - 1] != Path.DirectorySeparatorChar && root[root.Length - 1] != Path.AltDirectorySeparatorChar)
        {
            root += Path.DirectorySeparatorChar;
        }
        return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }

    public Button btnBeiFen;

    public Button btnHuiFu;

    /// <summary>
    /// Set in the inspector as a path relative to the streaming assets path; Start replaces it with
    /// the combined full path.
    /// </summary>
    public string backPath;
}
