// Stand-in for the SoftSky time-of-day sky asset (third-party): keeps the sky names and time of day the scripts set; no rendering.
using UnityEngine;

public class SoftSky : MonoBehaviour
{
	public enum DayTimeType { Day, Night, Transition }

	/// <summary> Names of the sky parts; from index 3 on, the night, day and transition skies. </summary>
	public string[] divineValue = new string[0];
	public DayTimeType DayTime;

	public void ResetDayTime(int index)
	{
		DayTime = (DayTimeType)index;
	}

	/// <summary> Nothing is drawn here, so there is nothing to prepare. </summary>
	public void Init()
	{
	}
}
