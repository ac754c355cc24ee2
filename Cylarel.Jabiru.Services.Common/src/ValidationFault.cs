using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Cylarel.Jabiru.Services.Common
{
    /// <summary>
    /// Defines a fault raised due to a validation error.
    /// </summary>
    [Serializable, DataContract]
    public class ValidationFault
    {
        private string _message;
        private BindingList<string> _validationErrors;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationFault"/> class.
        /// </summary>
        public ValidationFault()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationFault"/> class.
        /// </summary>
        /// <param name="validationMessage">The validation message.</param>
        public ValidationFault(string validationMessage) : this(validationMessage, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationFault"/> class.
        /// </summary>
        /// <param name="validationMessage">The validation message.</param>
        /// <param name="validationMessages">The validation messages.</param>
        public ValidationFault(string validationMessage, BindingList<string> validationMessages)
        {
            Message = validationMessage;
            ValidationErrors = validationMessages;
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

        /// <summary>
        /// Gets or sets the validation errors.
        /// </summary>
        /// <value>The validation errors.</value>
        [System.Runtime.Serialization.DataMember]
        public BindingList<string> ValidationErrors
        {
            get
            {
                return _validationErrors;
            }
            set
            {
                _validationErrors = value;
            }
        }
    }
}
