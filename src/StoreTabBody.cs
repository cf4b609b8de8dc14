/*
 * Lays out the store cells of one tab. SetModel points the tab's OnRefesh action at Refresh and
 * sizes the grid. The cells are built only on the first selection, each cloned from the pattern
 * matching its cell type, injected, parented under the grid and bound to its model. Refresh shows
 * each regular item unless its display mode is HIDE, and shows backup items only when no regular
 * item is visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.RewardSystem.Reward;
using LanvaTia.GameKit.Store;
using Zenject;

/// <summary>
/// Cell size and spacing that SetupGrid copies to the grid for one tab type.
/// </summary>
[Serializable]
public class StoreCellViewInfo
{
	public Vector2 cellSize;
	public Vector2 spacing;
}

public class StoreTabBody : TabBody
{
	[Inject]
	protected RewardManager rewardManager;

    [Inject]
    protected PlayerStorage playerStorage;

    [Inject]
    protected GameData _gameData;

	public StoreCellViewInfo gridCell;
	public StoreCellViewInfo reelCell;

	public ScrollRect scrollRect;
	public GridLayoutGroup grid;

	public List<StoreItemView> _patternItems;

	protected List<StoreItemView> listItems = new List<StoreItemView>();

	protected bool _isInitialized = false;
    
	public override void SetModel(TabItemModel model)
	{
		base.SetModel(model);
		this.model = model;
		// Assignment replaces any earlier handler on this model.
		this.model.OnRefesh = Refresh;

		SetupGrid();
	}

	public override void OnSelected(bool isSelected)
	{
		base.OnSelected(isSelected);
		// Cells are built on the first selection only; later selections just change the canvas
		// through the base class.
		if(_isInitialized == false && isSelected)
		{
			_isInitialized = true;

			listItems.Clear();
			AddItems(model.items);
		}
    }

	[ContextMenu("Refresh")]
	public void Refresh()
	{
		// Example: three regular items all in HIDE give a count of 0, so backups appear; one
		// visible regular item keeps them hidden.
		int countAvailable = listItems.Where(x => !x.Model.isBackup && x.Model.display != StoreItemModel.DisplayMode.HIDE).Count();
		bool isRefreshBackupItems = countAvailable <= 0;
		foreach (StoreItemView item in listItems)
		{
			if (item.Model.isBackup)
			{
				item.gameObject.SetActive(isRefreshBackupItems);
			}
			else
			{
				item.gameObject.SetActive(item.Model.display != StoreItemModel.DisplayMode.HIDE);
			}
		}
	}

	/// <summary>
	/// Grid tabs get two fixed columns and vertical scrolling, Reel tabs get one fixed row and
	/// horizontal scrolling; any other type leaves the grid as it is.
	/// </summary>
	protected virtual void SetupGrid()
	{
		if(model.tab.type == StoreConfig.TabType.Grid)
		{
			grid.cellSize = gridCell.cellSize;
			grid.spacing = gridCell.spacing;
			grid.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
			grid.constraintCount = 2;
			scrollRect.horizontal = false;
			scrollRect.vertical = true;
		}
		if(model.tab.type == StoreConfig.TabType.Reel)
		{
			grid.cellSize = reelCell.cellSize;
			grid.spacing = reelCell.spacing;
			grid.constraint = GridLayoutGroup.Constraint.FixedRowCount;
			grid.constraintCount = 1;
			scrollRect.horizontal = true;
			scrollRect.vertical = false;
		}
	}

	protected void AddItems(List<StoreItemModel> items)
	{
		// Check items
		foreach(StoreItemModel itemModel in items)
		{
			StoreItem masterData = itemModel.masterData;

			if(!IsAvailableNow(masterData))
			{
				continue;
			}

			// The first pattern with a matching cell type is used; with none, the item is logged
			// and skipped.
			StoreItemView pattern = _patternItems.Find(p => p.cellType == masterData.cellType);
			if(pattern != null)
			{
				// Clone
				StoreItemView itemView = Instantiate(pattern);
				// Injection fills the clone's [Inject] fields, which SetModel and Refesh rely on.
				_container.InjectGameObject(itemView.gameObject);
				Vector2 anchorMin = new Vector2(0,1);
				Vector2 anchorMax = new Vector2(0,1);
				Vector2 anchorPos = Vector2.zero; 
				Vector2 pivot = new Vector2(0,1);

				RectTransform rect = itemView.GetComponent<RectTransform>();
				rect.anchorMin = anchorMin;
				rect.anchorMax = anchorMax;
				rect.anchoredPosition = anchorPos;
				rect.pivot = pivot;

				itemView.transform.SetParent(grid.transform);
				itemView.transform.localPosition = Vector3.zero;
				itemView.transform.localScale = Vector3.one;

				// Backups start hidden; the closing Refresh decides the final visibility of every
				// cell.
				itemView.gameObject.SetActive(!itemModel.isBackup);

				itemView.SetModel(itemModel);

				listItems.Add(itemView);
			}
			else
			{
				Debug.LogError("Can not find out pattern: " + masterData.cellType);
			}
		}

		Refresh();
	}

	/// <summary>
	/// Items with no reward bundle are still shown; a one-time purchase that was already bought is
	/// hidden.
	/// </summary>
	public bool IsAvailableNow(StoreItem masterData)
	{
		RewardBundle itemBundle = rewardManager.GetBundle(masterData.rewardBundle);
		if(itemBundle == null)
		{
			Debug.Log("Null rewardBundle: " + masterData.id + ", " + masterData.rewardBundle);
			return true;
		}

        UserStore userStore = _gameData.GetProfileData<UserStore>();
        if (masterData.purchaseType == StoreItem.PurchaseType.ONE_TIME_PURCHASE
			&& userStore.AlreadyPurchased(masterData.id))
		{
			Debug.Log("Purchased, do not show again");
			return false;
		}

		return true;
	}
}
