/*
 * Contract for tracking user type strings in dynamic, server and combined lists. The values can be
 * taken from a manifest, set from the server, and appended to request URLs. The add and remove
 * methods each have an overload for a single string and one for a list.
 */
using System.Collections.Generic;

namespace Jalnodor.Libraries.DarkMatter
{
	/// <summary>
	/// Selected through SetUserTypeMethod and read back through usertypeMethod.
	/// </summary>
	public enum UsertypeMethod
	{
		Override,
		Additive
	}

	public interface IUsertypes
	{
		bool initialized { get; }

		void PreInitialize();
		void Initialize();
		void Initialize(IManifest manifest);

		string AddUsertypesToRequestURL(string url);

		IList<string> userTypesDynamic { get; }
		IList<string> userTypesServer { get; }
		IList<string> userTypesAll { get; }

		void UpdateValuesFromManifest(IManifest manifest);

		void SetServerUserTypes(List<string> ut);

		bool AddUserType(string ut);
		bool AddUserType(List<string> utList);

		bool RemoveUserType(string ut);
		bool RemoveUserType(List<string> utList);

		void ClearAllUserTypes();

		UsertypeMethod usertypeMethod { get; }
		bool SetUserTypeMethod(UsertypeMethod type);
	}
}
