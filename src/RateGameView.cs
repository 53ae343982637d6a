/*
 * Runs the rate popup. Star clicks light a prefix of starsActive, and the rate button counts the
 * lit stars and passes the count to RateController. Closing or disabling the popup clears
 * RateController's IsShowing, so Show can open it again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RateGameView : AbsExtraScreenController {
	BackObj backObj;

	public Image[] starsActive;
	[HeaderAttribute ("UI")]
	public Text textDialog;

	int rate;

	/// <summary>
	/// Start this sceen.
	/// </summary>
	public override void InitConstant ()
	{
		// The close-button listener is added only here; InitState then resets the stars and the
		// text.
		base.InitConstant ();
		backObj = GetComponent<BackObj> ();
		backObj.closeBtn.onClick.AddListener (() => {
			DataController.instance.rateController.IsShowing = false;
		});
		InitState ();
	}

	public override void InitState ()
	{
		base.InitState ();
		for (int i = 0; i < starsActive.Length; i++) {
			starsActive [i].enabled = false;
		}

		// Killing the hint tween keeps an earlier DOText from overwriting the reset text.
		textDialog.DOKill ();

		textDialog.text = Localization.Get (KeyLocalizationConfig.rating_lb_rate_us_des_1.ToString ());
	}


	public override void OnScreenDisable ()
	{
		base.OnScreenDisable ();
		DataController.instance.rateController.IsShowing = false;
	}


	public void OnClickRate(){

		rate = 0;
		// The count comes from the lit stars, not from the rate field set by OnClickStar.
		for (int i = 0; i < starsActive.Length; i++) {
			if (starsActive [i].enabled) {
				rate++;
			}
		}

		if (rate != 0) { // Button click
			backObj.DoOff ();
			DataController.instance.rateController.StarChoisseHandle (rate);

			AudioAssistant.Shot ("UI_setting_profile");
		} else {
			// Effect must click choises
			textDialog.DOKill ();

			// With no star chosen, the text is cleared and the hint is typed in over 0.7 seconds.
			textDialog.text = string.Empty;

			textDialog.DOText(Localization.Get (KeyLocalizationConfig.rating_lb_rate_us_des_2.ToString ()), .7f);

			AudioAssistant.Shot ("UI_main_rank");
		}
	}
		

	public void OnClickNoThank(){
		backObj.DoOff ();
		DataController.instance.rateController.IsShowing = false;
	}


	public void OnClickStar(int idStar){
		int lenth = starsActive.Length;

		// Clicking star 2 with all five lit turns off stars 3 and 4 and lights stars 0 to 2,
		// giving rate 3.
		if (idStar < lenth - 1 && starsActive [idStar + 1].enabled) { // Turtn off backdown
			for (int i = idStar + 1; i < starsActive.Length; i++) {
				starsActive [i].enabled = false;
			}
		}

		for (int i = 0; i < idStar + 1; i++) { // Turn on especial
			starsActive [i].enabled = true;
		}
		rate = idStar + 1;
		AudioAssistant.Shot ("UI_main_shop");
	}
}
