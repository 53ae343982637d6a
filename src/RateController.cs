/*
 * Tracks whether the player has rated, saved in PlayerPrefs under "isRated5Star", and whether the
 * rate popup is showing. This lets Show open the popup only once at a time, and never after
 * rating.
 */
using UnityEngine;

public class RateController : MonoBehaviour {
	private int isRated;
	public int IsRated{
		get{
			return isRated;
		}
		set{
			isRated = value;
			PlayerPrefs.SetInt ("isRated5Star", isRated);
		}
	}

	public bool IsShowing { get; set; }

	public void Init(){
		// Loading reads the field directly, so the value is not written back.
		isRated = PlayerPrefs.GetInt ("isRated5Star", 0);
		IsShowing = false;
	}

	public void Show(){
		if (IsRated == 1 || IsShowing) {
			return;
		}
		IsShowing = true;
		OpenRateGame ();
	}

	public void OpenRateGame(){
		AudioAssistant.Shot ("UI_setting_profile");
		EventMainMenuManager.instance.OnClickOpenExtraPanel ((int)ExtraScreenEnum.Rate, false);
	}

	/// <summary>
	/// 1 to 4 stars and 5 or more stars each open a different page and mark the game rated. 0 or
	/// less leaves it unrated, and IsShowing is cleared in every case.
	/// </summary>
	public void StarChoisseHandle(int stars){
		if (stars >= 1 && stars <= 4) {
			Application.OpenURL ("https://www.facebook.com/ExampleGamePage/");
			IsRated = 1;
		} else if (stars >= 5) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.racinggame");
			IsRated = 1;
		}
		IsShowing = false;
	}
}
