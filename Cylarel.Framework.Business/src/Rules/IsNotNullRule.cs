namespace Cylarel.Framework.Business.Rules
{
    using Cylarel.Framework.Business.Properties;

    /// <summary>
    ///   The rule class to evaluate if an item is not null.
    /// </summary>
    /// <typeparam name="TItem"> The type of test item. </typeparam>
    public class IsNotNullRule<TItem> : Rule
        where TItem : class
    {
        #region Fields

        /// <summary>
        ///   Stores the test value.
        /// </summary>
        private readonly TItem _testValue;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="IsNotNullRule{TItem}" /> class.
        /// </summary>
        /// <param name="value"> The value. </param>
        public IsNotNullRule(TItem value)
            : this(value, string.Empty, false)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="IsNotNullRule{TItem}" /> class.
        /// </summary>
        /// <param name="value"> The value. </param>
        /// <param name="failureMessage"> The default failure message. </param>
        public IsNotNullRule(TItem value, string failureMessage)
            : this(value, failureMessage, false)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="IsNotNullRule{TItem}" /> class.
        /// </summary>
        /// <param name="value"> The value. </param>
        /// <param name="failureMessage"> The default failure message. </param>
        /// <param name="haltRulesOnFailure"> if set to <c>true</c> then halt rules on failure. </param>
        public IsNotNullRule(TItem value, string failureMessage, bool haltRulesOnFailure)
            : base(failureMessage, haltRulesOnFailure)
        {
            _testValue = value;
        }

        #endregion

        #region Properties

        /// <summary>
        ///   Gets the test value.
        /// </summary>
        private TItem TestValue
        {
            get
            {
                return _testValue;
            }
        }

        /// <summary>
        ///   When implemented in a derived class, returns the default failure message to be used when the rule executes.
        /// </summary>
        /// <value> The default failure message. </value>
        protected override string DefaultFailureMessage
        {
            get
            {
                return Cylarel.Framework.Business.Properties.Resources.RuleFailureMessageIsNotNullRule;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///   Executes the rule.
        /// </summary>
        protected internal override void Execute()
        {
            IsFailure = TestValue == null;
        }

        #endregion
    }
}
