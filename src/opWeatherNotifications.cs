using Assets.SimpleAndroidNotifications;
using System;
using UnityEngine;
using UnityEngine.UI;

public class opWeatherNotifications : MonoBehaviour {

  void Start()
  {
    ResetNotifications();
  }

  void OnApplicationPause(bool pause)
  {
    if (!pause)
    {
      ResetNotifications();
    }
  }

  void ResetNotifications()
  {
    // clear all existing notifications that we sent
    NotificationManager.CancelAll();

    // we really only need to create two notications per time
    // 1) one for the next morning
    // 2) if they don't open it that day, a reminder the morning after that
    // both get replaced on the next open


    // create a notification at 7am
    DateTime now = DateTime.Now;
    DateTime datetime = new DateTime(now.Year, now.Month, now.Day, 7, 0, 0);
    if (datetime < now) { datetime = datetime.AddDays(1); }
    TimeSpan timespan = datetime - now;

    // create a second notification in the morning (for the next day)
    DateTime datetime2 = datetime.AddDays(1);
    TimeSpan timespan2 = datetime2 - now;


    NotificationManager.SendWithAppIcon(timespan, "Tiki Weather", "Wake Up - It's Tiki Time!", Color.black, NotificationIcon.Cloud, true);
    NotificationManager.SendWithAppIcon(timespan2, "Tiki Weather", "Wake Up - Tiki Misses You!", Color.black, NotificationIcon.Cloud, true);
  }

  // Update is called once per frame
  void Update () {
		
	}
}
