/*
 * Builds and animates the ranking board. One RankingElement is created per rival under a vertical
 * layout, next to a fixed player element, and the on-screen order is the transforms' sibling
 * order. listRankingElement holds the rival rows in rival-list order without the player, which is
 * how the controller's indexes address them. UpdateStateCusor moves the cursor toward the player
 * row, or toward a rival row while indexFollow is set, and keeps it inside a four-row band except
 * during a rival animation. Player moves and rival moves each run in their own coroutine,
 * restarted on every new call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class RankingView : MonoBehaviour {
	[SerializeField]
	private Image imgAvatarBoss;
    [SerializeField]
    private Image imgMap;
    [SerializeField]
	private Text txtBossRepPoint;
	[SerializeField]
	private Text txtBossName;
	[SerializeField]
	private Text txtGemAmount;
	[SerializeField]
	private Text txtCoinAmount;
	[SerializeField]
	private Button btnLocal;
	[SerializeField]
	private Button btnSeason;
	[SerializeField]
	private Image imgLocal;
	[SerializeField]
	private Image imgSeason;
	[SerializeField]
	private Sprite sprBeChoose;
	[SerializeField]
	private Sprite sprNotBeChoose;
	[SerializeField]
	private GameObject objectLocal;
	[SerializeField]
	private GameObject objectSeason;
	[SerializeField]
	private RankingCusor rankingCusor;
	[SerializeField]
	private RectTransform rankingCusorTransf;
	/// <summary>
	/// These bound the cursor's local y and are set in InitBoundCusor.
	/// </summary>
	private float maxHeightCusor;
	private float minHeightCusor;

	[SerializeField]
	private VerticalLayoutGroup rankingLayout;
	[SerializeField]
	private RankingElement PlayerRankingElement;
	[SerializeField]
	private RankingElement rankingElement;
	[SerializeField]
	private Transform transfParentRanking;
	[SerializeField]
	private ScrollRect scroller;
	[SerializeField]
	private GameObject[] listBossAnimObjects;
	[SerializeField]
	private GameObject objBossPanelInfor;
    Coroutine coMoveCusor;
    Coroutine coMoveCusorRival;

    private const float defaultTimeAnim = 1f;

    private RankingController controller;
	private List<RankingElement> listRankingElement = new List<RankingElement> ();

	/// <summary>
	/// -1 means the cursor follows the player row; any other value is an index into
	/// listRankingElement.
	/// </summary>
	private int indexFollow = -1;
	/// <summary>
	/// False while a rival animation runs, so the cursor is not clamped.
	/// </summary>
	private bool isOnScreen = true;
	/// <summary>
	/// Cursor speed in units per second: 10 normally, and 100 during the first phase of a rival
	/// move.
	/// </summary>
	private int speedFollow = 10;

	public void InitConstant(RankingController controller, int numberElement){
		this.controller = controller;
		// The bounds come from the prefab row's height, so they do not depend on the rows created
		// below.
		InitBoundCusor ();
		PlayerRankingElement.InitConstant (controller);
		btnLocal.onClick.AddListener (OnClickLocal);
		btnSeason.onClick.AddListener (OnClickSeason);
		for (int i = 0; i < numberElement; i++) {
			RankingElement recap = Instantiate (rankingElement);
			recap.InitConstant (controller);
			listRankingElement.Add (recap);
			recap.transform.SetParent (transfParentRanking, false);
		}
		// Starts on the local tab; this call also plays the click sound.
		OnClickLocal ();
	}

	private void OnClickSeason(){
		AudioAssistant.Shot("UI_OK_Back");
		objectSeason.SetActive (true);
		objectLocal.SetActive (false);
		imgLocal.sprite = sprNotBeChoose;
		imgSeason.sprite = sprBeChoose;
		// In Unity UI the last sibling draws on top, so the chosen tab's button covers the other
		// one.
		btnSeason.transform.SetAsLastSibling ();
	}

	private void OnClickLocal(){
		AudioAssistant.Shot("UI_OK_Back");
		objectSeason.SetActive (false);
		objectLocal.SetActive (true);
		imgLocal.sprite = sprBeChoose;
		imgSeason.sprite = sprNotBeChoose;
		btnLocal.transform.SetAsLastSibling ();
	}

	public void SetEnableInforBoss(bool isEnable) {
		objBossPanelInfor.SetActive(isEnable);
	}

    public void UpdateNumberListRival(int newListAmount) {
        if (newListAmount == listRankingElement.Count) {
            return;
        }
        
        int oldListAmount = listRankingElement.Count;
        if (newListAmount > listRankingElement.Count) {
            for (int i = 0; i < newListAmount - oldListAmount; i++) {
                RankingElement recap = Instantiate(rankingElement);
                recap.InitConstant(controller);
                listRankingElement.Add(recap);
                recap.transform.SetParent(transfParentRanking, false);
            }
        }
        else {
            // Each RemoveAt shifts the next row into slot newListAmount, so that slot is removed
            // on every pass: going from 5 rows to 3 removes index 3 twice.
            for (int i = newListAmount; i < oldListAmount; i++) {
                RankingElement recap = listRankingElement[newListAmount];
                listRankingElement.RemoveAt(newListAmount);
                recap.SeftDestroy();
            }
        }
    }

	/// <summary>
	/// With row height 100, spacing 10 and a parent local y of 0, the bottom padding is 50, the top
	/// bound is -50 and the bottom bound is -50 - 110 × 4 = -490. The int cast applies to the
	/// height before halving, so a height of 101 gives padding 50.
	/// </summary>
	private void InitBoundCusor(){
		float rankingElementHeight = rankingElement.RecTransf.rect.height;
		rankingLayout.padding.bottom = (int) rankingElementHeight / 2;
		maxHeightCusor = transfParentRanking.localPosition.y - rankingElementHeight / 2f;
		minHeightCusor = maxHeightCusor - (rankingElementHeight + rankingLayout.spacing) * 4f;
	}

	public void SetBossAnimObject(int levelBoss){
        for (int i = 0; i < listBossAnimObjects.Length; i++) {
            // Only the object at the boss level's index is active; a level past the end of the
            // array leaves every object off.
            listBossAnimObjects[i].SetActive(i == levelBoss);
        }
        // The map preview is left unchanged when the level has no preview sprite.
        if (levelBoss >= DataController.instance.dataResource.listMapPreview.Length) {
            return;
        }
        imgMap.sprite = DataController.instance.dataResource.listMapPreview[levelBoss];
    }

	public void UpdateStateCusor(){
		Vector3 pos;
		if (indexFollow != -1) {
			pos = listRankingElement [indexFollow].RecTransf.position;
		} else {
			pos = PlayerRankingElement.RecTransf.position;
		}
		// MoveTowards caps each step at deltaTime times speedFollow, so at speed 10 the cursor
		// moves at most 10 units per second. The clamp below runs only when isOnScreen is true.
		rankingCusorTransf.position = Vector3.MoveTowards (rankingCusorTransf.position, pos, Time.deltaTime * speedFollow);
		Vector3 rankLocalPos = rankingCusorTransf.localPosition;
		if (!isOnScreen) {
			return;
		}
		if (rankLocalPos.y >= maxHeightCusor) {
			rankLocalPos.y = maxHeightCusor;
		} else if (rankLocalPos.y <= minHeightCusor) {
			rankLocalPos.y = minHeightCusor;
		}
		rankingCusorTransf.localPosition = rankLocalPos;
	}

	public void SetBossInfor(Sprite avatar, string nameBoss, string amountGem, string amountCoin){
		imgAvatarBoss.sprite = avatar;
		txtBossName.text = nameBoss;
		txtCoinAmount.text = amountCoin;
		txtGemAmount.text = amountGem;
	}

	public void SetPositionPlayerOnBoard(int oldIndex, int index){
        // Stopping the running move lets the latest call decide the final row.
        if (coMoveCusor != null) {
            StopCoroutine(coMoveCusor);
        }
        coMoveCusor = StartCoroutine(I_DoAnimChangeRank(oldIndex, index));
	}

    public void SetPositionRivalOnBoard(int oldIndex, int index, string oldScore, string newScore){
        if (coMoveCusorRival != null) {
            StopCoroutine(coMoveCusorRival);
        }
        coMoveCusorRival = StartCoroutine(I_DoAnimChangeRankRival(oldIndex, index, oldScore, newScore));
	}

	private IEnumerator I_DoAnimChangeRank(int fromIndex, int toIndex){
        // A fromIndex of 0, which is also the saved default, skips showing the old row. Otherwise
        // the player row is shown at its old row for one second before it moves.
        if (fromIndex != 0) {
            PlayerRankingElement.RecTransf.SetSiblingIndex(fromIndex);
            UpdateIndexAllElement();
            rankingCusor.SetIndex((fromIndex + 1).ToString());
            FocusToIndex(fromIndex, false);
            yield return Yielders.Get(defaultTimeAnim);
        }

        PlayerRankingElement.RecTransf.SetSiblingIndex(toIndex);
        UpdateIndexAllElement();
        rankingCusor.SetIndex((toIndex + 1).ToString());
        // The scroll tweens only when the row actually changes.
        if (fromIndex != toIndex) {
            FocusToIndex(toIndex, true);
        }
	}

	private IEnumerator I_DoAnimChangeRankRival(int fromIndex, int toIndex, string oldScore, string newScore){
		// In the first phase the cursor goes quickly and unclamped to the rival's current row and
		// shows its old score without a tween.
		isOnScreen = false;
		speedFollow = 100;
		indexFollow = fromIndex;
		rankingCusor.SetIndex((listRankingElement [fromIndex].RecTransf.GetSiblingIndex () + 1).ToString());
		FocusToIndex(fromIndex, false);
		SetCusorScore (oldScore, false);
		
        yield return Yielders.Get(defaultTimeAnim);
        
		isOnScreen = true;
		speedFollow = 10;
		RankingElement rivalElement = listRankingElement [fromIndex];
		int fromRow = rivalElement.RecTransf.GetSiblingIndex ();
		RankingState rankingState;
		// The state compares the rival's current row with its target row: a smaller target row
		// means the rival moved up.
		if (fromRow == toIndex) {
			rankingState = RankingState.STAY;
		} else if (fromRow > toIndex) {
			rankingState = RankingState.UP;
		} else {
			rankingState = RankingState.DOWN;
		}
		rivalElement.RecTransf.SetSiblingIndex (toIndex);
		// toIndex is a row index that counts the player row; the rival list leaves it out.
		int toListIndex = PlayerRankingElement.RecTransf.GetSiblingIndex () < toIndex ? toIndex - 1 : toIndex;
		// With the player at row 1 and a target row of 3, the rival goes to list index 2.
		indexFollow = toListIndex;
		ChangeRankIndexListElement (fromIndex, toIndex);
		UpdateIndexAllElement ();
		rankingCusor.SetIndex ((toIndex + 1).ToString ());
		SetCusorScore (newScore, true);
		FocusToIndex(toIndex, true);
		// Moving the element to toListIndex keeps listRankingElement in board order without the
		// player, matching the re-sorted rival list.
		listRankingElement.RemoveAt (fromIndex);
		listRankingElement.Insert (toListIndex, rivalElement);

        yield return Yielders.Get(2f);
        
        // After two more seconds the badge shows the move and the cursor goes back to following
        // the player.
        rivalElement.SetRankingState (rankingState);
		indexFollow = -1;
	}

	private void ChangeRankIndexListElement(int indexFrom, int indexTo){
		RankingElement recapFrom = listRankingElement [indexFrom];
	}

	private void FocusToIndex(int index, bool isSmooth = true){
		int countRanking = listRankingElement.Count;
		// A normalized position of 1 is the top of the scroll view: with 10 rows, index 0 gives 1
		// and index 5 gives 0.5.
		float normalized =  (float)(countRanking - index) / countRanking;
		if (isSmooth) {
			scroller.DOVerticalNormalizedPos(normalized, 1f, false);
		} else {
			scroller.verticalNormalizedPosition = normalized;
		}
	}

	public void SetCusorAndPlayerInfor(Sprite avatar, string namePlayer, string repPoint){
		SetCusorData (avatar, namePlayer);
		SetCusorScore (repPoint);
		PlayerRankingElement.SetDataRankingElement (avatar, namePlayer);
	}

	public void SetScorePlayer(string score){
		PlayerRankingElement.SetRepPoint (score);
	}

	public void SetCusorData(Sprite avatar, string namePlayer){
		rankingCusor.SetBasePlayer (avatar, namePlayer);
	}

	public void SetCusorScore(string repPoint, bool isSmooth = true){
		rankingCusor.SetScorePlayer (repPoint, isSmooth);
	}

	public void SetScoreRival(int index, string score){
		listRankingElement [index].SetRepPoint (score);
		// Rival index 0 also sets the rep text on the boss panel.
		if (index == 0) {
			txtBossRepPoint.text = score;
		}
	}

	/// <summary>
	/// Reads every row's sibling index again, so it has to run after any SetSiblingIndex call.
	/// </summary>
	public void UpdateIndexAllElement(){
		PlayerRankingElement.SetUpIndex ();
		for (int i = 0; i < listRankingElement.Count; i++) {
			listRankingElement [i].SetUpIndex ();
		}
	}


	public void SetDataRival(int index, Sprite avatar, string nameRival){
		listRankingElement[index].SetDataRankingElement(avatar, nameRival);
	}
}
