/*
 * Keeps an in-memory list of scheduled notifications. Scheduling with an id already in the list
 * replaces the old entry, and each fire time is local clock time plus the delay.
 */
using System;
using System.Collections.Generic;

public class LocalNotification
{
    public class Scheduled
    {
        public int id;
        public DateTime fireTime;
        public string title;
        public string message;
    }

    public static readonly List<Scheduled> scheduled = new List<Scheduled>();

    public static void SendNotification(int id, long delaySeconds, string title, string message)
    {
        scheduled.RemoveAll(n => n.id == id);
        scheduled.Add(new Scheduled { id = id, fireTime = DateTime.Now.AddSeconds(delaySeconds), title = title, message = message });
    }

    public static void ClearNotifications()
    {
        scheduled.Clear();
    }
}
