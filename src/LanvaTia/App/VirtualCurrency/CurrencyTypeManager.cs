/*
 * Registry of CurrencyType assets keyed by CurrencyID, filled from the global CurrencyData by
 * loading each listed asset from loaded bundles. Lookups come in a throwing form and a
 * null-returning form. ValidateConversionRates asks each registered type to check or complete its
 * reverse rates against this registry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.App.Core;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using Zenject;


namespace LanvaTia.App.VirtualCurrency
{
	public class CurrencyTypeManager : AbstractGameSystem, IGameEventHandler
	{
		[Inject]
		private GameData         _gameData;
		[Inject]
		private GameEventManager _eventManager;
		[Inject]
		private AssetManager     _assetManager;

		public Dictionary<string, CurrencyType> m_CurrencyTypes = new Dictionary<string, CurrencyType>();
		
		public void Start()
		{
			_eventManager.AddListener (this);
		}
		/// <summary>
		/// Entries whose asset load returns null are skipped silently.
		/// </summary>
		public void OnLoadCurrencyData()
		{
			var currencyData = _gameData.GetGlobalData<CurrencyData>();
			foreach (var typeAssetName in currencyData.currencyTypeAssetNames)
			{
				
				var type = _assetManager.LoadResourceFromLoadedBundles<CurrencyType>(typeAssetName.CurrencyId);
					if (type != null)
					{
						RegisterCurrencyType (type);
					}
			}
		}

		public void HandleEvent (int eventId, object data)
		{
		}

		public CurrencyType Currency(string id)
		{
			if(!HasCurrencyType(id))
				throw new Exception("Attempting to access nonexistant currency type.");
			
			return m_CurrencyTypes[id];
		}

		public bool HasCurrencyType(string id)
		{
			if(!m_CurrencyTypes.ContainsKey(id))
				return false;
			return true;
		}

		/// <summary>
		/// The first type registered under an ID wins; later ones with the same ID are ignored.
		/// </summary>
		public void RegisterCurrencyType(CurrencyType currencyType)
		{
			if(!HasCurrencyType(currencyType.CurrencyID))
				m_CurrencyTypes.Add(currencyType.CurrencyID, currencyType);
		}

		/// <summary>
		/// Unlike Currency, this returns null for an unknown ID instead of throwing.
		/// </summary>
		public CurrencyType CurrencyType(string currencyID)
		{
			if(m_CurrencyTypes.ContainsKey(currencyID))
				return m_CurrencyTypes[currencyID];
			return null;
		}

		/// <summary>
		/// Run this after all types are registered, because each type resolves its rate keys
		/// through this registry; reverse rates added here can change types visited later in the
		/// loop.
		/// </summary>
		public void ValidateConversionRates()
		{
			//Ensure that we don't have conversions in the opposite direction of each other.
			// ex: Ronin -> Gold = 100, and Gold -> Ronin = 50
			// C1 -> C2 and C2 -> C1 must be direct inversions
			foreach(KeyValuePair<string, CurrencyType> kvp in m_CurrencyTypes)
			{
				kvp.Value.ValidateConversionRate(this);
			}
		}
			
		public override void OnLevelLoaded (Level aLevel)
		{	
		}

		public override void OnLevelReset (Level aLevel)
		{	
		}
		public override void OnAppPaused ()
		{
		}

		public override void OnAppResumed ()
		{
		}
	}
}
