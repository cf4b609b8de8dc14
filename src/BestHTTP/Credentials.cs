using System;

namespace BestHTTP
{
    namespace Authentication
    {
        /// <summary>
        /// Class representing an authentication credential. 
        /// </summary>
        public sealed class Credentials
        {
            /// <summary>
            /// Authentication type.
            /// </summary>
            public AuthenticationTypes Type { get; private set; }

            /// <summary>
            /// Return with the authentication username.
            /// </summary>
            public string UserName { get; private set; }

            /// <summary>
            /// Return with the authentication password.
            /// </summary>
            public string Password { get; private set; }

            /// <summary>
            /// Constructs a new Crendentials object with AuthenticationTypes.Unknown.
            /// </summary>
            public Credentials(string userName, string password)
                : this(AuthenticationTypes.Unknown, userName, password)
            { }

            /// <summary>
            /// Constructs a new Credentials object.
            /// </summary>
            public Credentials(AuthenticationTypes type, string userName, string password)
            {
                // The setters are private, so these values are fixed once built. The two-argument
                // constructor passes AuthenticationTypes.Unknown.
                this.Type = type;
                this.UserName = userName;
                this.Password = password;
            }
        }
    }
}
