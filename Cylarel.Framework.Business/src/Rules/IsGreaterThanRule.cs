using System;

namespace Cylarel.Framework.Business.Rules
{
    /// <summary>
    /// A rule for checking a value against a greater than operation. If the first value is not greater than the second value then the rule fails.
    /// </summary>
    /// <typeparam name="TComparison">A generic type that implements the IComparable interface.</typeparam>
    public class IsGreaterThanRule<TComparison> : Rule where TComparison : IComparable<TComparison>
    {
        private readonly TComparison _firstValue;
        private readonly TComparison _secondValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="IsGreaterThanRule{T}"/> class.
        /// </summary>
        /// <param name="secondValue">The second value.</param>
        /// <param name="firstValue">The first value.</param>
        public IsGreaterThanRule(TComparison firstValue, TComparison secondValue)
            : this(firstValue, secondValue, string.Empty, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IsGreaterThanRule{T}"/> class.
        /// </summary>
        /// <param name="secondValue">The second value.</param>
        /// <param name="firstValue">The first value.</param>
        /// <param name="failureMessage">The failure message.</param>
        public IsGreaterThanRule(TComparison firstValue, TComparison secondValue, string failureMessage)
            : this(firstValue, secondValue, failureMessage, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IsGreaterThanRule{T}"/> class.
        /// </summary>
        /// <param name="secondValue">The second value.</param>
        /// <param name="firstValue">The first value.</param>
        /// <param name="failureMessage">The failure message.</param>
        /// <param name="haltRulesOnFailure">if set to <c>true</c> the rule will halt the flow of subsequent rules.</param>
        public IsGreaterThanRule(TComparison firstValue, TComparison secondValue, string failureMessage, bool haltRulesOnFailure)
            : base(failureMessage, haltRulesOnFailure)
        {
            _firstValue = firstValue;
            _secondValue = secondValue;
        }

        /// <summary>
        /// Executes the implementation logic of the default rule.
        /// </summary>
        protected internal override void Execute()
        {
            if (FirstValue != null)
            {
                IsFailure = FirstValue.CompareTo(SecondValue) <= 0;
            }
            else
            {
                IsFailure = true;
            }
        }

        /// <summary>
        /// Gets the default failure message that is set when a default message is not provided.
        /// </summary>
        /// <value>The default failure message that is set when a default message is not provided.</value>
        protected override string DefaultFailureMessage
        {
            get { return Properties.Resources.RuleFailureMessageIsGreaterThanRule; }
        }

        /// <summary>
        /// Gets the first value.
        /// </summary>
        /// <value>The first value.</value>
        private TComparison FirstValue
        {
            get { return _firstValue; }
        }

        /// <summary>
        /// Gets the second value.
        /// </summary>
        /// <value>The second value.</value>
        private TComparison SecondValue
        {
            get { return _secondValue; }
        }
    }
}
