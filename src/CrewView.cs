/*
 * Holds the crew screen's CrewUpgradeElement copies and forwards CrewController's per-index
 * updates to them. InitConstant makes one copy per catalogue drone in catalogue order, so list
 * index and drone index match. Later calls address elements by that index, and OrderList changes
 * only their sibling order under the parent. The chest button, drone-found text and info text are
 * set here directly.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CrewView : MonoBehaviour
{
	[SerializeField]
	private CrewUpgradeElement crewUpgradeElement;
	[SerializeField]
	private Button btnOpenDroneChest;

	[SerializeField]
	private Transform transParentElement;

	private List<CrewUpgradeElement> listCrewElement = new List<CrewUpgradeElement> ();
	private CrewController controller;

	[SerializeField]
	private Text txtAmountDroneFound;

	[SerializeField]
	private Text txtInforDrone;

	[SerializeField]
	private ScrollRect scrollRect;

    [SerializeField]
    private CanvasGroup canvasNotify;
    [SerializeField]
    private GameObject objBoxAndOpenButton;
    [SerializeField]
    private ContentScaler contentScaler;

    [SerializeField]
    private GridLayoutGroup gridLayoutGroup;
    [SerializeField]
    private ContentSizeFitter contentSizeFilter;
	public void InitConstant(List<ShopDataDrone> listDrone, CrewController controller)
	{
		this.controller = controller;
        contentScaler.Init();
        btnOpenDroneChest.onClick.AddListener (OpenChest);
		for (int i = 0; i < listDrone.Count; i++) {
			// Element i gets the big icon at the same index in listDroneBigSize, so that list
			// needs at least as many entries as the catalogue. Passing false to SetParent keeps
			// the prefab's local layout values instead of its world position.
			var clone = Instantiate (crewUpgradeElement);
			clone.InitConstant (i, DataController.instance.dataResource.listDroneBigSize[i], controller);
			clone.transform.SetParent (transParentElement, false);
			listCrewElement.Add (clone);
		}
        StartCoroutine(DisableLayoutNextFrame());
    }

    /// <summary>
    /// Waits one frame so the grid and size fitter lay the elements out once, then turns both off.
    /// After that, these components no longer recompute element positions.
    /// </summary>
    private IEnumerator DisableLayoutNextFrame()
    {
        yield return null;
        contentSizeFilter.enabled = false;
        gridLayoutGroup.enabled = false;
    }

    public Button GetButtonOpen()
    {
        return btnOpenDroneChest;
    }

    public GameObject GetBoxAndOpen()
    {
        return objBoxAndOpenButton;
    }

    public void UpdateDroneFound(string amount)
	{
		txtAmountDroneFound.text = amount;
	}

	public void InitProcess(int index, int currentRank, int maxRank, int levelAtCurrentRank)
	{
		listCrewElement [index].InitProcess (currentRank, maxRank, levelAtCurrentRank);
	}

    public void ShowFxUpgrade(int index, int currentRank)
    {
        listCrewElement[index].ShowFxUpgrade(currentRank);
    }

    public void InitPrice(int index, bool isMax, string price)
	{
		listCrewElement [index].InitPrice (isMax, price);
	}

	public void InitStateNotiOpenChest(bool isShow)
	{
		if (canvasNotify != null) {
			// The canvas group is optional here; a missing one is skipped, and a present one is
			// only faded.
			canvasNotify.alpha = !isShow ? 0 : 1;
		}
    }

    public void InitStateNotify(int index, bool isEnoughMoney)
    {
        listCrewElement[index].SetStateNotify(isEnoughMoney);
    }

    public void SetLocked(int index, bool isUnlock)
    {
        listCrewElement[index].SetUnlockedState(isUnlock);
    }

    public void SetRank(int index, Sprite rank)
    {
        listCrewElement[index].SetRank(rank);
    }

    public void SelectDrone(int index, string information)
	{
		// The text is cleared first so that DOText types the new information from empty over half
		// a second.
		txtInforDrone.text = string.Empty;
		txtInforDrone.DOText (information, 0.5f);
		for (int i = 0; i < listCrewElement.Count; i++) {
			listCrewElement [i].OnStateSelected (index == i);
		}
	}

	/// <summary>
	/// Moves the content by the vertical gap between the child and the viewport in world space,
	/// over 0.2 seconds. Example: a child at y 300 with the viewport at y 100 moves the content
	/// down by 200.
	/// </summary>
	private void ScrollerJumpToChild(RectTransform child)
	{
		float childPositionY = child.position.y;
		float pointShow = scrollRect.viewport.position.y;
		float distance = childPositionY - pointShow;
		Vector2 anchored = scrollRect.content.position;
		anchored.y -= distance;
		scrollRect.content.DOMove (anchored, 0.2f);
	}

	private void OpenChest()
	{
		controller.OpenChestDrone ();
	}

	public void OrderList(List<int> listOrder)
	{
		// listOrder[i] is the element index to place at sibling position i, so the order from
		// CrewController is applied front to back.
		for (int i = 0; i < listOrder.Count; i++) {
			listCrewElement [listOrder [i]].transform.SetSiblingIndex (i);
		}
	}
}
