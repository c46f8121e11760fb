// Stand-in for the Android notification plugin over the phone's notification service (a device):
// only the members opWeatherNotifications calls. It keeps and logs the notifications scheduled here.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
  public class Notification
  {
    public DateTime due;
    public string title;
    public string message;
    public NotificationIcon icon;
  }

  public static class NotificationManager
  {
    public static readonly List<Notification> scheduled = new List<Notification>();

    public static void SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon, bool silent)
    {
      var notification = new Notification { due = DateTime.Now + delay, title = title, message = message, icon = smallIcon };
      scheduled.Add(notification);
      Debug.Log("Notification scheduled for " + notification.due + ": " + title + " - " + message);
    }

    public static void CancelAll()
    {
      scheduled.Clear();
      Debug.Log("Notifications cancelled");
    }
  }
}
