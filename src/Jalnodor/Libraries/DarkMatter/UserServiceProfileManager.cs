/*
 * Caches UserServiceProfile objects by user id behind a lazily created singleton and hands them
 * out through RSG promises. Initialize must complete first: it stores the six collaborators,
 * empties the cache and waits for the data model to initialize before setting initialized, and
 * most methods reject with an Uninitialized error until then. Single-id lookups return the cached
 * profile, reload it when it reports requiresSync, or create, load and cache a new one. List
 * lookups run those single lookups one after another and then answer from the cache. The local
 * user is whichever cached profile matches _darkMatter.userID.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using RSG;


namespace Jalnodor.Libraries.DarkMatter
{
	public class UserServiceProfileManager : IUserServiceProfileManager 
	{
		private IDarkMatter _darkMatter = null;
		private IManifest _manifest = null;

		private IUserService _userService = null;

		private UserServiceDataModel _dataModel = null;
		private INetworkManager _networkManager = null;
		private IGameService _gameService = null;

		//users
		private Dictionary<string, UserServiceProfile> userProfiles = new Dictionary<string, UserServiceProfile>();

		/// <summary>
		/// Upper bound on ids per list request; getUserData rejects a list of 26 or more ids with
		/// MAX_USER_FETCH_COUNT before any fetch starts.
		/// </summary>
		private int _maxUserDataFetchCount = 25;
		public int maxUserDataFetchCount { get { return _maxUserDataFetchCount; } }

		//singleton
		private static UserServiceProfileManager _instance = null;

		private UserServiceProfileManager() {  }
		/// <summary>
		/// Builds the manager on first access; it stays uninitialized until one of the Initialize
		/// overloads resolves.
		/// </summary>
		public static UserServiceProfileManager Instance  {

			get {
				if (_instance == null) {
					_instance = new UserServiceProfileManager ();
				}

				return _instance;
			}

		}

		/// <summary>
		/// Clears cached profiles and the user token, then drops the instance so the next Instance
		/// access builds a fresh manager that must be initialized again.
		/// </summary>
		public static void Reset()  {
			_instance.reset ();
			_instance = null;
		}


		//indicates if the manager has been initialized.
		public bool initialized { get; private set; }

		/// <summary>
		/// Convenience overload that wires in the default singleton of each collaborator.
		/// </summary>
		public IPromise<Response> Initialize() { 
			return Initialize (Manifest.Instance, DarkMatter.Instance, UserService.Instance, UserServiceDataModel.Instance, NetworkManager.Instance, GameService.Instance);
		}

		public IPromise<Response> Initialize(IManifest manifest, IDarkMatter darkMatter, IUserService userService, UserServiceDataModel dataModel, INetworkManager networkManager, IGameService gameService ) {
			// All six dependencies are checked before any field is assigned, so a rejected call
			// leaves the manager's earlier state untouched.
			if (manifest == null ||
			    darkMatter == null ||
			    userService == null ||
			    dataModel == null ||
			    networkManager == null ||
			    gameService == null) 
			{
				return Promise<Response>.Rejected( DarkMatterErrorService.Instance.errorWithEvent( DarkMatterErrorCode.DependenciesNull.ToString(), "_usinite" ) );
			}


			_manifest = manifest;
			_darkMatter = darkMatter;
			_dataModel = dataModel;
			_userService = userService;
			_networkManager = networkManager;
			_gameService = gameService;

			// Each Initialize starts from an empty cache, discarding profiles cached before it.
			userProfiles = new Dictionary<string, UserServiceProfile>();

			// initialized turns true only once the data model has initialized from the manifest;
			// if that promise rejects, the rejection passes to the caller and the flag keeps its
			// previous value.
			return _dataModel.Initialize(manifest).Then(( rsp ) => {

				initialized = true;
				return Promise<Response>.Resolved( new Response() );
			});
		}

		/// <summary>
		/// Shared by Reset and resetUserToken; it empties the profile cache as well as the token
		/// and leaves the initialized flag as it is.
		/// </summary>
		private void reset(){
			userProfiles = new Dictionary<string, UserServiceProfile>();

			if (_userService != null) {
				_userService.userToken = string.Empty;
			}
		}


		public IPromise<Response> addUserData( UserServiceProfile userProfile, bool overwrite = false ) {

			if (!initialized) { return Promise<Response>.Rejected( DarkMatterErrorService.Instance.errorWithEvent( DarkMatterErrorCode.Uninitialized.ToString(), "_usadde", string.Empty ) ); }

			if (userProfile == null || string.IsNullOrEmpty(userProfile.userId) ) {
				return Promise<Response>.Rejected( DarkMatterErrorService.Instance.errorWithEvent( UserServiceErrorCode.ADD_INVALID_USER.ToString(), "_usadde", string.Empty ) );
			}

			// Without overwrite, an id already cached is rejected and the cached profile is kept;
			// with overwrite the new object replaces it.
			if (!overwrite && userProfiles.ContainsKey (userProfile.userId)) {
				return Promise<Response>.Rejected( DarkMatterErrorService.Instance.errorWithEvent( UserServiceErrorCode.ADD_USER_ALREADY_EXISTS.ToString(), "_usadde", userProfile.userId ) );
			}

			userProfiles[userProfile.userId] = userProfile;
			return Promise<Response>.Resolved (new Response ());
		}
			
		/// <summary>
		/// Builds a view of the cache without fetching and without checking initialized; ids not
		/// cached map to null, repeated ids collapse into one key, and a null or empty list yields
		/// null. Example: ids a and b with only a cached gives {a: profile, b: null}.
		/// </summary>
		public Dictionary<string, UserServiceProfile> getUserDictionary( List<string> userIds) {

			if (userIds != null && userIds.Count > 0) {
				Dictionary<string, UserServiceProfile> returnDict = new Dictionary<string, UserServiceProfile> ();

				foreach (string id in userIds) {
					if (userProfiles.ContainsKey (id)) {
						returnDict [id] = userProfiles [id];
					} else {
						returnDict [id] = null;
					}
				}

				return returnDict;
			}
			return null;

		}

		/// <summary>
		/// Accepts a list of user ids, and fetchs user data from any that are not found.  to limit fetch requests use
		/// the fetchQueueId to reference a set of allowable IDs from the manifest.  This needs the manifest to be loaded.
		/// fetches will only happen if the fetchId is defined in the manifest.
		/// </summary>
		public IPromise <Dictionary<string, UserServiceProfile>> getUserData( List<string> userIds, bool fetchIfNotFound, bool stopOnFail, string fetchQueueId  ) {

			if (!initialized) { return Promise<Dictionary<string, UserServiceProfile>>.Rejected( DarkMatterErrorService.Instance.errorWithEvent( DarkMatterErrorCode.Uninitialized.ToString(), "_usgete", string.Empty, fetchQueueId ) ); }
			if (userIds == null || userIds.Count == 0) { return Promise<Dictionary<string, UserServiceProfile>>.Rejected( DarkMatterErrorService.Instance.errorWithEvent( UserServiceErrorCode.INVALID_USER_ID.ToString(), "_usgete", string.Empty, fetchQueueId ) ); }
			if (userIds.Count > maxUserDataFetchCount) { return Promise<Dictionary<string, UserServiceProfile>>.Rejected( DarkMatterErrorService.Instance.errorWithEvent( UserServiceErrorCode.MAX_USER_FETCH_COUNT.ToString(), "_usgete", string.Empty, fetchQueueId )); }
			if (string.IsNullOrEmpty(fetchQueueId)) { return Promise<Dictionary<string, UserServiceProfile>>.Rejected( DarkMatterErrorService.Instance.errorWithEvent( UserServiceErrorCode.INVALID_FETCH_ID.ToString(), "_usgete", string.Empty, string.Empty ) ); }
			// The fetch id must be a key of fetchConfig on the UserServiceDataModel singleton; an
			// unknown id rejects before any request.
			if (!UserServiceDataModel.Instance.fetchConfig.ContainsKey(fetchQueueId)) {
				return Promise<Dictionary<string, UserServiceProfile>>.Rejected( DarkMatterErrorService.Instance.errorWithEvent( UserServiceErrorCode.FETCH_ID_NOT_IN_MANIFEST.ToString(), "_usgete", string.Empty, fetchQueueId ) );

			}

			var getUserPromise = new Promise<Dictionary<string, UserServiceProfile>> ();

			// Select is lazy, so no single-id lookup starts here; Promise.Sequence invokes each
			// factory only after the previous one resolved, and the first rejection rejects the
			// whole request.
			var getUserSequence = userIds.Select(id => getUserDataSequenceable(id, fetchIfNotFound, fetchQueueId));
			var seqPromise = Promise.Sequence(getUserSequence);
			seqPromise.Catch(error => {
				getUserPromise.Reject(error);
			}).Done(() => {
				// On success the result is read back from the cache, so each requested id maps to
				// its cached profile.
				getUserPromise.Resolve(getUserDictionary(userIds));
			});

			return getUserPromise;
		}

		/// <summary>
		/// Adapts the typed single-id promise to the untyped factory Promise.Sequence expects,
		/// discarding the profile and keeping only success or failure.
		/// </summary>
		private Func<IPromise> getUserDataSequenceable(string userid, bool fetchIfNotFound, string fetchQueueId) {
			return () => {
				var seqPromise = new Promise();
				getUserData(userid, fetchIfNotFound, fetchQueueId)
                	.Catch(error => { seqPromise.Reject(error); })
                	.Done(res => { seqPromise.Resolve(); });
            	return seqPromise;
        	};
		}
			
		public IPromise<UserServiceProfile> getUserData(string userid, bool fetchIfNotFound, string fetchQueueId ) {
			if (!initialized) { return Promise<UserServiceProfile>.Rejected( DarkMatterErrorService.Instance.errorWithEvent( DarkMatterErrorCode.Uninitialized.ToString(), "_usgete", userid, fetchQueueId ) ); }

			if (string.IsNullOrEmpty(userid)) { return Promise<UserServiceProfile>.Rejected( DarkMatterErrorService.Instance.errorWithEvent( UserServiceErrorCode.INVALID_USER_ID.ToString(), "_usgete", string.Empty, fetchQueueId ) ); }
			if (string.IsNullOrEmpty(fetchQueueId)) { return Promise<UserServiceProfile>.Rejected( DarkMatterErrorService.Instance.errorWithEvent( UserServiceErrorCode.INVALID_FETCH_ID.ToString(), "_usgete", userid, string.Empty ) ); }

			var getUserPromise = new Promise<UserServiceProfile> ();

			if (userProfiles.ContainsKey (userid)) {
				//user profile has been found but not updated for some time, refresh
				if (userProfiles[userid].requiresSync ) {
					// A cached but stale profile is reloaded, and the caller gets the load promise
					// itself rather than getUserPromise.
					return userProfiles[userid].loadUserProfile(fetchQueueId, false);
				}

				//user info all already cached
				getUserPromise.Resolve (userProfiles [userid]);
			}

			//if the user id isnt in the current profiles, create a new one and cache it, otherwise reject error
			else if (fetchIfNotFound) {

				// The new profile is cached only once its load succeeds, so a failed fetch leaves
				// no entry and a later call tries the fetch again.
				var userProfile = new UserServiceProfile (userid, _networkManager, _gameService);
				userProfile.loadUserProfile(fetchQueueId, false)
                    .Catch(error => {
                        getUserPromise.Reject(error);
                    })
					.Done(rsp => {
						userProfiles [userProfile.userId] = userProfile;
						getUserPromise.Resolve (userProfile);
					});

			}

			else {
				// With fetchIfNotFound false, an uncached id is an error rather than a null
				// result; in the list form this rejects the whole request.
				getUserPromise.Reject( DarkMatterErrorService.Instance.errorWithEvent( UserServiceErrorCode.USER_PROFILE_NOT_FOUND.ToString(), "_usgete", userid, fetchQueueId) );
			}

			return getUserPromise;
		}

		public IPromise<Dictionary<string, UserServiceProfile>> getAllUserData() 
		{
			if (!initialized) { return Promise<Dictionary<string, UserServiceProfile>>.Rejected( DarkMatterErrorService.Instance.errorWithEvent( DarkMatterErrorCode.Uninitialized.ToString(), "_usgete", string.Empty, string.Empty ) ); }
			// Resolves with the cache dictionary field itself rather than a new dictionary.
			return Promise<Dictionary<string, UserServiceProfile>>.Resolved (userProfiles);
		}

		//local user
		public IPromise<Response> setLocalUserData(UserServiceProfile localUserProfile) {

			//not initialized
			if (!initialized) { return Promise<Response>.Rejected( DarkMatterErrorService.Instance.errorWithEvent( DarkMatterErrorCode.Uninitialized.ToString(), "_ussete", string.Empty, string.Empty ) ); }

			var localUserPromise = new Promise<Response> ();

			// A null profile, or one whose id already matches _darkMatter.userID, resolves without
			// changing anything.
			if (localUserProfile != null) {

				if (localUserProfile.userId != _darkMatter.userID) {
					// Adds without overwrite, so a profile whose id is already cached rejects with
					// ADD_USER_ALREADY_EXISTS and the local user id stays unchanged; the id is
					// switched only after the add succeeds.
					addUserData (localUserProfile, false)
                    .Catch(error => { localUserPromise.Reject(error); })
					.Done(rsp => {
						_darkMatter.userID = localUserProfile.userId;
						localUserPromise.Resolve (new Response());
					});
				}
				else {
					localUserPromise.Resolve (new Response ());
				}
			}

			else {
				localUserPromise.Resolve (new Response ());
			}

			return localUserPromise;
		}

		public void resetUserToken() {
			// Goes through reset, which also empties the profile cache.
			reset ();
		}
			
		public UserServiceProfile getLocalUserData() {

			// Returns null instead of rejecting when not initialized, when no local user id is
			// set, or when that id has no cached profile.
			if (initialized && !string.IsNullOrEmpty(_darkMatter.userID) && userProfiles.ContainsKey(_darkMatter.userID)) {
				return userProfiles [_darkMatter.userID];
			} 

			return null;
		}

		public IPromise<Response> initializeNewLocalUserProfile(  ) {
			if (!initialized) { return Promise<Response>.Rejected( DarkMatterErrorService.Instance.errorWithEvent( DarkMatterErrorCode.Uninitialized.ToString(), "_usinitusre" ) ); }

			if (!_manifest.hasManifest) { return Promise<Response>.Rejected( DarkMatterErrorService.Instance.errorWithEvent( UserServiceErrorCode.MANIFEST_ERROR.ToString(), "_usinitusre" ) ); }
			if (string.IsNullOrEmpty(_darkMatter.userID)) { return Promise<Response>.Rejected( DarkMatterErrorService.Instance.errorWithEvent( UserServiceErrorCode.INITIALIZE_NEW_USER_FAILED_NO_USERID.ToString(), "_usinitusre" ) ); }



			// A missing entry or a null one is replaced by a new profile for the local id; an
			// existing profile is reset in place instead.
			if (!userProfiles.ContainsKey (_darkMatter.userID) || userProfiles [_darkMatter.userID] == null) {
				userProfiles [_darkMatter.userID] = new UserServiceProfile (_darkMatter.userID, _networkManager, _gameService);
			}

			return userProfiles [_darkMatter.userID].setToInitialValues ();
		}


	}
}
