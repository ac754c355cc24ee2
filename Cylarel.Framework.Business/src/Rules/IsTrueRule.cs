namespace Cylarel.Framework.Business.Rules
{
    using Cylarel.Framework.Business.Properties;

    /// <summary>
    ///   The rule class to evaluate if a boolean value is true.
    /// </summary>
    public class IsTrueRule : Rule
    {
        #region Fields

        /// <summary>
        ///   Stores the evaluation value.
        /// </summary>
        private readonly bool _evaluationValue;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="IsTrueRule" /> class.
        /// </summary>
        /// <param name="evaluationValue"> The evaluation value. </param>
        public IsTrueRule(bool evaluationValue)
            : this(evaluationValue, string.Empty, false)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="IsTrueRule" /> class.
        /// </summary>
        /// <param name="evaluationValue"> The evaluation value. </param>
        /// <param name="failureMessage"> The default failure message. </param>
        public IsTrueRule(bool evaluationValue, string failureMessage)
            : this(evaluationValue, failureMessage, false)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="IsTrueRule" /> class.
        /// </summary>
        /// <param name="evaluationValue"> The evaluation value. </param>
        /// <param name="haltRulesOnFailure"> if set to <c>true</c> then halt rules on failure. </param>
        public IsTrueRule(bool evaluationValue, bool haltRulesOnFailure)
            : this(evaluationValue, string.Empty, haltRulesOnFailure)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="IsTrueRule" /> class.
        /// </summary>
        /// <param name="evaluationValue"> The evaluation value. </param>
        /// <param name="failureMessage"> The default failure message. </param>
        /// <param name="haltRulesOnFailure"> if set to <c>true</c> then halt rules on failure. </param>
        public IsTrueRule(bool evaluationValue, string failureMessage, bool haltRulesOnFailure)
            : base(failureMessage, haltRulesOnFailure)
        {
            _evaluationValue = evaluationValue;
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
                return Cylarel.Framework.Business.Properties.Resources.RuleFailureMessageIsTrueRule;
            }
        }

        /// <summary>
        ///   Gets the evaluation value.
        /// </summary>
        public bool EvaluationValue
        {
            get
            {
                return _evaluationValue;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///   Executes the rule.
        /// </summary>
        protected internal override void Execute()
        {
            IsFailure = !EvaluationValue;
        }

        #endregion
    }
}
