/*
 * Counts down to a deadline stored under a PlayerPrefs key and reports regenerated units to
 * delegateOnDone. InitCounter loads or creates nextTime and starts the IRegen coroutine, which
 * loops: once the deadline has passed it credits every missed period at once, and otherwise it
 * waits out the rest and credits one. The reset methods and the resume handler restart the
 * coroutine so it rereads nextTime.
 */
using System;
using System.Collections;
using UnityEngine;

public class CounterRegen : MonoBehaviour
{

	private string stringNextKey = "cdfgvdfd";

	private TimeSpan defaultSpan = new TimeSpan (0,0,1);

	public DateTime nextTime;

	public DelegateOnDoneCount delegateOnDone;

	public DelegateShowTime delegateShowTime;

	private Coroutine coRegen;

	public delegate void DelegateOnDoneCount(int amountRegen, bool doneInGame);
	public delegate void DelegateShowTime(TimeSpan timeGiving);

	public void InitCounter(string key, TimeSpan theTimeSpan, DelegateOnDoneCount onDone)
	{
		stringNextKey = key;
		defaultSpan = theTimeSpan;
		if (onDone != null) {
			delegateOnDone = onDone;
		}
		if (!PlayerPrefs.HasKey (stringNextKey)) {
			CreateNewTime (new TimeSpan (0,0,0));       
		} else {
			// The stored string is the decimal form of DateTime.ToBinary, as written by
			// CreateNewTime.
			nextTime = DateTime.FromBinary (long.Parse(PlayerPrefs.GetString(stringNextKey)));
		}
		coRegen = StartCoroutine (IRegen ());
	}

	private void OnApplicationPause (bool pause)
	{
		if (pause) {
			return;
		}
		// Only resume is handled. The coroutine is restarted so that a wait begun before the pause
		// is replaced by one measured from the saved nextTime. If no counter was started, nothing
		// happens.
		if (coRegen != null) {
			StopCoroutine (coRegen);
			coRegen = StartCoroutine (IRegen ());
		}
	}

	public void ChangeDefaultSpan(TimeSpan newTimeSpan)
	{
		defaultSpan = newTimeSpan;
	}

	public void ResetTimeSpan(TimeSpan countedSpan)
	{
		CreateNewTime (countedSpan);
		if (coRegen != null) {
			StopCoroutine (coRegen);
			coRegen = StartCoroutine (IRegen ());
		}
	}

	public void ResetTimeSpan()
	{
		CreateNewTime (new TimeSpan (0, 0, 0));
		if (coRegen != null) {
			StopCoroutine (coRegen);
			coRegen = StartCoroutine (IRegen ());
		}
	}

	public TimeSpan DeltaTimeSpan()
	{
		return nextTime - DateTime.Now;
	}

	private IEnumerator IRegen()
	{
		yield return null;
		while (true) {
			int amountPlus = 0;
			var deltaTime = DeltaTimeSpan ();
			if (deltaTime.TotalSeconds < 0) {
				// Example: with defaultSpan at 60 seconds and the deadline passed by 150 seconds,
				// timePlus is 150 and amountPlus is 1 + 150/60 = 3. The 30-second remainder is
				// carried, so the next deadline is 30 seconds away. The callback gets false to
				// mark a catch-up credit.
				var timePlus = Mathf.Abs (((int)deltaTime.TotalSeconds));
				amountPlus = 1 + (int)((float)timePlus / ((int)(defaultSpan.TotalSeconds)));
				CreateNewTime (TimeSpan.FromSeconds (timePlus % (defaultSpan.TotalSeconds)));
				if (delegateOnDone != null) {
					delegateOnDone (amountPlus,false);
				}
			} else {
				// Before the deadline it sleeps for the remaining whole seconds, then credits one
				// unit with true and starts a full new period.
				amountPlus = 1;
				yield return Yielders.Get((int)deltaTime.TotalSeconds);
				if (delegateOnDone != null) {
					delegateOnDone (amountPlus, true);
				}
				CreateNewTime (new TimeSpan(0,0,0));
			}
		}       
	}

	private void CreateNewTime(TimeSpan countingSpan)
	{
		// countingSpan is time already used of the new period and shortens the wait; zero gives a
		// full defaultSpan. The deadline is saved on every call so it survives restarts.
		nextTime = DateTime.Now + (defaultSpan - countingSpan);
		PlayerPrefs.SetString (stringNextKey, nextTime.ToBinary ().ToString ());
	}

	public static CounterRegen CreateACounter(string key, TimeSpan timer, DelegateOnDoneCount onDoneCount, Transform parent = null)
	{
		var clone = DataController.instance.GetCounter ();
		clone.InitCounter (key, timer, onDoneCount);
		if (parent != null) {
			clone.transform.SetParent (parent, false);
		}
		return clone;
	}
}
