/*
 * Schedules a local notification when the application pauses or quits. The constructor subscribes
 * to the application's quit and pause events, then starts an Update coroutine that ends at once.
 * Both handlers lead to RegLocalNotification, which sends a single notification with a fixed delay
 * under a constant id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

namespace Match3Museum
{
    public class PushNotificationManager : IPushNotificationManager
    {
        private bool isInit = false;
        private const int NOTIFICATION_ID = 0;

        public PushNotificationManager(ICoroutine coroutine, IApplication application)
        {
            application.ApplicationQuit += OnApplicationQuit;
            application.ApplicationPause += OnApplicationPause;
            Start();
            coroutine.StartCoroutine(Update());
        }

        private void Start()
        {
        }

        private IEnumerator Update()
        {
            yield break;
        }

        private void OnApplicationPause(object sender, EventArgsGeneric<bool> e)
        {
            Debug.Log("##############  PAUSWE ################ " + e.SomeObject);
            // Only a true flag registers a notification, so a pause event carrying false schedules
            // nothing.
            if (e.SomeObject)
            {
                RegLocalNotification();
            }
        }

        private void OnApplicationQuit(object sender, EventArgs e)
        {
            RegLocalNotification();
        }

        private void RegLocalNotification()
        {
            // Pause and quit share this fixed delay, so both paths send an identical notification.
            const long DELAY = 5;
            RegNotificationDelayed(DELAY);
        }

        private void RegNotification(DateTime time)
        {
        }

        private void RegNotificationDelayed(long delay)
        {
            // The id, texts, colour, icon name and flags are all constant, so repeated calls
            // differ in nothing.
            LocalNotification.SendNotification(NOTIFICATION_ID, delay, "notification_alert_action", "notification_alert_body",
                new Color32(0xff, 0x44, 0x44, 0xff), true, true, true, "notify_icon_small",
                LocalNotification.NotificationExecuteMode.Inexact);
        }

        public static void EnableNotifications(bool isEnable)
        {
        }
    }
}
