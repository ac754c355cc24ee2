namespace Cylarel.Framework.Business.Workflows
{
    using System;

    /// <summary>
    ///   The code workflow class that can be used to create a workflow structure in code as opposed to through a user interface.
    /// </summary>
    public sealed class CodeWorkflow : Workflow
    {
        #region Constructors and Destructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="CodeWorkflow" /> class.
        /// </summary>
        public CodeWorkflow()
        {
        }

        #endregion

        // Public Members

        #region Methods

        /// <summary>
        ///   Occurs when the code on the code workflow is invoked for source code.
        /// </summary>
        public event EventHandler ExecuteCode;

        /// <summary>
        ///   Raises the process event.
        /// </summary>
        /// <param name="e"> Event arguments to include in the event. </param>
        protected override void OnProcess(EventArgs e)
        {
            base.OnProcess(e);

            if (ExecuteCode != null)
            {
                ExecuteCode(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
