/*
 * Schedules local notifications for when the app pauses. Init takes the notify text table from
 * DataController and starts an empty slot list. ApplicationPause then appends twenty daily slots,
 * prunes and spaces them in ReOrderTimePush, and sends one notification per remaining slot with a
 * title and message picked at random for its type. Init must run before the other methods, since
 * it creates the list they use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PushNotificationManager : MonoBehaviour {
	public List<TimePushNotify> timePushNotifies;

	NotifyDictionary listDataNotifies;

    public static PushNotificationManager instance { get; set; }

	public void Init(){
		instance = this;
		listDataNotifies = DataController.instance.dataInput.listDataNotifies;
		timePushNotifies = new List<TimePushNotify> ();
    }

	/// <summary>
	/// Keeps slots at least an hour apart and inside hours 7 to 22, and adds a growing minimum gap
	/// at every third index.
	/// </summary>
	public void ReOrderTimePush()
	{
		// Sorting first makes every gap check below compare a slot with the slot just before it.
		timePushNotifies.Sort ();

		for (int i = 0; i < timePushNotifies.Count; i++) {
			DateTime time = timePushNotifies [i].timePush;

			if (i > 0) {
				// A slot less than 60 minutes after the previous one is moved to exactly 60
				// minutes after it, so 08:10 after 08:00 becomes 09:00.
				if ((time - timePushNotifies [i - 1].timePush).TotalMinutes < 60) {
					timePushNotifies [i].timePush = timePushNotifies [i - 1].timePush.AddMinutes (60);
				}
			}

			int minAddTimeHour;
			// Only indexes 3, 6, 9 and so on demand a gap: i = 3 needs 8 hours and i = 6 needs 16.
			// Every other index needs none.
			if (i != 0 && i % 3 == 0) {
				minAddTimeHour = 8 * (i / 3);
			} else {
				minAddTimeHour = 0;
			}

			// A slot whose hour is 7 through 22 is kept unless the gap rule fails, so 22:59 stays
			// and 23:00 is dropped. After a RemoveAt, i-- makes the next slot, now shifted into
			// index i, get checked at that same index.
			if (timePushNotifies[i].timePush.Hour >= 7 && timePushNotifies[i].timePush.Hour <= 22) {
				if (i != 0 && (timePushNotifies [i].timePush - timePushNotifies [i - 1].timePush).TotalHours < minAddTimeHour) {
					timePushNotifies.RemoveAt (i);
					i--;
				}
			} else {
				timePushNotifies.RemoveAt (i);
				i--;
			}
		}
	}
		
	/// <summary>
	/// Queues ten daily slots near 8 o'clock and ten near 19 o'clock, each series starting at the
	/// next such hour.
	/// </summary>
	public void AddPushCommond(){
		DateTime t = GetTimePushComond (DateTime.Now, 8);


		for (int i = 0; i < 10; i++) {
			timePushNotifies.Add (new TimePushNotify (TypeNotify.common, t));
			t = t.AddDays (1);
		}


		t = GetTimePushComond (DateTime.Now, 19);
		for (int i = 0; i < 10; i++) {
			timePushNotifies.Add (new TimePushNotify (TypeNotify.common, t));
			t = t.AddDays (1);
		}
	}

	/// <summary>
	/// Adds whole hours, so minutes and seconds carry over. At 14:25 with timeWant 8 it adds 8 +
	/// (24 - 14) = 18 hours, giving 08:25 the next day; with timeWant 19 it adds 5 hours, giving
	/// 19:25 today.
	/// </summary>
	public DateTime GetTimePushComond(DateTime timePush,int timeWant){
		if (timePush.Hour < timeWant) {
			timePush = timePush.AddHours (timeWant - timePush.Hour);
		} else {
			timePush = timePush.AddHours (timeWant + (24 - timePush.Hour));
		}

		return timePush;
	}

	public void ApplicationPause(){
		LocalNotification.ClearNotifications();

		AddPushCommond ();
		ReOrderTimePush ();

		for (int i = 0; i < timePushNotifies.Count; i++) {
			TypeNotify type = timePushNotifies [i].typeNotify;

			int lenth = listDataNotifies [type].notifies.Length;

			// The int overload of Random.Range excludes its upper bound, so the index falls inside
			// the notifies array.
			int indexNotify = UnityEngine.Random.Range (0, lenth);

			DataPushNotification data = listDataNotifies [type].notifies [indexNotify];

			// Each slot gets id 1234 plus its position, and a delay measured from the current
			// time.
			LocalNotification.SendNotification(1234 + i, timePushNotifies[i].timePush - DateTime.Now, data.title,data.message, new Color32(0x00, 0x99, 0xFF, 255), true, true, true, "app_icon", 
				null, "default", new LocalNotification.Action[0]);
		}

	}
}
