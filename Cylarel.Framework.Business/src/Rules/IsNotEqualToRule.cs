namespace Cylarel.Framework.Business.Rules
{
    using System;

    /// <summary>
    ///   The rule class to evaluate if two values are not equal.
    /// </summary>
    /// <typeparam name="TComparison"> The type of the comparison. </typeparam>
    public class IsNotEqualToRule<TComparison> : Rule
        where TComparison : IComparable<TComparison>
    {
        #region Fields

        /// <summary>
        ///   Stores the first value to compare.
        /// </summary>
        private readonly TComparison _firstValue;

        /// <summary>
        ///   Stores the second value to compare.
        /// </summary>
        private readonly TComparison _secondValue;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="IsNotEqualToRule{TComparison}" /> class.
        /// </summary>
        /// <param name="firstValue"> The first value. </param>
        /// <param name="secondValue"> The second value. </param>
        public IsNotEqualToRule(TComparison firstValue, TComparison secondValue)
            : this(firstValue, secondValue, string.Empty, false)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="IsNotEqualToRule{TComparison}" /> class.
        /// </summary>
        /// <param name="firstValue"> The first value. </param>
        /// <param name="secondValue"> The second value. </param>
        /// <param name="failureMessage"> The default failure message. </param>
        public IsNotEqualToRule(TComparison firstValue, TComparison secondValue, string failureMessage)
            : this(firstValue, secondValue, failureMessage, false)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="IsNotEqualToRule{TComparison}" /> class.
        /// </summary>
        /// <param name="firstValue"> The first value. </param>
        /// <param name="secondValue"> The second value. </param>
        /// <param name="failureMessage"> The default failure message. </param>
        /// <param name="haltRulesOnFailure"> if set to <c>true</c> then halt rules on failure. </param>
        public IsNotEqualToRule(
            TComparison firstValue, TComparison secondValue, string failureMessage, bool haltRulesOnFailure)
            : base(failureMessage, haltRulesOnFailure)
        {
            _firstValue = firstValue;
            _secondValue = secondValue;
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
                return Cylarel.Framework.Business.Properties.Resources.RuleFailureMessageIsNotEqualToRule;
            }
        }

        /// <summary>
        ///   Gets the first value to be evaluated.
        /// </summary>
        private TComparison FirstValue
        {
            get
            {
                return _firstValue;
            }
        }

        /// <summary>
        ///   Gets the second value to be evaluated.
        /// </summary>
        private TComparison SecondValue
        {
            get
            {
                return _secondValue;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///   Executes the rule.
        /// </summary>
        protected internal override void Execute()
        {
            if (FirstValue != null)
            {
                IsFailure = FirstValue.CompareTo(SecondValue) == 0;
            }
            else
            {
                IsFailure = SecondValue == null;
            }
        }

        #endregion
    }
}
