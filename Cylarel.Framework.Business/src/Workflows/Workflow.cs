namespace Cylarel.Framework.Business.Workflows
{
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using Cylarel.Framework.Business.Rules;

    /// <summary>
    ///   The abstract workflow class that allows business activities to be defined.
    /// </summary>
    [DebuggerStepThrough]
    public abstract class Workflow
    {
        #region Constructors and Destructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="Workflow" /> class.
        /// </summary>
        protected Workflow()
        {
            ChildWorkflows = new WorkflowsCollection();
            PreconditionRules = new RuleSetCollection();
            PreprocessRules = new RuleSetCollection();
            PostProcessRules = new RuleSetCollection();
            PostConditionRules = new RuleSetCollection();
        }

        #endregion

        #region Properties

        /// <summary>
        ///   Gets a value indicating whether the current instance is initialized.
        /// </summary>
        /// <value>
        ///   <see langword="true" /> if the current instance is initialized; otherwise, <see langword="false" />.
        /// </value>
        private bool IsInitialized { get; set; }

        /// <summary>
        ///   Gets the precondition rule sets.
        /// </summary>
        /// <value> The precondition rule sets. </value>
        public RuleSetCollection PreconditionRules { get; private set; }

        /// <summary>
        ///   Gets the preprocess rule sets.
        /// </summary>
        /// <value> The preprocess rule sets. </value>
        public RuleSetCollection PreprocessRules { get; private set; }

        /// <summary>
        ///   Gets the post process rule sets.
        /// </summary>
        /// <value> The post process rule sets. </value>
        public RuleSetCollection PostProcessRules { get; private set; }

        /// <summary>
        ///   Gets the post condition rule sets.
        /// </summary>
        /// <value> The post condition rule sets. </value>
        public RuleSetCollection PostConditionRules { get; private set; }

        /// <summary>
        ///   Gets the child workflows.
        /// </summary>
        /// <value> The child workflows. </value>
        public WorkflowsCollection ChildWorkflows { get; private set; }

        /// <summary>
        ///   Gets or sets the name.
        /// </summary>
        /// <value> The name. </value>
        public string Name { get; set; }

        #endregion

        // Public Methods

        #region Methods

        /// <summary>
        ///   Not to be used from within rules.  Occurs when the workflow is initialized.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "The EventHandler delegate has been used to reduce the need for casting when using the events.")]
        public event EventHandler Initialize;

        /// <summary>
        ///   Occurs when the precondition rules are to be defined.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "The EventHandler delegate has been used to reduce the need for casting when using the events.")]
        public event EventHandler InitializePreconditionRules;

        /// <summary>
        ///   Occurs when the preprocess rules are to be initialized.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "The EventHandler delegate has been used to reduce the need for casting when using the events.")]
        public event EventHandler InitializePreprocessRules;

        /// <summary>
        ///   Occurs when the current instance is to be processed.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "The EventHandler delegate has been used to reduce the need for casting when using the events.")]
        public event EventHandler Process;

        /// <summary>
        /// Occurs when preprocessing child workflows.
        /// </summary>
        public event EventHandler PreprocessChildren;

        /// <summary>
        ///   Occurs when processing child workflows.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "The EventHandler delegate has been used to reduce the need for casting when using the events.")]
        public event EventHandler ProcessChildren;

        /// <summary>
        /// Occurs when postprocessing child workflows.
        /// </summary>
        public event EventHandler PostProcessChildren;

        /// <summary>
        ///   Occurs when the post process rules are to be initialized.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "The EventHandler delegate has been used to reduce the need for casting when using the events.")]
        public event EventHandler InitializePostProcessRules;

        /// <summary>
        ///   Occurs when the post condition rules are to be defined.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "The EventHandler delegate has been used to reduce the need for casting when using the events.")]
        public event EventHandler InitializePostConditionRules;

        /// <summary>
        ///   Occurs when the workflow has been processed.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "The EventHandler delegate has been used to reduce the need for casting when using the events.")]
        public event EventHandler Processed;

        /// <summary>
        ///   Starts this instance.
        /// </summary>
        public void Start()
        {
            if (!IsInitialized)
            {
                OnInitialize(EventArgs.Empty);

                foreach (Workflow loopWorkflow in ChildWorkflows)
                {
                    loopWorkflow.OnInitialize(EventArgs.Empty);
                    loopWorkflow.IsInitialized = true;
                }

                IsInitialized = true;
            }

            PreconditionRules.IsReadOnly = false;
            PreconditionRules.Clear();

            OnInitializePreconditionRules(EventArgs.Empty);

            PreconditionRules.IsReadOnly = true;

            PreconditionRules.Execute();

            if (PreconditionRules.CancelWorkflow)
            {
                return;
            }

            PreprocessRules.IsReadOnly = false;
            PreprocessRules.Clear();

            OnInitializePreprocessRules(EventArgs.Empty);

            PreprocessRules.IsReadOnly = true;

            PreprocessRules.Execute();

            if (PreprocessRules.CancelWorkflow)
            {
                return;
            }

            OnProcess(EventArgs.Empty);

            PostProcessRules.IsReadOnly = false;
            PostProcessRules.Clear();

            OnInitializePostProcessRules(EventArgs.Empty);

            PostProcessRules.IsReadOnly = true;

            PostProcessRules.Execute();

            if (PostProcessRules.CancelWorkflow)
            {
                return;
            }

            PostConditionRules.IsReadOnly = false;
            PostConditionRules.Clear();

            OnInitializePostConditionRules(EventArgs.Empty);

            PostConditionRules.IsReadOnly = true;

            PostConditionRules.Execute();

            if (PostConditionRules.CancelWorkflow)
            {
                return;
            }

            OnProcessed(EventArgs.Empty);
        }

        /// <summary>
        ///   Raises the <see cref="Initialize" /> event.
        /// </summary>
        /// <param name="e"> The <see cref="EventArgs" /> instance containing the event data. </param>
        protected virtual void OnInitialize(EventArgs e)
        {
            if (Initialize != null)
            {
                Initialize(this, e);
            }
        }

        /// <summary>
        ///   Raises the <see cref="InitializePreconditionRules" /> event.
        /// </summary>
        /// <param name="e"> The <see cref="EventArgs" /> instance containing the event data. </param>
        protected virtual void OnInitializePreconditionRules(EventArgs e)
        {
            if (InitializePreconditionRules != null)
            {
                InitializePreconditionRules(this, e);
            }
        }

        /// <summary>
        ///   Raises the <see cref="InitializePreprocessRules" /> event.
        /// </summary>
        /// <param name="e"> The <see cref="EventArgs" /> instance containing the event data. </param>
        protected virtual void OnInitializePreprocessRules(EventArgs e)
        {
            if (InitializePreprocessRules != null)
            {
                InitializePreprocessRules(this, e);
            }
        }

        /// <summary>
        ///   Raises the <see cref="Process" /> event.
        /// </summary>
        /// <param name="e"> The <see cref="EventArgs" /> instance containing the event data. </param>
        protected virtual void OnProcess(EventArgs e)
        {
            if (Process != null)
            {
                Process(this, e);
            }

            OnPreprocessChildren(e);

            OnProcessChildren(e);

            foreach (Workflow child in ChildWorkflows)
            {
                child.Start();
            }

            OnPostProcessChildren(e);
        }

        /// <summary>
        /// Raises the <see cref="E:PreprocessChildren"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void OnPreprocessChildren(EventArgs e)
        {
            if (PreprocessChildren != null)
            {
                PreprocessChildren(this, e);
            }
        }

        /// <summary>
        ///   Raises the <see cref="ProcessChildren" /> event.
        /// </summary>
        /// <param name="e"> The <see cref="EventArgs" /> instance containing the event data. </param>
        protected virtual void OnProcessChildren(EventArgs e)
        {
            if (ProcessChildren != null)
            {
                ProcessChildren(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:PostProcessChildren"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void OnPostProcessChildren(EventArgs e)
        {
            if (PostProcessChildren != null)
            {
                PostProcessChildren(this, e);
            }
        }

        /// <summary>
        ///   Raises the <see cref="InitializePostProcessRules" /> event.
        /// </summary>
        /// <param name="e"> The <see cref="EventArgs" /> instance containing the event data. </param>
        protected virtual void OnInitializePostProcessRules(EventArgs e)
        {
            if (InitializePostProcessRules != null)
            {
                InitializePostProcessRules(this, e);
            }
        }

        /// <summary>
        ///   Raises the <see cref="InitializePostConditionRules" /> event.
        /// </summary>
        /// <param name="e"> The <see cref="EventArgs" /> instance containing the event data. </param>
        protected virtual void OnInitializePostConditionRules(EventArgs e)
        {
            if (InitializePostConditionRules != null)
            {
                InitializePostConditionRules(this, e);
            }
        }

        /// <summary>
        ///   Raises the <see cref="Processed" /> event.
        /// </summary>
        /// <param name="e"> The <see cref="EventArgs" /> instance containing the event data. </param>
        private void OnProcessed(EventArgs e)
        {
            if (Processed != null)
            {
                Processed(this, e);
            }
        }

        #endregion
    }
}
