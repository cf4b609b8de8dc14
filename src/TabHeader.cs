/*
 * Tab button driven by a Toggle. Awake routes every toggle change to OnSelected and then to
 * OnTabSelected, which TabView links to the tab body. Colors go to the selected labels' outline
 * and to the selected image's material, which is cloned once per header.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.GameKit.Store;
using Zenject;

public class TabHeader : MonoBehaviour
{
	[Inject]
    protected DiContainer _container;

	public Toggle _toggle;
	public RawImage selectedImage;
	public List<TextMeshProUGUI> _txtHeaders;
	public List<TextMeshProUGUI> _txtSelectedHeaders;

	public Action<bool> OnTabSelected;

	private bool isMaterialCloned = false;

	public void Awake()
	{
		_toggle.onValueChanged.AddListener(ToggleChanged);
	}

	/// <summary>
	/// Setting isOn invokes onValueChanged only when the value actually changes.
	/// </summary>
	public void Selected(bool value)
	{
		_toggle.isOn = value;
	}

	private void ToggleChanged(bool value)
	{
		OnSelected(value);

		if(OnTabSelected != null)
		{
			OnTabSelected(value);
		}
	}

	public virtual void SetModel(TabItemModel model)
	{
		_txtHeaders.ForEach(x => x.text = model.header);
	}

	public virtual void SetSelectedHeaderOutlineColor(Color color)
	{
		_txtSelectedHeaders.ForEach(x => x.outlineColor = color);
	}

	public virtual void SetSelectedHSLColor(StoreConfig.HSLColor color)
	{
		// The clone keeps these shader values from reaching other headers that share the material.
		CloneMaterial();

		selectedImage.material.SetFloat("_HueShift", color.h);
		selectedImage.material.SetFloat("_Sat", color.s);
		selectedImage.material.SetFloat("_Light", color.l);
	}

	public virtual void OnSelected(bool value)
	{

	}

	private void CloneMaterial()
	{
		if(isMaterialCloned)
		{
			return;
		}

		selectedImage.material = Instantiate(selectedImage.material);
		isMaterialCloned = true;
	}
}
