namespace Cylarel.Framework.Business.Rules
{
    using System.Collections.ObjectModel;
    using Cylarel.Framework.Business.Workflows;

    /// <summary>
    ///   The rule set collection class.
    /// </summary>
    public sealed class RuleSetCollection : Collection<Rule>
    {
        #region Constructors and Destructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="RuleSetCollection" /> class.
        /// </summary>
        public RuleSetCollection()
        {
            IsReadOnly = true;
        }

        #endregion

        #region Properties

        /// <summary>
        ///   Gets a value indicating whether [cancel workflow].
        /// </summary>
        internal bool CancelWorkflow { get; private set; }

        /// <summary>
        ///   Gets or sets a value indicating whether this instance is read-only.
        /// </summary>
        internal bool IsReadOnly { get; set; }

        #endregion

        #region Methods

        /// <summary>
        ///   Executes the current rulesets.
        /// </summary>
        internal void Execute()
        {
            Collection<string> failureMessages = new Collection<string>();
            CancelWorkflow = false;

            foreach (Rule loopRule in this)
            {
                loopRule.Execute();

                if (loopRule.IsFailure)
                {
                    failureMessages.Add(loopRule.FailureMessage);
                }

                if (loopRule.CancelWorkflow)
                {
                    CancelWorkflow = true;
                }

                if (loopRule.HaltRules)
                {
                    break;
                }
            }

            if (failureMessages.Count > 0)
            {
                throw new RuleException(failureMessages);
            }
        }

        /// <summary>
        ///   Inserts the item.
        /// </summary>
        /// <param name="index"> The index. </param>
        /// <param name="item"> The item to add. </param>
        /// <exception cref="RuleSetIsReadOnlyException">
        ///   Is thrown when the rule set is read only and code attempts to add an item to it.
        /// </exception>
        protected override void InsertItem(int index, Rule item)
        {
            if (IsReadOnly)
            {
                throw new RuleSetIsReadOnlyException();
            }

            base.InsertItem(index, item);
        }

        /// <summary>
        ///   Removes the item at the specified index.
        /// </summary>
        /// <param name="index"> The index of the item to remove. </param>
        /// <exception cref="RuleSetIsReadOnlyException">
        ///   Is thrown when the rule set is read only and code attempts to remove an item from it.
        /// </exception>
        protected override void RemoveItem(int index)
        {
            if (IsReadOnly)
            {
                throw new RuleSetIsReadOnlyException();
            }

            base.RemoveItem(index);
        }

        /// <summary>
        ///   Clears all the items from the collection.
        /// </summary>
        /// <exception cref="RuleSetIsReadOnlyException">
        ///   Is thrown when the rule set is read only and code attempts to clear the items from it.
        /// </exception>
        protected override void ClearItems()
        {
            if (IsReadOnly)
            {
                throw new RuleSetIsReadOnlyException();
            }

            base.ClearItems();
        }

        /// <summary>
        ///   Sets the item at the specified index to the new value specified.
        /// </summary>
        /// <param name="index"> The index of the item to set. </param>
        /// <param name="item"> The item to set. </param>
        /// <exception cref="RuleSetIsReadOnlyException">
        ///   Is thrown when the rule set is read only and code attempts to set an item in it.
        /// </exception>
        protected override void SetItem(int index, Rule item)
        {
            if (IsReadOnly)
            {
                throw new RuleSetIsReadOnlyException();
            }

            base.SetItem(index, item);
        }

        #endregion
    }
}
