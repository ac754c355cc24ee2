namespace Cylarel.Framework.Business.Rules
{
    /// <summary>
    /// A rule to support the conditional cancelling of a rule process.
    /// </summary>
    public class ConditionalSkipRule : Rule
    {
        private readonly bool _evaluationValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConditionalSkipRule"/> class.
        /// </summary>
        /// <param name="evaluation">When true, the rule will cancel the process; otherwise it will not.</param>
        public ConditionalSkipRule(bool evaluation)
            : this(evaluation, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConditionalSkipRule"/> class.
        /// </summary>
        /// <param name="evaluation">When true, the rule will cancel the process; otherwise it will not.</param>
        /// <param name="haltRules">When true, the rule will cause all further processing to halt.</param>
        public ConditionalSkipRule(bool evaluation, bool haltRules)
            : base(string.Empty, haltRules)
        {
            _evaluationValue = evaluation;
        }

        /// <summary>
        /// Executes the implementation logic of the default skip rule.
        /// </summary>
        protected internal override void Execute()
        {
            CancelWorkflow = EvaluationValue;
            HaltRules = HaltRulesOnFailure;
        }

        /// <summary>
        /// Gets the evaluation value that determines whether the rule is to cancel the Rule process or not.
        /// </summary>
        /// <value>The evaluation value that determines whether the rule is to cancel the Rule process or not.</value>
        public bool EvaluationValue
        {
            get { return _evaluationValue; }
        }

        /// <summary>
        /// Gets the default failure message that is set when a default message is not provided.
        /// </summary>
        /// <value>The default failure message that is set when a default message is not provided.</value>
        protected override string DefaultFailureMessage
        {
            get { return Properties.Resources.NoFailureEncountered; }
        }
    }
}
