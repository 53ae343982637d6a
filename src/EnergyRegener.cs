/*
 * Regenerates fuel on a 30-minute counter. It keeps a persisted flag for whether the countdown is
 * running, and that flag follows fuel changes reported by PlayerPrefManager. Init must run first,
 * because it creates the counter and subscribes UpdateStateFuel. UpdateEachSecond publishes the
 * countdown while the flag is on, and ApplicationPause schedules a notification for the time fuel
 * is full again.
 */
using System;
using UnityEngine;

public class EnergyRegener : MonoBehaviour
{
	private const string keyRegen = "KEY_REGEN_ENERGY";

	private TimeSpan timeSpan;

	private CounterRegen counter;

	private const string keyCheckIsCounter = "KEY_CHECK_IS_COUNTER";

	private bool IsCounter
	{
		get
		{
			// Stored in PlayerPrefs, so the flag survives restarts, and a missing key reads as 0,
			// which is false.
			return PlayerPrefs.GetInt(keyCheckIsCounter) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(keyCheckIsCounter, value ? 1 : 0);
		}
	}

	public void Init()
	{
		timeSpan = new TimeSpan(0, 30, 0);
		counter = CounterRegen.CreateACounter(keyRegen, timeSpan, OnRegenDone, base.transform);
		PlayerPrefManager.UpdateData = (PlayerPrefManager.SimpleMethod)Delegate.Combine(PlayerPrefManager.UpdateData, new PlayerPrefManager.SimpleMethod(UpdateStateFuel));
	}

	public void UpdateEachSecond()
	{
		// Negative spans are not shown.
		if (IsCounter && !(counter.DeltaTimeSpan().TotalSeconds < 0.0))
		{
			ShowTimeCountDown(counter.DeltaTimeSpan());
		}
	}

	private void OnRegenDone(int amountRegen, bool isDoneInGame)
	{
		UserProfileController uSerProFile = DataController.instance.UserProfile;
		if (!uSerProFile.dataPlayer.isUnlimitedEnergy)
		{
			int fuelMax = uSerProFile.dataPlayer.fuelMax;
			int fuel = uSerProFile.dataPlayer.fuel;
			if (fuel < fuelMax)
			{
				int fuelMissing = fuelMax - fuel;
				// Adds no more than the missing amount. For example, fuelMax 5, fuel 3 and
				// amountRegen 4 add 2.
				int amountAdded = (fuelMissing > amountRegen) ? amountRegen : fuelMissing;
				uSerProFile.UpdateFuel(amountAdded);
			}
		}
	}

	private void ShowTimeCountDown(TimeSpan timeSpan)
	{
		EventGlobalManager.Instance.OnCounterShow(timeSpan);
	}

	private void UpdateStateFuel(USER_DATA_SIMPLE userSimpleData)
	{
		if (userSimpleData != USER_DATA_SIMPLE.FUEL && userSimpleData != USER_DATA_SIMPLE.IS_UNLIMITED_ENERGY)
		{
			return;
		}
		// Turning on unlimited energy clears the flag without raising the change event.
		if (userSimpleData == USER_DATA_SIMPLE.IS_UNLIMITED_ENERGY)
		{
			if (IsCounter)
			{
				IsCounter = false;
			}
			return;
		}
		UserProfileController userProfile = DataController.instance.UserProfile;
		int fuelMax = userProfile.dataPlayer.fuelMax;
		int fuel = userProfile.dataPlayer.fuel;
		// The event fires only when the flag flips: it turns off when fuel reaches the max, and
		// turns on, restarting the counter, when fuel drops below the max.
		if (IsCounter)
		{
			if (fuelMax > fuel)
			{
				return;
			}
			IsCounter = false;
		}
		else
		{
			if (fuelMax <= fuel)
			{
				return;
			}
			IsCounter = true;
			if (counter != null)
			{
				counter.ResetTimeSpan();
			}
		}
		EventGlobalManager.Instance.OnStateCounterEnergyChange(IsCounter);
	}

	public void ApplicationPause()
	{
		if (DataController.instance.UserProfile.dataPlayer.fuel == 0)
		{
			DateTime dateTime = counter.nextTime;
			// Adds 30 minutes for each of the fuelMax - 1 units after the next one. For example,
			// fuelMax 5 gives nextTime plus 120 minutes.
			dateTime = dateTime.AddMinutes(30 * (DataController.instance.UserProfile.dataPlayer.fuelMax - 1));
			PushNotificationManager.instance.timePushNotifies.Add(new TimePushNotify(TypeNotify.energy_full, dateTime));
		}
	}
}
