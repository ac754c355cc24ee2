namespace Cylarel.Framework.Business.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [DebuggerNonUserCode()]
    internal class Resources
    {
        #region Fields

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        #endregion

        #region Constructors

        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        #endregion

        #region Properties

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager(
                        "Cylarel.Framework.Business.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }

                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }

            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up the localized message for an invalid property name.
        /// </summary>
        internal static string ExceptionInvalidPropertyNameSpecified
        {
            get
            {
                return ResourceManager.GetString("ExceptionInvalidPropertyNameSpecified", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The property &apos;{0}&apos; within the owner object is not the format &apos;{1}&apos;.
        /// </summary>
        internal static string ExceptionInvalidPropertyTypeFormat
        {
            get
            {
                return ResourceManager.GetString("ExceptionInvalidPropertyTypeFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The owner was not specified.
        /// </summary>
        internal static string ExceptionOwnerNotSpecified
        {
            get
            {
                return ResourceManager.GetString("ExceptionOwnerNotSpecified", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The property name was not specified.
        /// </summary>
        internal static string ExceptionPropertyNameNotSpecified
        {
            get
            {
                return ResourceManager.GetString("ExceptionPropertyNameNotSpecified", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cannot modify the rule set.The rule set is currently in a read-only state.
        /// </summary>
        internal static string ExceptionRuleSetIsReadOnly
        {
            get
            {
                return ResourceManager.GetString("ExceptionRuleSetIsReadOnly", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to One or more rules failed to validate.
        /// 
        ///{0}.
        /// </summary>
        internal static string ExceptionRulesFailedMessageFormat
        {
            get
            {
                return ResourceManager.GetString("ExceptionRulesFailedMessageFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No failure was encountered.
        /// </summary>
        internal static string NoFailureEncountered
        {
            get
            {
                return ResourceManager.GetString("NoFailureEncountered", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Values are not equal due to IsEqualToRule failing.
        /// </summary>
        internal static string RuleFailureMessageIsEqualToRule
        {
            get
            {
                return ResourceManager.GetString("RuleFailureMessageIsEqualToRule", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to IsFalse rule failed to validate.
        /// </summary>
        internal static string RuleFailureMessageIsFalseRule
        {
            get
            {
                return ResourceManager.GetString("RuleFailureMessageIsFalseRule", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to IsGreaterThan rule failed to validate.
        /// </summary>
        internal static string RuleFailureMessageIsGreaterThanRule
        {
            get
            {
                return ResourceManager.GetString("RuleFailureMessageIsGreaterThanRule", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to First value is greater than the second value and is required to be less than or equal to the second value.
        /// </summary>
        internal static string RuleFailureMessageIsLessThanOrEqualToRule
        {
            get
            {
                return ResourceManager.GetString("RuleFailureMessageIsLessThanOrEqualToRule", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to IsLessThan rule failed to validate.
        /// </summary>
        internal static string RuleFailureMessageIsLessThanRule
        {
            get
            {
                return ResourceManager.GetString("RuleFailureMessageIsLessThanRule", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Values are equal and are required to be inequal due to IsNotEqualToRule not failing.
        /// </summary>
        internal static string RuleFailureMessageIsNotEqualToRule
        {
            get
            {
                return ResourceManager.GetString("RuleFailureMessageIsNotEqualToRule", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to IsNotNull rule failed to validate.
        /// </summary>
        internal static string RuleFailureMessageIsNotNullRule
        {
            get
            {
                return ResourceManager.GetString("RuleFailureMessageIsNotNullRule", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to IsTrue rule failed to validate.
        /// </summary>
        internal static string RuleFailureMessageIsTrueRule
        {
            get
            {
                return ResourceManager.GetString("RuleFailureMessageIsTrueRule", resourceCulture);
            }
        }

        #endregion
    }
}
