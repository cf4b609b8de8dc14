using BestHTTP;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Jalnodor.Libraries.DarkMatter;
using TinyJSON;

namespace Jalnodor.Libraries.DarkMatter
{
    /// <summary>
    /// ErrorData - code and msg for dark matter error
    /// </summary>
    public class ErrorData
    {
        /// <summary>
        /// Code and message for one registered error key. DarkMatterErrorService copies them into
        /// each new DarkMatterError.
        /// </summary>
        public int code;
        public string msg;

        public ErrorData(int code, string msg)
        {
            this.code = code;
            this.msg = msg;
        }

    }

    /// <summary>
    /// Exception carrying a numeric code and, for HTTP failures, the decoded body and the headers.
    /// </summary>
    public class DarkMatterError : Exception
    {
        /// <summary>
        /// DARK MATTER ERROR RANGE,  legacy ranges reclaimed for these errors
        /// </summary>
        public const int DARK_MATTER_ERROR_RANGE = 0;

        /// <summary>
        /// Key in the server's JSON error body that holds its numeric error code.
        /// </summary>
        private const string GAMESERVICER_RESPONSE_KEY_CODE = "code";

        //! VALUES MAP DarkMatterErrorCode type enum
        internal static Dictionary<string, ErrorData> _dmErrors = new Dictionary<string, ErrorData>()
        {
            { DarkMatterErrorCode.Undefined.ToString(),                 new ErrorData( ( (-1) + DARK_MATTER_ERROR_RANGE ), "An undefined error has occurred" ) },
            { DarkMatterErrorCode.NoError.ToString(),                   new ErrorData( ( 0 + DARK_MATTER_ERROR_RANGE ), "No error." ) },
            { DarkMatterErrorCode.Uninitialized.ToString(),             new ErrorData( ( 1 + DARK_MATTER_ERROR_RANGE ), "The library has not be initialized." ) },
            { DarkMatterErrorCode.MissingHiveInstance.ToString(),       new ErrorData( ( 2 + DARK_MATTER_ERROR_RANGE ), "Dark Matter requires a running instance of Hive manager in order to initialize." ) },
            { DarkMatterErrorCode.AlreadyInitialized.ToString(),        new ErrorData( ( 3 + DARK_MATTER_ERROR_RANGE ), "The library has already been initialized." ) },
            { DarkMatterErrorCode.DependenciesNull.ToString(),          new ErrorData( ( 4 + DARK_MATTER_ERROR_RANGE ), "One or more library dependencies are null." ) },
            { DarkMatterErrorCode.DependenciesUninitialized.ToString(), new ErrorData( ( 5 + DARK_MATTER_ERROR_RANGE ), "One or more library dependencies have not been initialized." ) },
            { DarkMatterErrorCode.NotImplemented.ToString(),            new ErrorData( ( 6 + DARK_MATTER_ERROR_RANGE ), "This feature has not yet been implemented." ) },

            //GameManager
            { DarkMatterErrorCode.InitNewUserManifestNodeMissing.ToString(),   new ErrorData( ( 7 + DARK_MATTER_ERROR_RANGE ), "The GameService library node is missing from the manifest." ) },
            { DarkMatterErrorCode.AccountMergeConflict.ToString(),       new ErrorData( ( 29 + DARK_MATTER_ERROR_RANGE ), "An account already exists for the provided facebook account." ) },
            
            //GameServiceManifest 
            { DarkMatterErrorCode.ManifestNotFound.ToString(),                 new ErrorData( ( 8 + DARK_MATTER_ERROR_RANGE ), "There was no manifest found for the give game / platform / version." ) },
            { DarkMatterErrorCode.AlreadyCheckingForUpdate.ToString(),          new ErrorData( ( 9 + DARK_MATTER_ERROR_RANGE ), "A manifest update check is already in progress." ) },
            { DarkMatterErrorCode.FailedToGetManifest.ToString(),               new ErrorData( ( 10 + DARK_MATTER_ERROR_RANGE ), "An error was encountered trying to get the manifest." ) },
            { DarkMatterErrorCode.UnableToHandleManifestResponse.ToString(),    new ErrorData( ( 11 + DARK_MATTER_ERROR_RANGE ), "The library was unable to handle the game server manifest response." ) },
            { DarkMatterErrorCode.ManifestResponseMissingKeys.ToString(),       new ErrorData( ( 12 + DARK_MATTER_ERROR_RANGE ), "Missing required keys in JSON response." ) },

            //GameServiceConnection 
            { DarkMatterErrorCode.NoNetworkConnectivity.ToString(),         new ErrorData( ( 13 + DARK_MATTER_ERROR_RANGE ), "There is currently no network connection. Please check your network setting and try again." ) },
            { DarkMatterErrorCode.ConfigInvalid.ToString(),                 new ErrorData( ( 14 + DARK_MATTER_ERROR_RANGE ), "The current game service configuration is invalid." ) },
            { DarkMatterErrorCode.SessionInvalid.ToString(),                new ErrorData( ( 15 + DARK_MATTER_ERROR_RANGE ), "An error was encountered trying to get the manifest." ) },
            { DarkMatterErrorCode.LibraryThrottlingReqeust.ToString(),      new ErrorData( ( 16 + DARK_MATTER_ERROR_RANGE ), "The library was unable to handle the game server manifest response." ) },
        };

        /// <summary>
        /// [current] The code.
        /// </summary>
        public int code;

        /// <summary>
        /// [For Http error] The to HTTPResponse data.
        /// </summary>
        public Dictionary<string, object> data;

        /// <summary>
        /// [For Http error] The to HTTPResponse headers.
        /// </summary>
        public Dictionary<string, List<string>> headers;


        /// <summary>
        /// Initializes a new instance of the <see cref="DarkMatterError"/> class.
        /// a default "null" constructor... empty error for unmitigated handling problems / useful when you WANT to disregard error &  use hard-code known-fail
        /// </summary>
        public DarkMatterError()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DarkMatterError"/> class.
        /// ( used within darkmatter error response printing )
        /// </summary>
        /// <param name="response">Response.</param>
        public DarkMatterError(HTTPResponse response) : base(response != null ? response.Message : string.Empty)
        {
            // A null response gives an empty message, code 0 and no data or headers.
            if (response != null)
            {
                headers = response.Headers;

                // The body is decoded only when there is text.
                if (!string.IsNullOrEmpty(response.DataAsText))
                {
                    try
                    {
                        data = JSON.Load(response.DataAsText).Make<Dictionary<string, object>>();
                    }
                    catch (Exception)
                    {
                        data = null;
                    }
                }
                if (data != null && data.ContainsKey(GAMESERVICER_RESPONSE_KEY_CODE))
                {
                    // The server code is mapped through getErrorForCode and the enum value is
                    // stored as an int, so code then holds a DarkMatterErrorCode value, not the
                    // server number. A body of {"code":40001} stores NetworkRequestError, and
                    // unlisted server codes store Undefined.
                    code = (int)getErrorForCode(System.Convert.ToInt32(data[GAMESERVICER_RESPONSE_KEY_CODE]));
                }
                else
                {
                    // Without a code in the body the HTTP status is used, such as 503, so code
                    // means different things depending on the body. shouldRetry works on status
                    // values in the 400-599 range.
                    code = response.StatusCode;
                }
            }
        }

        /// <summary>
        /// DarkMatterError constructor with just int code
        /// </summary>
        /// <param name="code"> message code.</param>
        public DarkMatterError(int code) : this(code, string.Empty, null, null)
        {
        }


        /// <summary>
        /// DarkMatterError constructor with code and message
        /// </summary>
        /// <param name="code"> message code.</param>
        /// <param name="msg"> message.</param>
        public DarkMatterError(int code, string msg) : this(code, msg, null, null)
        {
        }


        /// <summary>
        /// DarkMatterError constructor with code, msg and data dictionary
        /// </summary>
        /// <param name="code"> message code.</param>
        /// <param name="msg"> message.</param>
        /// <param name="data"> data.</param>
        public DarkMatterError(int code, string msg, Dictionary<string, object> data) : this(code, msg, data, null)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="DarkMatterError"/> class.
        /// DarkMatterError constructor with all four HTTPResponse constructor values
        /// </summary>
        /// <param name="code"> message code.</param>
        /// <param name="msg"> message.</param>
        /// <param name="data"> data.</param>
        /// <param name="headers"> headers.</param>
        public DarkMatterError(int code, string msg, Dictionary<string, object> data, Dictionary<string, List<string>> headers) : base(msg)
        {
            // The message goes to the base Exception. Code, data and headers are kept as given,
            // nulls included.
            this.code = code;
            this.data = data;
            this.headers = headers;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DarkMatterError"/> class.
        /// </summary>
        /// <param name="code">Code.</param>
        /// <param name="ex">Ex.</param>
        public DarkMatterError(int code, Exception ex) : base(ex.Message, ex)
        {
            // ex must not be null, since its Message is read before this body runs. The original
            // exception is kept as InnerException.
            this.code = code;
        }

        #region Conversion

        /// <summary>
        /// Gets the server side code from the error enum.
        /// </summary>
        /// <returns>The server code for error.</returns>
        /// <param name="error">Error type.</param>
        public static int getServerCodeForError(DarkMatterErrorCode error)
        {
            // Enum values with no server counterpart return -1.
            int code = -1;

            switch (error)
            {
                // 4xx
                case DarkMatterErrorCode.NetworkRequestError: code = 40001; break;
                case DarkMatterErrorCode.InvalidInput: code = 40002; break;
                case DarkMatterErrorCode.ThirdPartyNotSupported: code = 40003; break;
                case DarkMatterErrorCode.InvalidTournamentId: code = 40004; break;
                case DarkMatterErrorCode.InvalideMCSKey: code = 40101; break;
                case DarkMatterErrorCode.InvalidMCSBuildId: code = 40102; break;
                case DarkMatterErrorCode.InvalidUserSessionToken: code = 40103; break;
                case DarkMatterErrorCode.InvalidMCSSignature: code = 40104; break;
                case DarkMatterErrorCode.InvalidThirdPartyToken: code = 40105; break;
                case DarkMatterErrorCode.InvalidUserCredentials: code = 40106; break;
                case DarkMatterErrorCode.InvalidMCSInstallId: code = 40107; break;
                case DarkMatterErrorCode.InvalidMCS_Timestamp: code = 40108; break;
                case DarkMatterErrorCode.AccessProhibited: code = 40501; break;
                case DarkMatterErrorCode.AccountMergeConflict: code = 40901; break;

                //5xx
                case DarkMatterErrorCode.NotImplemented: code = 50002; break;
                case DarkMatterErrorCode.DatabaseError: code = 50003; break;
            }

            return code;
        }

        /// <summary>
        /// Gets the error for code.
        /// </summary>
        /// <returns>The error for code.</returns>
        /// <param name="code">Code.</param>
        public static DarkMatterErrorCode getErrorForCode(int code)
        {
            // Inverse of getServerCodeForError. A code added to one switch must be added to the
            // other for the round trip to hold.
            switch (code)
            {
                //4xx
                case 40001: return DarkMatterErrorCode.NetworkRequestError;
                case 40002: return DarkMatterErrorCode.InvalidInput;
                case 40003: return DarkMatterErrorCode.ThirdPartyNotSupported;
                case 40004: return DarkMatterErrorCode.InvalidTournamentId;
                case 40101: return DarkMatterErrorCode.InvalideMCSKey;
                case 40102: return DarkMatterErrorCode.InvalidMCSBuildId;
                case 40103: return DarkMatterErrorCode.InvalidUserSessionToken;
                case 40104: return DarkMatterErrorCode.InvalidMCSSignature;
                case 40105: return DarkMatterErrorCode.InvalidThirdPartyToken;
                case 40106: return DarkMatterErrorCode.InvalidUserCredentials;
                case 40107: return DarkMatterErrorCode.InvalidMCSInstallId;
                case 40108: return DarkMatterErrorCode.InvalidMCS_Timestamp;
                case 40501: return DarkMatterErrorCode.AccessProhibited;
                case 40901: return DarkMatterErrorCode.AccountMergeConflict;

                // 5xx
                case 50002: return DarkMatterErrorCode.NotImplemented;
                case 50003: return DarkMatterErrorCode.DatabaseError;
            }

            // Any server code not listed maps to Undefined.
            return DarkMatterErrorCode.Undefined;
        }

        /// <summary>
        /// Determines whether is should retry the specified code.
        /// </summary>
        /// <returns><c>true</c> if should retry the specified code; otherwise, <c>false</c>.</returns>
        /// <param name="code">Code.</param>
        public static bool shouldRetry(int code)
        {
            //retry for 5xx
            if (code >= 500 && code <= 599) { return true; }

            //don't retry for 4xx
            if (code >= 400 && code <= 499) { return false; }

            //don't retry by default
            return false;
        }

        #endregion

        #region ToStrings

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.</returns>
        public override string ToString()
        {
            // The message part is left out when Message is null or empty.
            string str = "DarkMatterError - code:" + code;
            if (!string.IsNullOrEmpty(Message))
            {
                str += " msg:" + Message;
            }
            return str;
        }

        /// <summary>
        /// Returns a verbose string representing the error.
        /// </summary>
        /// <returns>A string of the error value.</returns>
        public string ToStringVerbose()
        {
            // Starts from ToString, so verbose output always begins with the code and message.
            string str = ToString();

            if (data != null && data.Count > 0) str += "\ndata:" + Data;

            if (headers != null && headers.Count > 0) str += "\nheaders" + headers;

            return str;
        }

        #endregion
    }
}
