/*
 * Sets up the quit popup. At constant init it wires its QuitView's leave button and fills the
 * popup texts; at each state init it fills the content, stay and leave texts again from
 * Localization.
 */
using UnityEngine;
using DG.Tweening;

public class QuitController : AbsExtraScreenController {
	private QuitView quitView;

	public override void InitConstant(){
		quitView = GetComponent<QuitView> ();

		base.InitConstant ();
        quitView.InitConstant();
        quitView.InitState(Localization.Get(KeyLocalizationConfig.pop_up_quit_content.ToString())
            , Localization.Get(KeyLocalizationConfig.pop_up_quit_stay.ToString()), Localization.Get(KeyLocalizationConfig.pop_up_quit_leave.ToString()));

        
    }

	public override void InitState(){
		base.InitState ();
        // Filling the texts again here picks up the current localized strings each time the popup
        // is shown.
        quitView.InitState(Localization.Get(KeyLocalizationConfig.pop_up_quit_content.ToString())
            , Localization.Get(KeyLocalizationConfig.pop_up_quit_stay.ToString()), Localization.Get(KeyLocalizationConfig.pop_up_quit_leave.ToString()));
    }
}
