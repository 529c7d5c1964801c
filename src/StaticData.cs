/*
 * On start, builds the default scene when the recorded file path is at most one character long;
 * any exception is only logged.
 */
using UnityEngine;

/// <summary>
/// 静态数据
/// </summary>
public class StaticData : MonoBehaviour
{
	private void Start()
	{
		try
		{
			if (GameRecordData.Self.filePath.Length<=1)
			{
				StartCoroutine(ObjManager.Instance().CreateScene("default"));
			}
		}
		catch (System.Exception e)
		{
			Debug.Log(e);
        }
	}
}
