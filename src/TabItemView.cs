/*
 * Header and body instances that TabView creates for one tab.
 */
using System;
using UnityEngine;

[Serializable]
public class TabItemView
{
	public TabHeader header;
	public TabBody body;
}
