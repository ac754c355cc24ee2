namespace Cylarel.Framework.Business.Rules
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Text;
    using Cylarel.Framework.Business.Properties;

    /// <summary>
    ///   The exception class used to describe the occurrence of one or more business rule related errors.
    /// </summary>
    [Serializable]
    public class RuleException : Exception
    {
        #region Constant Fields

        /// <summary>
        ///   The serialization key for the rule messages field.
        /// </summary>
        private const string RuleMessagesSerializationKey = "RuleMessages";

        #endregion

        #region Fields

        /// <summary>
        ///   Stores the rule messages.
        /// </summary>
        private readonly Collection<string> _ruleMessages = new Collection<string>();

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="RuleException" /> class.
        /// </summary>
        public RuleException()
            : this(Resources.ExceptionRulesFailedMessageFormat)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="RuleException" /> class.
        /// </summary>
        /// <param name="message"> The exception message. </param>
        public RuleException(string message)
            : base(message)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="RuleException" /> class.
        /// </summary>
        /// <param name="message"> The exception message. </param>
        /// <param name="innerException"> The inner exception. </param>
        public RuleException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="RuleException" /> class.
        /// </summary>
        /// <param name="validationMessages">The validation messages.</param>
        public RuleException(IEnumerable<string> validationMessages)
            : this(Resources.ExceptionRulesFailedMessageFormat, validationMessages)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="RuleException" /> class.
        /// </summary>
        /// <param name="message"> The exception message. </param>
        /// <param name="validationMessages">The validation messages.</param>
        public RuleException(string message, IEnumerable<string> validationMessages)
            : base(message)
        {
            foreach (string validationMessage in validationMessages)
            {
                RuleMessages.Add(validationMessage);
            }
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="RuleException" /> class with serialized data.
        /// </summary>
        /// <param name="info">
        ///   The <see cref="SerializationInfo" /> that holds the serialized object data about the exception being
        ///   thrown.
        /// </param>
        /// <param name="context">
        ///   The <see cref="StreamingContext" /> that contains contextual information about the source or destination.
        /// </param>
        protected RuleException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            _ruleMessages = info.GetValue(RuleMessagesSerializationKey, typeof(Collection<string>)) as Collection<string>;
        }

        #endregion

        #region Properties

        /// <summary>
        ///   Gets the rule messages.
        /// </summary>
        public Collection<string> RuleMessages
        {
            get
            {
                return _ruleMessages;
            }
        }

        /// <summary>
        ///   Gets a message that describes the current exception.
        /// </summary>
        /// <value> The error message that explains the reason for the exception, or an empty string("").</value>
        public override string Message
        {
            get
            {
                string result = base.Message;

                if (result.IndexOf("{0}", StringComparison.OrdinalIgnoreCase) > -1)
                {
                    StringBuilder messageBuilder = new StringBuilder(RuleMessages.Count);

                    foreach (string ruleMessage in RuleMessages)
                    {
                        messageBuilder.AppendLine(ruleMessage);
                    }

                    result = string.Format(CultureInfo.CurrentCulture, result, messageBuilder);
                }

                return result;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///   When overridden in a derived class, sets the <see cref="SerializationInfo" /> with information about the
        ///   exception.
        /// </summary>
        /// <param name="info">
        ///   The <see cref="SerializationInfo" /> that holds the serialized object data about the exception being
        ///   thrown.
        /// </param>
        /// <param name="context">
        ///   The <see cref="StreamingContext" /> that contains contextual information about the source or destination.
        /// </param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue(RuleMessagesSerializationKey, RuleMessages);
        }

        #endregion
    }
}
