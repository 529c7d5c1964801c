// Stand-in for the Android local notification plugin: scheduled notifications are recorded in LocalNotification.Scheduled and logged.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
	public class Notification
	{
		public int Id;
		public DateTime At;
		public string Title;
		public string Message;
	}

	public static readonly List<Notification> Scheduled = new List<Notification>();

	public static void SendNotification(int id, long delayMs, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "", string soundName = null, string channel = "default")
	{
		// A notification with the same id replaces the earlier one, as the platform's alarm does.
		Scheduled.RemoveAll(n => n.Id == id);
		Scheduled.Add(new Notification { Id = id, At = DateTime.Now.AddMilliseconds(delayMs), Title = title, Message = message });
		Debug.Log("Notification " + id + " at " + Scheduled[Scheduled.Count - 1].At.ToString("yyyy-MM-dd HH:mm") + ": " + title + " — " + message);
	}

	public static void ClearNotifications() { Scheduled.Clear(); }
}
