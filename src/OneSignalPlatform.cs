/*
 * Contract that a platform backend implements for OneSignal: log levels, push registration,
 * sending, getting and deleting tags, pause handling, IdsAvailable and raising
 * received-notification events.
 */
using System.Collections.Generic;
using UnityEngine;

public interface OneSignalPlatform {
   
   void SetLogLevel (OneSignal.LOG_LEVEL logLevel, OneSignal.LOG_LEVEL visualLevel);
   void RegisterForPushNotifications();
   void SendTag(string tagName, string tagValue);
   void SendTags(IDictionary<string, string> tags);
   void GetTags();

   void DeleteTag(string key);
   void DeleteTags(IList<string> keys);

   void OnApplicationPause(bool paused);
   void IdsAvailable();
   void FireNotificationReceivedEvent(string jsonString, OneSignal.NotificationReceived notificationReceived);
}
