/*
 * Schedules local notifications through LocalNotification: nine daily reminders one to nine days
 * ahead, chest-ready alerts and a clan-market pack reset. All of them are skipped when IsReceive
 * is false. Chest alerts either take a delay in minutes or read a saved chest time, and are
 * scheduled only while that time is still ahead. Fixed ids make each new request replace the
 * earlier one of its kind.
 */
using System;
using Localization;
using UnityEngine;

public class NotificationManager : Singleton<NotificationManager>
{
    const int ID_CHEST_NORMAL = 1;
    const int ID_CHEST_EPIC = 2;
    const int ID_SPECIAL_PACK = 3;
    const int ID_DAILY = 10;

    bool IsReceive()
    {
        // Receiving is on when the saved flag is missing or 0; any other value turns all
        // notifications off.
        return PlayerPrefs.GetInt("ReciveNotifications", 0) == 0;
    }

    public void PushNotification()
    {
        if (!IsReceive()) return;
        for (int i = 0; i < 9; i++)
        {
            // Needs the nine message keys to follow txt_notifications1 in order. Ids run from 10
            // to 18, and reminder i fires (i + 1) * 86400 seconds, that is i + 1 days, from now.
            string message = TSingleton<LocalizationManager>.Instance.GetLocalizedValue((LocalizationKey)((int)LocalizationKey.txt_notifications1 + i));
            LocalNotification.SendNotification(ID_DAILY + i, (i + 1) * 86400L, Application.productName, message);
        }
        PushChestFromTimestamp("CountDownNormalChest", ID_CHEST_NORMAL);
        PushChestFromTimestamp("CountDownEpicChest", ID_CHEST_EPIC);
    }

    public void PushNotifileOpenChestNormal(float minutes)
    {
        PushChest(ID_CHEST_NORMAL, minutes * 60f);
    }

    public void PushNotifileOpenChestEpic(float minutes)
    {
        PushChest(ID_CHEST_EPIC, minutes * 60f);
    }

    public void PushNotifileRestSpecailPack(int minutes)
    {
        if (!IsReceive()) return;
        LocalNotification.SendNotification(ID_SPECIAL_PACK, minutes * 60L, Application.productName, "The special packs of the Clan Market are new again!");
    }

    void PushChestFromTimestamp(string key, int id)
    {
        long binary;
        // The saved value is a DateTime in binary form stored as a string; a missing, unparsable
        // or 0 value means there is no chest timer.
        if (!long.TryParse(PlayerPrefs.GetString(key, "0"), out binary) || binary == 0L) return;
        // The remaining time is measured against TimeFromToGoogle's clock, and a past time gives a
        // negative count that is not scheduled.
        double seconds = (DateTime.FromBinary(binary) - Singleton<TimeFromToGoogle>.Instance.Now()).TotalSeconds;
        if (seconds > 0) PushChest(id, (float)seconds);
    }

    void PushChest(int id, float seconds)
    {
        if (!IsReceive() || seconds <= 0f) return;
        // Fractional seconds are dropped by the cast to long.
        LocalNotification.SendNotification(id, (long)seconds, Application.productName, "Your chest is open, come and collect it!");
    }
}
