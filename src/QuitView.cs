/*
 * Holds the quit popup's labels and leave button. The leave button ends the application through
 * Application.Quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class QuitView : MonoBehaviour {
	[SerializeField]
	private Text txtStay;
	[SerializeField]
	private Text txtleave;
	[SerializeField]
	private Text txtContent;
	[SerializeField]
	private Button btnLeave;

	/// <summary>
	/// Each call adds one more listener to the same button.
	/// </summary>
	public void InitConstant () {
		btnLeave.onClick.AddListener (QuitGame);
	}

	public void InitState(string strContent, string strStay, string strLeave){
		txtContent.text = strContent;
		txtleave.text = strLeave;
		txtStay.text = strStay;
	}

	void QuitGame(){
		Application.Quit ();
	}
}
