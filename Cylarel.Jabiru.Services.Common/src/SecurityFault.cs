using System;
using System.Runtime.Serialization;
using Cylarel.Jabiru.Services.Common.Properties;

namespace Cylarel.Jabiru.Services.Common
{
    /// <summary>
    /// Defines a fault raised due to the client not having permissions
    /// to perform the requested action.
    /// </summary>
    [Serializable, DataContract]
    public class SecurityFault
    {
        private string _message;

        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityFault"/> class.
        /// </summary>
        public SecurityFault() : this(Resources.PermissionDeniedMessage)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityFault"/> class with the specified exception message.
        /// </summary>
        /// <param name="exceptionMessage">The exception message.</param>
        public SecurityFault(string exceptionMessage)
        {
            _message = exceptionMessage;
        }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        [DataMember]
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
            }
        }
    }
}
