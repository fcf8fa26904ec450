/*
 * Deadline that Start computes from the chosen mode and IsUp compares against the local clock.
 */
using UnityEngine;

[System.Serializable]
public class Timer
{
	public enum TargetTimeTypes
	{
		TimeOfDayTomorrow,
		TimeFromNow,
	}
	public System.DateTime TargetTime;
	public TargetTimeTypes TargetTimeType;
	public float TimeOfDayTomorrowHours;
	public float HoursFromNow;

	public bool IsUp()
	{
		// Before Start, TargetTime is DateTime.MinValue, so this returns true.
		return (System.DateTime.Now > TargetTime);
	}
	public void Start()
	{
		switch (TargetTimeType)
		{
			case TargetTimeTypes.TimeOfDayTomorrow:
				// Midnight tomorrow plus the hours, so 7.5 means 07:30 tomorrow.
				TargetTime = System.DateTime.Now.Date.AddDays(1).AddHours(TimeOfDayTomorrowHours);
				break;
			case TargetTimeTypes.TimeFromNow:
			default:
				TargetTime = System.DateTime.Now.AddHours(HoursFromNow);
				break;
		}
	}
}
