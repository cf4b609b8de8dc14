using System.Linq;
namespace Jalnodor.Libraries.DarkMatter
{
    public enum GameServiceErrorCode
    {                                       //	mismatch error []      ="No equivalent error code"
        /// <summary>
        /// MANIFEST_INVALID is 1000 and DEFAULT_CONFIG_INVALID 1001. The rest count on to
        /// RESOLVE_CONFLICT_INVALID_PARAMETERS at 1009. No member is 0, so a default value matches
        /// none of them. Add new codes at the end.
        /// </summary>
        MANIFEST_INVALID=1000,              //  UnknownService         ="Current service is not known to services"            
        DEFAULT_CONFIG_INVALID=1001,            //   ManifestParameterMissing           ="Manifest parameter is missing value "
        ACTIVECONFIG_INVALID_MANIFEST,      //   ManifestParameterMissing          ="Manifest parameter is missing value "
        ACTIVECONFIG_INVALID_DEFAULT,       //   ManifestParameterMissing          ="Manifest parameter is missing value "
        URL_INVALID,                        //    ManifestParameterMissing          ="Manifest parameter is missing value "
        FAILED_TO_IDENTIFY,                 //                                      ="Failed to get any request from server"
        CONFIGURATION_CHANGED_ISSUE,             //    ManifestParameterMissing          ="Manifest parameter is missing value"
        INSTALLID_ALREADY_SET,              //                                         ="Installation ID is already recognized by the service which results to failure"
        LOGIN_FACEBOOK_INVALID_TOKEN,       //                                         ="Login to facebook received invalid access token"
        RESOLVE_CONFLICT_INVALID_PARAMETERS        //                                         ="Resolve conflict received invalid token or user id"
    }
}
