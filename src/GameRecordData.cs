/*
 * Holds shared session settings in one lazily created instance; its constructor starts both path
 * strings empty rather than null.
 */
using UnityEngine;

public class GameRecordData
{
	private static GameRecordData _Self;

	public int mode;

	public bool ifOpenFile;

	public string filePath;

	public string fileSltPath;

	public bool ifReturnMenu;

	public static GameRecordData Self => _Self ?? (_Self= new GameRecordData());

    public GameRecordData()
	{
		filePath  = string.Empty;
		fileSltPath  = string.Empty;
	}
}
