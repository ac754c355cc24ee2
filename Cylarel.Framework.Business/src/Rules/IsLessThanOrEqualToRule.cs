namespace Cylarel.Framework.Business.Rules
{
    using System;

    /// <summary>
    ///   The rule class used to evaluate if the first value is less than or equal to the second value.
    /// </summary>
    /// <typeparam name="TComparison"> The comparison type. </typeparam>
    public class IsLessThanOrEqualToRule<TComparison> : Rule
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
        ///   Initializes a new instance of the <see cref="IsLessThanOrEqualToRule{TComparison}" /> class.
        /// </summary>
        /// <param name="firstValue"> The first value. </param>
        /// <param name="secondValue"> The second value. </param>
        public IsLessThanOrEqualToRule(TComparison firstValue, TComparison secondValue)
            : this(firstValue, secondValue, string.Empty, false)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="IsLessThanOrEqualToRule{TComparison}" /> class.
        /// </summary>
        /// <param name="firstValue"> The first value. </param>
        /// <param name="secondValue"> The second value. </param>
        /// <param name="failureMessage"> The default failure message. </param>
        public IsLessThanOrEqualToRule(TComparison firstValue, TComparison secondValue, string failureMessage)
            : this(firstValue, secondValue, failureMessage, false)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="IsLessThanOrEqualToRule{TComparison}" /> class.
        /// </summary>
        /// <param name="firstValue"> The first value. </param>
        /// <param name="secondValue"> The second value. </param>
        /// <param name="failureMessage"> The default failure message. </param>
        /// <param name="haltRulesOnFailure"> if set to <c>true</c> [halt rules on failure]. </param>
        public IsLessThanOrEqualToRule(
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
                return
                    Cylarel.Framework.Business.Properties.Resources.RuleFailureMessageIsLessThanOrEqualToRule;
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
                IsFailure = FirstValue.CompareTo(SecondValue) > 0;
            }
        }

        #endregion
    }
}
