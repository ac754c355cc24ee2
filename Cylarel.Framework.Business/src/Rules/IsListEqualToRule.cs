namespace Cylarel.Framework.Business.Rules
{
    using System;
    using System.Collections;
    using Cylarel.Framework.Business.Properties;

    /// <summary>
    ///   The rule class to evaluate if two lists are equal.
    /// </summary>
    /// <typeparam name="TComparison"> The type of the list. </typeparam>
    public class IsListEqualToRule<TComparison> : Rule
        where TComparison : class, IList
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
        ///   Initializes a new instance of the <see cref="IsListEqualToRule{TComparison}" /> class.
        /// </summary>
        /// <param name="firstValue"> The first value. </param>
        /// <param name="secondValue"> The second value. </param>
        public IsListEqualToRule(TComparison firstValue, TComparison secondValue)
            : this(firstValue, secondValue, string.Empty, false)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="IsListEqualToRule{TComparison}" /> class.
        /// </summary>
        /// <param name="firstValue"> The first value. </param>
        /// <param name="secondValue"> The second value. </param>
        /// <param name="failureMessage"> The default failure message. </param>
        public IsListEqualToRule(TComparison firstValue, TComparison secondValue, string failureMessage)
            : this(firstValue, secondValue, failureMessage, false)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="IsListEqualToRule{TComparison}" /> class.
        /// </summary>
        /// <param name="firstValue"> The first value. </param>
        /// <param name="secondValue"> The second value. </param>
        /// <param name="failureMessage"> The default failure message. </param>
        /// <param name="haltRulesOnFailure"> if set to <c>true</c> then halt rules on failure. </param>
        public IsListEqualToRule(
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
                return Cylarel.Framework.Business.Properties.Resources.RuleFailureMessageIsEqualToRule;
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
            if (FirstValue == null || SecondValue == null)
            {
                if (FirstValue == null)
                {
                    IsFailure = SecondValue != null;
                }
                else
                {
                    IsFailure = FirstValue != null;
                }

                return;
            }

            if (FirstValue.Count != SecondValue.Count)
            {
                IsFailure = true;

                return;
            }

            for (int index = 0; index < FirstValue.Count; index++)
            {
                object firstItem = FirstValue[index];
                object secondItem = SecondValue[index];

                IComparable comparableItem = firstItem as IComparable;

                if (comparableItem != null)
                {
                    IsFailure = comparableItem.CompareTo(secondItem) != 0;
                }
                else if (firstItem != null && secondItem != null)
                {
                    IsFailure = !firstItem.Equals(secondItem);
                }
                else if (firstItem == null)
                {
                    IsFailure = !(secondItem == null);
                }
                else
                {
                    IsFailure = !(firstItem == null);
                }

                if (IsFailure)
                {
                    break;
                }
            }
        }

        #endregion
    }
}
