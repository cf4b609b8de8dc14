/*
 * Builds store tabs from models. AddTab clones the header and body patterns under their roots,
 * injects them, applies the store's visual colors, starts both unselected and links header
 * selection to body selection. AddTabs then selects the first tab, and Clear destroys the clones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.Store;
using Zenject;

public class TabView : MonoBehaviour
{
	[Inject]
    private DiContainer _container;

	[Inject]
	protected GameData _gameData;

	/// <summary>
	/// Vertically scrolling tabs with at most this many items get scrolling turned off: 8 items
	/// disable it, while 9 keep it.
	/// </summary>
	private const int TOTAL_ITEM_PAGES_VERTICAL = 8;

	public List<TabItemModel> models = new List<TabItemModel>();

	public Transform rootHeader;
	public TabHeader patternHeader;

	public Transform rootBody;
	public TabBody patternBody;

	public List<TabItemView> items = new List<TabItemView>();

	public void Start()
	{
		// Patterns stay hidden so only their clones are seen.
		if(patternHeader.gameObject.activeSelf)
		{
			patternHeader.gameObject.SetActive(false);
		}
		if(patternBody.gameObject.activeSelf)
		{
			patternBody.gameObject.SetActive(false);
		}
	}

	public void AddTab(TabItemModel model)
	{
		StoreConfig.Visual visual = _gameData.GetGlobalData<StoreConfig>().visual;

		TabItemView item = new TabItemView();

		// header
		item.header = Instantiate(patternHeader, rootHeader);
		_container.InjectGameObject(item.header.gameObject);

		item.header.gameObject.SetActive(true);
		
		item.header.SetModel(model);
		item.header.SetSelectedHeaderOutlineColor(visual.GetOutlineColor());
		item.header.SetSelectedHSLColor(visual.tabColor);
		item.header.OnSelected(false);

		// body
		item.body = Instantiate(patternBody, rootBody);
		_container.InjectGameObject(item.body.gameObject);

		item.body.gameObject.SetActive(true);

		item.body.SetModel(model);
		item.body.OnSelected(false);
		// Subscribed after the unselected setup, so from here on the body follows its header's
		// toggle.
		item.header.OnTabSelected += item.body.OnSelected;
		
		items.Add(item);

		// Disable content drag vertical if the list items is less than the max items per page
		ScrollRect scrollRect = item.body.GetComponentInChildren<ScrollRect>();
		if(scrollRect.vertical && model.items.Count <= TOTAL_ITEM_PAGES_VERTICAL)
		{
			scrollRect.enabled = false;
		}
	}

	public void AddTabs(List<TabItemModel> models)
	{
		foreach(TabItemModel model in models)
		{
			AddTab(model);
		}
		
		SelectTab(0);
	}

	public void SelectTab(int idx)
	{
		// An index past the end is ignored; otherwise turning the toggle on fires the selection
		// chain when it was off.
		if(idx >= items.Count)
		{
			// Do Nothing
			return;
		}

		items[idx].header.Selected(true);
	}

	public TabItemView GetCurrentTab()
	{
		// Returns null when no toggle is on.
		return items.FirstOrDefault(x => x.header._toggle.isOn);
	}

	[ContextMenu("Clear")]
	public void Clear()
	{
		foreach(TabItemView item in items)
		{
			Destroy(item.body.gameObject);
			Destroy(item.header.gameObject);
		}
		items.Clear();
		models.Clear();
	}
}
