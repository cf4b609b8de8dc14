/*
 * Contract for keeping user service profiles. It covers initialization, adding and reading
 * profiles by user id, and managing the local user's profile and token. Most operations return RSG
 * promises, so their results arrive through the promise callbacks and not as return values.
 * getUserDictionary, getLocalUserData and resetUserToken act directly instead. The second
 * Initialize overload receives the manifest, network manager and other services the manager works
 * with.
 */
using RSG;
using System.Collections.Generic;

namespace Jalnodor.Libraries.DarkMatter
{
	public interface IUserServiceProfileManager
	{
		int maxUserDataFetchCount { get; }

		IPromise<Response> Initialize();
		IPromise<Response> Initialize(IManifest manifest, IDarkMatter darkMatter, IUserService userService, UserServiceDataModel dataModel, INetworkManager networkManager, IGameService gameService);
		IPromise<Response> addUserData(UserServiceProfile userProfile, bool overwrite);
		Dictionary<string, UserServiceProfile> getUserDictionary(List<string> userIds);
		IPromise<Dictionary<string, UserServiceProfile>> getUserData(List<string> userIds, bool fetchIfNotFound, bool stopOnFail, string fetchQueueId);
		IPromise<UserServiceProfile> getUserData(string userid, bool fetchIfNotFound, string fetchQueueId);
		IPromise<Dictionary<string, UserServiceProfile>> getAllUserData();
		IPromise<Response> setLocalUserData(UserServiceProfile localUserProfile);
		void resetUserToken();
		UserServiceProfile getLocalUserData();
		IPromise<Response> initializeNewLocalUserProfile();
	}
}
