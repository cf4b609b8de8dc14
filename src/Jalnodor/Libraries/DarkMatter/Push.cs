/*
 * Singleton push-notification service that connects to a native Android plugin and registers the
 * device's push token with the game service backend. PreInitialize registers the push error table.
 * Initialize checks its dependencies and the manifest switch, creates a persistent
 * PushNativeBridge object, passes its name to the plugin's static init, then marks itself
 * initialized. When _onTokenEvent on the bridge gets a JSON payload with a token, the token is
 * stored and updateTokenForUser posts the user id, session token and push token to the
 * updatePushToken endpoint. requestPermissions only records a PlayerPrefs flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using TinyJSON;
using UnityEngine;
using RSG;

namespace Jalnodor.Libraries.DarkMatter
{
    public class Push : IPush
    {
	    /// <summary>
	    /// Set only at the end of a successful Initialize; requestPermissions, updateTokenForUser
	    /// and the token handlers all check it first.
	    /// </summary>
	    public	bool 	initialized 	{ get; private set; }
        public	string 	token	        { get { return _token; } }
	    
	    //================================================================================
        // Properties
	    //--------------------------------------------
	    
        private string _token { get; set; }
        
        //================================================================================
        // Variables
        //--------------------------------------------
        
        [NonSerialized] private PushNativeBridge 	_bridge;
        private IDarkMatter                     	_darkMatter;
        private IManifest                       	_manifest;
        private INetworkManager                 	_networkManager;
        private IGameService                    	_gameService;
        private IUserService                    	_userService;

        /// <summary>
        /// requestPermissions rejects while this is non-null; WaitForNotificationPermissions
        /// resolves it and sets it back to null.
        /// </summary>
        private Promise<Response>	_action	= null;

        /// <summary>
        /// Filled in Initialize from whether the PlayerPrefs key exists, not from its value.
        /// </summary>
        private bool _hasRequetedPermissions = false;

        //================================================================================
        // Singleton Instance
        //--------------------------------------------

        static private Push _instance = null;
        
        /// <summary>
        /// Created on first access, so after Reset the next access builds a new service with no
        /// token and not initialized.
        /// </summary>
        static public Push Instance
        {
            get
            {
                if( _instance == null )
                {
                    _instance = new Push();
                }
                
                return _instance;
            }
        }

        /// <summary>
        /// PushNode.Reset calls this so a forced retry starts from a new service.
        /// </summary>
        static public void Reset()
        {
            _instance = null;
        }

        private Push()
        {
        }

        //================================================================================
        // Push IPush Implementation
        //--------------------------------------------

        public void PreInitialize()
        {
            DarkMatterErrorService.Instance.registerErrors( PushError._errors );
            
            // Clearing the bridge means Initialize always creates a new one.
            _instance       = this;
            _bridge         = null;
        }

        /// <summary>
        /// Uses the global singletons of each dependency.
        /// </summary>
        public IPromise<Response> Initialize()
        {
            return Initialize( Manifest.Instance, DarkMatter.Instance, NetworkManager.Instance, GameService.Instance, UserService.Instance );
        }

	    public IPromise<Response> Initialize( IManifest manifest, IDarkMatter darkMatter, INetworkManager networkManager, IGameService gameService, IUserService userService )
	    {
		    // Each early return rejects without storing anything, so the service stays
		    // uninitialized and Initialize can be called again.
		    if( manifest == null || darkMatter == null || networkManager == null || gameService == null )
		    { return Promise<Response>.Rejected(DarkMatterErrorService.Instance.error(DarkMatterErrorCode.DependenciesNull.ToString())); }

		    if( !manifest.initialized || !gameService.initialized )
		    { return Promise<Response>.Rejected(DarkMatterErrorService.Instance.error(DarkMatterErrorCode.DependenciesUninitialized.ToString())); }

		    // Push is refused when the manifest's pushService enabled value is false.
		    if( !manifest.GetValue( true, "pushService", "enabled" ) )
		    { return Promise<Response>.Rejected(DarkMatterErrorService.Instance.error(PushErrorCode.MANIFEST_DISABLED.ToString())); }

		    _manifest 			= manifest;
		    _darkMatter 		= darkMatter;
		    _networkManager 	= networkManager;
		    _gameService 		= gameService;
		    _userService 		= userService;

		    // Only the key's presence is checked; requestPermissions writes it.
		    _hasRequetedPermissions = PlayerPrefs.HasKey("Push:has_requested_permissions");

		    //---------------------------------
		    // build GameObject for native bridge

		    GameObject go 			= new GameObject( "PushNativeBridge" );
		    _bridge 				= go.AddComponent<PushNativeBridge>();
		    // The bridge object survives scene loads, so token messages still reach it later.
		    GameObject.DontDestroyOnLoad( go );

		    PushLibrary = new AndroidJavaClass( "com.jalnodor.darkmatter.push.PushUnityPlugin" );

		    using( var pushPluginProxy = new AndroidJavaClass( "com.jalnodor.darkmatter.push.PushUnityPlugin" ) )
		    {
			    // Passes "PushNativeBridge", the bridge object's name, to the plugin's static
			    // init.
			    pushPluginProxy.CallStatic( "init", go.name );
		    }

			initialized = true;            

		    return Promise<Response>.Resolved( new Response() );
	    }

        //===================================
        // Permission Requests

        public IPromise<Response> requestPermissions()
        {
            // After these two checks it only writes the PlayerPrefs flag and resolves at once;
            // _hasRequetedPermissions is not updated here.
            if( !initialized)
            {
	    		return Promise<Response>.Rejected(DarkMatterErrorService.Instance.error(DarkMatterErrorCode.Uninitialized.ToString()));
            }

	    	if( _action != null )
	    	{
		    	return Promise<Response>.Rejected(DarkMatterErrorService.Instance.error(PushErrorCode.PERMISSION_REQUEST_IN_PROGRESS.ToString()));
	    	}
	    	
	    	PlayerPrefs.SetString("Push:has_requested_permissions", "true") ;
	    	
	    	return Promise<Response>.Resolved(new Response());
    	}

		private static AndroidJavaClass PushLibrary = null;

        //===================================
        // Token
	    //--------------------------------------------

	    public IPromise<Response> updateTokenForUser( string userId, string oldUserId )
	    {
		    if( !_instance.initialized )
		    {
			    return Promise<Response>.Rejected(DarkMatterErrorService.Instance.error(DarkMatterErrorCode.DependenciesUninitialized.ToString()));
		    }

		    // Checks run in order: user id, stored push token, then session token, each rejecting
		    // with its own PushErrorCode.
		    if( string.IsNullOrEmpty(userId) )
		    {
			    return Promise<Response>.Rejected(DarkMatterErrorService.Instance.error(PushErrorCode.USERID_NULL_OR_EMPTY.ToString()));
		    }
		    
            if( string.IsNullOrEmpty(_token) )
            {
			    return Promise<Response>.Rejected(DarkMatterErrorService.Instance.error(PushErrorCode.PUSH_TOKEN_NULL_OR_EMPTY.ToString()));
            }
		    
            if( string.IsNullOrEmpty(_userService.userToken) )
            {
			    return Promise<Response>.Rejected(DarkMatterErrorService.Instance.error(PushErrorCode.USER_SESSION_TOKEN_NULL_OR_EMPTY.ToString()));
		    }

		    Dictionary< string, System.Object > data = new Dictionary<string, object>();

			data.Add( "user_id", 		userId );
			data.Add( "user_token", 	_userService.userToken );
			data.Add( "push_token", 	_token );

			// Example: userId "b" with oldUserId "a" adds old_user_id when removeOldTokenOnUpdate
			// is on; onTokenEvent passes null, so its uploads never include it.
			if( _instance._manifest.GetValue( true, "pushService", "removeOldTokenOnUpdate" ) && !string.IsNullOrEmpty(oldUserId) && userId != oldUserId )
			{
			    data.Add( "old_user_id", oldUserId );
			}
            
			IGameServiceConfigurationService 	config 	= Push.Instance._gameService.getConfigService();
            // POSTs the data to the updatePushToken endpoint path built from the DarkMatter user
            // ID and game token; the caller gets the request's promise.
            GameServiceRequest        			request = new GameServiceRequest( HTTPMethods.Post, config.getEndpointPath( "updatePushToken", Push.Instance._darkMatter.userID, Push.Instance._darkMatter.gameToken ), data, true, Push.Instance._networkManager, Push.Instance._gameService );

		    return request.send();
	    }


	    //--------------------------
	    // Token Event

	    private void onTokenEvent( string token )
	    {
		    if ( !_instance.initialized )
		    {
			    LogService.LogError( "PUSH::onTokenEvent service uninitialized." );
			    return;
		    }
		    
		    if( string.IsNullOrEmpty(token) )
		    {
			    LogService.LogError( "PUSH::onTokenEvent token is null or empty." );
			    return;
		    }
		    
		    // Stored before the upload, so a failed upload still leaves the token for later
		    // updateTokenForUser calls.
		    _token = token;
		    
			// Upload failures are only logged; nothing retries them.
			updateTokenForUser(_darkMatter.userID, null).Catch( ( err ) => {  LogService.LogError( "PUSH::onTokenEvent failed - error:" + err.Message); } );
	    }

	    /// <summary>
	    /// Settles the pending permission action and clears it, so a new request is no longer
	    /// rejected as in progress.
	    /// </summary>
	    private static IEnumerator WaitForNotificationPermissions()
	    {
			_instance._action.Resolve( new Response() );
		    _instance._action = null;
		    yield return null;
	    }

	    //================================================================================
	    // Nested Class PushNativeBridge
	    //--------------------------------------------

	    public class PushNativeBridge : MonoBehaviour
	    {
		    //================================================================================
		    // UnityMessages
		    //--------------------------------------------

		    [UnityEngine.Scripting.Preserve]
		    public void	_onTokenEvent( string data )
		    {
			    // Messages that arrive before Initialize finishes are dropped.
			    if( !_instance.initialized )
			    {
				    return;
			    }

			    // Parses the payload with TinyJSON into a string-keyed dictionary.
			    Dictionary< string, System.Object > values = JSON.Load( data ).Make<Dictionary< string, System.Object >>();

			    string token            = null;

			    if( values != null )
			    {
			        // A missing "token" key gives an empty string and a non-string value gives
			        // null; both are skipped below.
			        token           = values.ContainsKey( "token" ) ? values[ "token" ] as string : String.Empty;
			    }
			    
			    // Logged at error level for every message that passes the initialized check,
			    // whether or not it carried a token.
			    LogService.LogError( "PUSH::_onTokenEvent processed.");

			    if( !String.IsNullOrEmpty( token ) )
			    {
			        _instance.onTokenEvent( token );
			    }
		    }

		    //--------------------------------------------

		    [UnityEngine.Scripting.Preserve]
		    public void _onPushEvent( string data )
		    {
		    }
	    }

	    //================================================================================
	    // Private Variables
	    //--------------------------------------------

		private int 	_permissionRequestDefaultTimescale 		= 1;
	    private int 	_permissionRequestDefaultTimeout			= 5;
    }
}
