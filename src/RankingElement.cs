/*
 * Shows one row of the ranking board. Its rank number and background alpha come from its sibling
 * position under the layout, so SetUpIndex has to run again after rows are reordered. InitConstant
 * must run first, because the background alpha is fetched from the controller.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RankingElement : MonoBehaviour {
	[SerializeField]
	private Text txtIndex;
	[SerializeField]
    private Text txtName;
	[SerializeField]
	private Text txtRepPoint;
	[SerializeField]
	private Image imgAvatar;
	[SerializeField]
	private Image imgRankStatus;
	[SerializeField]
	private Image imgBackground;
	[SerializeField]
	private RectTransform rectransf;
	[SerializeField]
	private CanvasGroup canvasGroupRankingStatus;

	private RankingController controller;

	public RectTransform RecTransf{
		get{
			return rectransf;
		}
	}

    public string getName {
        get {
            return txtName.text;
        }
    }

	/// <summary>
	/// Sibling index 2, for example, shows rank "3" and gets alpha 0.7 from GetAlphaColor.
	/// </summary>
	public void SetUpIndex(){
		int index = rectransf.GetSiblingIndex ();
		UpdateIndex (index);
		SetUpIndexBG (index);
    }

	/// <summary>
	/// Follows the same badge rule as the cursor: STAY hides it, DOWN shows the down sprite, and
	/// anything else shows the up sprite.
	/// </summary>
	public void SetRankingState(RankingState state){
		if (state == RankingState.STAY) {
			canvasGroupRankingStatus.alpha = 0f;
		} else {
			canvasGroupRankingStatus.alpha = 1f;
			if (state == RankingState.DOWN) {
				imgRankStatus.sprite = DataController.instance.dataResource.sprDown;
			} else {
				imgRankStatus.sprite = DataController.instance.dataResource.sprUp;
			}
		}
	}

	public void InitConstant(RankingController controller){
		this.controller = controller;
	}

	void UpdateIndex(int index){
		txtIndex.text = (index + 1).ToString ();
	}

	void SetUpIndexBG(int index){
		Color c = imgBackground.color;
		c.a = controller.GetAlphaColor (index);
		imgBackground.color = c;
	}

	public void SetDataRankingElement(Sprite avatar, string name){
		imgAvatar.sprite = avatar;
		txtName.text = name;
	}

	public void SetRepPoint(string RepPoint){
		txtRepPoint.text = RepPoint;
	}

    /// <summary>
    /// Unity's Destroy removes the object at the end of the frame, not at once.
    /// </summary>
    public void SeftDestroy() {
        Destroy(gameObject);
    }
}
