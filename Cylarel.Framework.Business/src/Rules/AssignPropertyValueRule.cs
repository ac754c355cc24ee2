namespace Cylarel.Framework.Business.Rules
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Reflection;
    using Cylarel.Framework.Business.Properties;

    /// <summary>
    ///   The assign property value rule class is used to assign a value to a property on a target object.
    /// </summary>
    /// <typeparam name="TOwner"> The owner type. </typeparam>
    /// <typeparam name="TProperty"> The property type. </typeparam>
    public class AssignPropertyValueRule<TOwner, TProperty> : Rule
        where TOwner : class
    {
        #region Constructors and Destructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="AssignPropertyValueRule{TOwner,TProperty}" /> class.
        /// </summary>
        /// <param name="owner">The owner object.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The property value.</param>
        public AssignPropertyValueRule(TOwner owner, [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "1", Justification = "string.Empty is the reference.")] string propertyName, TProperty value)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner", Resources.ExceptionOwnerNotSpecified);
            }

            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName", Resources.ExceptionPropertyNameNotSpecified);
            }

            PropertyReference = owner.GetType().GetProperty(propertyName);

            if (PropertyReference == null)
            {
                throw new ArgumentOutOfRangeException("propertyName", Resources.ExceptionInvalidPropertyNameSpecified);
            }

            if (!PropertyReference.PropertyType.Equals(typeof(TProperty)))
            {
                throw new ArgumentException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        Resources.ExceptionInvalidPropertyTypeFormat,
                        propertyName,
                        typeof(TProperty).FullName),
                    "propertyName");
            }

            Owner = owner;
            PropertyName = propertyName;
            PropertyValue = value;
        }

        #endregion

        #region Properties

        /// <summary>
        ///   When implemented in a derived class, returns the default failure message to be used when the rule executes.
        /// </summary>
        /// <value> The default failure message. </value>
        protected override string DefaultFailureMessage
        {
            get
            {
                return Cylarel.Framework.Business.Properties.Resources.NoFailureEncountered;
            }
        }

        /// <summary>
        ///   Gets the name of the property.
        /// </summary>
        /// <value>The name of the property.</value>
        public string PropertyName { get; private set; }

        /// <summary>
        ///   Gets or sets the property value.
        /// </summary>
        /// <value>The property value.</value>
        public TProperty PropertyValue { get; private set; }

        /// <summary>
        ///   Gets or sets the owner object.
        /// </summary>
        /// <value>The owner object.</value>
        public TOwner Owner { get; private set; }

        /// <summary>
        ///   Gets or sets the property reference.
        /// </summary>
        /// <value>The property reference.</value>
        private PropertyInfo PropertyReference { get; set; }

        #endregion

        #region Methods

        /// <summary>
        ///   Executes this rule.
        /// </summary>
        protected internal override void Execute()
        {
            PropertyReference.SetValue(Owner, PropertyValue, null);
        }

        #endregion
    }
}
