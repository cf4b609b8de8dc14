/*
 * Base class for the sync and async manifest loaders, holding the dependencies their constructors
 * fill in and the progress, wait flag and retry counter they update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using Hearts.UI.GenericDialog;
using Jalnodor.Libraries.DarkMatter;
using UnityEngine;
using LanvaTia.App.Core.Bootstrapping;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Core.ManifestUtil;
using LanvaTia.App.Localization;

public class IManifestBootstrapLoader
{
	protected Manifest _manifest;
	protected Func<IEnumerator, Coroutine> _coroutine;
	protected GameData _gameData;
	protected GameEventManager _eventManager;
	protected DialogManager _dialogManager;
	protected LocalizationManager _localizationManager;
	protected GameServiceConfiguration _gameServiceConfig;

	protected bool _isWaitForSync  = false;
	protected float _progress = 0.0f;
	protected int _numRetry = 0;

	/// <summary>
	/// Copies every manifest value into GameData as prototype data.
	/// </summary>
	protected void AddPrototypeData()
	{
		Dictionary<string, TinyJSON.Variant> manifestData = _manifest.GetValues();
		_gameData.AddPrototypeData (manifestData);		
	}

	protected void ConfigProxy ()
	{
		bool isEnable = _manifest.GetValue<bool>(false, "gameService", "proxy", "enabled");
		if (isEnable == true)
		{
			string host = _manifest.GetValue<string>("http://localhost", "gameService", "proxy", "host");	
			int port = _manifest.GetValue<int>(8888, "gameService", "proxy", "port");
			if (host.StartsWith ("http://")==false) {
				host = "http://" + host;
			}
			string localProxy = string.Format("{0}:{1}", host, port);
			HTTPManager.Proxy = new HTTPProxy(new Uri(localProxy), null, true);
		}
	}

}
