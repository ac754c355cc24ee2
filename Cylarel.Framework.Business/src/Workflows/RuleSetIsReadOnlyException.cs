/*
 * Defines the exception raised when code tries to modify a read-only rule set. The parameterless
 * constructor hands the base class a resource message. The message overloads pass the caller's
 * text through unchanged. The protected constructor rebuilds the instance during deserialization.
 * Reads of Message go through the override, which falls back to the same resource text when the
 * stored message is null or empty, whichever constructor or serialization path created the
 * instance.
 */
#region Using Directives

using System;
using System.Runtime.Serialization;

using Cylarel.Framework.Business.Properties;

#endregion

namespace Cylarel.Framework.Business.Workflows
{
    /// <summary>
    /// The exception that is thrown when attempting to modify a read only <see cref="RuleSet"/>.
    /// </summary>
    [Serializable]
    public class RuleSetIsReadOnlyException :
        Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RuleSetIsReadOnlyException"/> class.
        /// </summary>
        public RuleSetIsReadOnlyException()
            : base(Resources.ExceptionRuleSetIsReadOnly)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RuleSetIsReadOnlyException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public RuleSetIsReadOnlyException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RuleSetIsReadOnlyException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        /// <param name="ex">The inner exception.</param>
        public RuleSetIsReadOnlyException(string message, Exception ex)
            : base(message, ex)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RuleSetIsReadOnlyException"/> class.
        /// </summary>
        /// <param name="info">
        /// The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> that holds the serialized object data about the exception being thrown.
        /// </param>
        /// <param name="context">
        /// The <see cref="T:System.Runtime.Serialization.StreamingContext"></see> that contains contextual information about the source or destination.
        /// </param>
        protected RuleSetIsReadOnlyException(SerializationInfo info, StreamingContext context) 
            : base(info, context)
        {
        }

        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        /// <returns>The error message that explains the reason for the exception, or an empty string("").</returns>
        public override string Message
        {
            get
            {
                // Null and empty are treated alike. For example, new
                // RuleSetIsReadOnlyException("") stores an empty message, so this branch replaces
                // it.
                if (string.IsNullOrEmpty(base.Message))
                {
                    // This is the same resource string the parameterless constructor uses, so both
                    // routes report identical text.
                    return Resources.ExceptionRuleSetIsReadOnly;
                }
                // A non-empty message is returned exactly as supplied or deserialized.
                return base.Message;
            }
        }
    }
}
