namespace Jalnodor.Libraries.DarkMatter
{
    /// <summary>
    /// Errors with the text string they correspond to
    /// </summary>
    public enum DarkMatterErrorCode
    {
        /// <summary>
        /// No explicit values, so NoError is 0 and also the default. Each later code's number is
        /// its position, from Uninitialized 1 to Undefined 33. Add new codes after Undefined so
        /// stored or compared numbers keep their meaning. The trailing comments hold the text each
        /// code corresponds to.
        /// </summary>
        NoError,							//	                		                ="No equivalent error code"
        /// <summary>
        /// Codes 1 to 6 cover library set-up and dependencies.
        /// </summary>
        Uninitialized,						//			                            ="Prior to using methods on Dark Matter, the library needs to be initialized with the Initialize method"
        MissingHiveInstance,				//	                		            ="Jalnodor.Libraries.DarkMatter.DarkMatter instance was not attached to the GameObject"
        AlreadyInitialized,					//		                                ="Dark Matter is already initialized such that it cannot be initialized again unless it is invalidated first"
        DependenciesNull,					//				                        ="The dependencies for a service have not be instantiated. If the developers are using Dark Matter, they should not be seeing this error."
        DependenciesUninitialized,			//												="The dependencies for a service have not been initialized. "
        NotImplemented,						//														="This method has been called such that the behavior is not defined or available."
        InitNewUserManifestNodeMissing,		//				="Before saving profile, the ManifestService class needs to initialize a new user manifest to check if the profile has already been initialized with a revision ID"
        /// <summary>
        /// Codes 8 to 12 come from the manifest service.
        /// </summary>
        ManifestNotFound,					//				                        ="The manifest can be reset with the InvalidateManifest() method such that the next request initializes the manifest if it has not already been setup"
        AlreadyCheckingForUpdate,			//		                                ="The manifest.CheckForUpdate method can only be called one time within this object. It's likely already been called from the server and is being handled if you're seeing this error."
        FailedToGetManifest,				//		                                ="There was some issue which resulted in the manifest service not having a manifest to use."
        UnableToHandleManifestResponse,		//		                                ="The response from the manifest is not a JSON object which is something the service can not handle"
        ManifestResponseMissingKeys,		//		                                ="The response from the server's manifequ were missing required keys. These keys need to come from the server to continue normal operation"
        NoNetworkConnectivity,				//		                                ="The game has lost network connectivity or was is in a state where it identifies as having lost connection."
        ConfigInvalid,						//		                                ="The configuration for the game service details something that is invalid"
        SessionInvalid,						//		                                ="The operation, e.g. logging in a player as a facebook user, is being done where the session is still in initialized. A new session id needs to be created before this operation should be done again."
        /// <summary>
        /// The library raises this itself when it holds back a request sent too often.
        /// AccessProhibited is the separate throttling code.
        /// </summary>
        LibraryThrottlingReqeust,			//		                                ="Library has recognized that a request to one of the back end services is occurring too frequently and will wait to send the next request to prevent unnecessary calls to darkmatter servers."
        /// <summary>
        /// Used when a request reached the backend but came back with a non-success status. Backend
        /// error codes may come with it.
        /// </summary>
        NetworkRequestError,				//				                        ="The request is successfully sent to the backend but yields an error status code which is different from the successful http code. Usually, there are also an associated dark matter error codes that we are receiving alongside"
        InvalidInput,						//				                        ="Request input containts invalid input format"
        ThirdPartyNotSupported,				//				                        ="Current service will not support third party integration which results to failure"
        InvalidTournamentId,				//				                        ="Tournament ID used was invalid"
        /// <summary>
        /// Codes 21 to 27 each report a request header or credential value the backend rejected.
        /// </summary>
        InvalideMCSKey,						//				                        ="The value of the X-B-MCS-KEY used in section 3.1.1. is not valid"
        InvalidMCSBuildId,					//				                        ="The value of the X-B-MCS-BUILD-ID used in section 3.1.1. is not valid"
        InvalidUserSessionToken,			//				                        ="The value of the X-M-SESS-TOK used in section 3.1.1. is not valid"
        InvalidMCSSignature,				//				                        ="The value of the X-B-MCS-SIGNATURE used in section 3.1.1. is not valid"
        InvalidThirdPartyToken,				//				                        ="The value of the X-B-TP-KEY used in section 3.1.1. is not valid. This key is only sent when using a third-party e.g Facebook"
        InvalidUserCredentials,				//				                        ="The user account cannot be found in the Collection DB."
        InvalidMCSInstallId,				//				                        ="The value of the X-B-MCS-INSTALLATION-ID used in section 3.1.1. is not valid. Use the value that was generated from the previous request"
        InvalidJSONResponse,                // //				                        ="Received is expecting a valid json response"
        AccountMergeConflict,               //				                        ="Current playerId already has a registered player"
        InvalidMCS_Timestamp,               //				                        ="Mcs final conversion to Unix timestamp is an issue"
        AccessProhibited,                   //										="Throttling"
        DatabaseError,                      //                                      ="The Database is not available or hung in processing the request" 
        /// <summary>
        /// Last, at 33. Covers any received error not mapped above.
        /// </summary>
        Undefined									//														="Error received is not definied"
    }
}
