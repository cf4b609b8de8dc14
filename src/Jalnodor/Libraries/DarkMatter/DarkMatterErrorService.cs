using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalnodor.Libraries.DarkMatter
{
    /// <summary>
    /// Dark matter error service. A singleton implementation of a class role to generate 
    /// DarkMatter errors and optionally send error information over a platform defined reporting and event system. 
    /// 
    /// This class is a port of the DarkMatter Library that was
    /// setup to work as a stand alone library but be consumable as a dependency in the Nucleons Galactex platform.
    /// 
    /// </summary>
    public class DarkMatterErrorService
    {
        private const string tag = "DarkMatterErrorService";

        /// <summary>
        /// mappedd key to error data
        /// </summary>
        Dictionary<string, ErrorData> _errors = new Dictionary<string, ErrorData>();

        /// <summary>
        /// dummyError - dummy DarkMatterError used when unknown error constructed
        /// </summary>
        DarkMatterError _dummyError = new DarkMatterError(-1, "Undefined error type");

        private DarkMatterErrorService()
        {
        }

        static DarkMatterErrorService _instance = null;
        /// <summary>
        /// Created on first access. Each new instance starts with no registered errors.
        /// </summary>
        public static DarkMatterErrorService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DarkMatterErrorService();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Clears the shared instance, so all registered errors are lost until registerErrors runs
        /// again, for example through DarkMatter.PreInitialize.
        /// </summary>
        public void Reset()
        {
            _instance = null;
        }

        /// <summary>
        /// Sets the _errors.
        /// </summary>
        /// <param name="errors">Errors.</param>
        public void registerErrors(Dictionary<string, ErrorData> errors)
        {
            // The first registration of a key wins. Later duplicates are logged and ignored, so
            // registering the same table twice changes nothing.
            errors.ToList().ForEach(x =>
            {
                // Entries with a null or empty key are logged and skipped.
                if (string.IsNullOrEmpty(x.Key))
                {
                    LogService.Log("DarkMatterErrorService :: error config with a null or empty key");
                    return;
                }

                if (!_errors.ContainsKey(x.Key))
                {
                    _errors.Add(x.Key, x.Value);
                }
                else
                {
                    LogService.Log("DarkMatterErrorService :: error config already contains an instance for key:" + x.Key);
                }
            });
        }

        #region Errors

        /// <summary>
        /// Error the specified errorKey.
        /// </summary>
        /// <param name="errorKey">Error key.</param>
        public DarkMatterError error(string errorKey)
        {
            // Also sends the generic "_dmerror" analytics event.
            return error(errorKey, null, null, true);
        }

        /// <summary>
        /// Error the specified errorKey and data.
        /// </summary>
        /// <param name="errorKey">Error key.</param>
        /// <param name="data">Data.</param>
        public DarkMatterError error(string errorKey, Dictionary<string, object> data)
        {
            return error(errorKey, data, null, true);
        }

        /// <summary>
        /// Error the specified errorKey, data and headers.
        /// </summary>
        /// <param name="errorKey">Error key.</param>
        /// <param name="data">Data.</param>
        /// <param name="headers">Headers.</param>
        public DarkMatterError error(string errorKey, Dictionary<string, object> data, Dictionary<string, List<string>> headers, bool sendEvent = true)
        {
            // Unknown keys return the same shared dummy error object on every call, with code -1,
            // and the given data and headers are not attached to it.
            DarkMatterError retVal = _dummyError;

            //get error from config
            if (_errors.ContainsKey(errorKey))
            {
                // Known keys get a new error on each call, carrying the registered code and
                // message plus the given data and headers.
                retVal = new DarkMatterError(_errors[errorKey].code, _errors[errorKey].msg, data, headers);
            }

            //send event
            if (sendEvent) DarkMatter.Instance.LogDarkMatterError(errorKey, retVal);

            return retVal;
        }

        /// <summary>
        /// Errors with event.
        /// </summary>
        /// <returns>The with event.</returns>
        /// <param name="errorKey">Error key.</param>
        /// <param name="eventName">Event name.</param>
        /// <param name="customParameters">Custom parameters.</param>
        public DarkMatterError errorWithEvent(string errorKey, string eventName, params string[] customParameters)
        {
            return errorWithEvent(errorKey, null, null, eventName, customParameters);
        }

        /// <summary>
        /// Errors with event.
        /// </summary>
        /// <returns>The with event.</returns>
        /// <param name="errorKey">Error key.</param>
        /// <param name="data">Data.</param>
        /// <param name="eventName">Event name.</param>
        /// <param name="customParameters">Custom parameters.</param>
        public DarkMatterError errorWithEvent(string errorKey, Dictionary<string, object> data, string eventName, params string[] customParameters)
        {
            return errorWithEvent(errorKey, data, null, eventName, customParameters);
        }

        /// <summary>
        /// Errors with event.
        /// </summary>
        /// <returns>The with event.</returns>
        /// <param name="errorKey">Error key.</param>
        /// <param name="data">Data.</param>
        /// <param name="headers">Headers.</param>
        /// <param name="eventName">Event name.</param>
        /// <param name="customParameters">Custom parameters.</param>
        internal DarkMatterError errorWithEvent(string errorKey, Dictionary<string, object> data, Dictionary<string, List<string>> headers, string eventName, params string[] customParameters)
        {
            // Passing false here means only the caller's custom event is sent, not the generic
            // "_dmerror" one as well.
            DarkMatterError err = error(errorKey, data, headers, false/* do not send update "dark matter error event" */);

            //prepare and send event
            DarkMatter.Instance.LogDarkMatterError(eventName, errorKey, customParameters);

            return err;
        }

        /// <summary>
        /// Converts a general exception to a DarkMatterError
        /// </summary>
        /// <returns>The exception.</returns>
        /// <param name="ex">Ex.</param>
        public DarkMatterError error(Exception ex)
        {
            if (ex != null)
            {
                // This is an exact type match. A DarkMatterError is returned as is, while a
                // subclass of it is wrapped and logged like any other exception.
                if (ex.GetType() == typeof(DarkMatterError))
                {
                    return ex as DarkMatterError;
                }
                // Logged as event "_dmexe" with the exception message as the key. An empty message
                // sends nothing.
                DarkMatter.Instance.LogDarkMatterError("_dmexe", ex.Message);

                // general exception
                return new DarkMatterError(-1, ex);
            }

            // A null exception yields the registered Undefined error and sends its "_dmerror"
            // event.
            return error(DarkMatterErrorCode.Undefined.ToString());
        }

        #endregion
    }
}
