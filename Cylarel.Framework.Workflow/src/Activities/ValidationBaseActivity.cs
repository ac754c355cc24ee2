using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using System.Workflow.ComponentModel;

namespace Cylarel.Framework.Workflow.Activities
{
	/// <summary>
	/// Base implementation of an activity that can validate another activity
	/// </summary>
	public abstract class ValidationBaseActivity
		: SequenceActivity
	{
		#region Fields

		private BindingList<string> _validationItems;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ValidationBaseActivity"/> class.
		/// </summary>
		public ValidationBaseActivity()
		{
			InitializeComponent();
		}

		#endregion Constructors

		#region Methods

		[DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.Name = "ValidationBaseActivity";
		}

		/// <summary>
		/// Override of the <see cref="SequenceActivity.Initialize"/> method.
		/// </summary>
		/// <param name="provider">The <see cref="IServiceProvider"/> for the activity.</param>
		protected override void Initialize(IServiceProvider provider)
		{
			if (Parent == null)
			{
				throw new System.InvalidOperationException("No parent activity found.");
			}

			base.Initialize(provider);
		}

		/// <summary>
		/// Executes the rule set.
		/// </summary>
		/// <param name="ruleSetName">Name of the rule set.</param>
		/// <param name="executionContext">The execution context.</param>
		protected void ExecuteRuleSet(string ruleSetName, ActivityExecutionContext executionContext)
		{
			// Get the owning activity
			Activity owningActivity = ActivityHelper.GetOwningActivity(this);

			// Get the rule definitions
			RuleDefinitions rules = (RuleDefinitions)owningActivity.GetValue(RuleDefinitions.RuleDefinitionsProperty);

			if (rules != null)
			{
				// Get the rule set
				RuleSet ruleSet = rules.RuleSets[ruleSetName];

				if (ruleSet != null)
				{
					// Create the validation using the owner activity type and no type provider
					RuleValidation validation = new RuleValidation(owningActivity.GetType(), null);

					// Create the execution using the validation, owner activity and execution context
					RuleExecution execution = new RuleExecution(validation, owningActivity, executionContext);

					// Execute the rule set
					ruleSet.Execute(execution);
				}
			}

			if (ValidationItems.Count > 0)
			{
				// Throw a validation exception
				ValidationException exception = new ValidationException();
				exception.ValidationItems = ValidationItems;

				throw exception;
			}
		}

		/// <summary>
		/// Throws the exception.
		/// </summary>
		/// <param name="message">The message.</param>
		public void ThrowException(string message)
		{
			// Force an exception so the activity execution does not occur
			throw new Exception(message);
		}

		#endregion Methods

		#region Properties

		/// <summary>
		/// Gets the validation items.
		/// </summary>
		/// <value>The validation items.</value>
		[ReadOnly(true), Browsable(false)]
		public BindingList<string> ValidationItems
		{
			get
			{
				if (_validationItems != null)
				{
					// Return the validation items list
					return _validationItems;
				}

				// Create and return the validation items list
				return _validationItems = new BindingList<string>();
			}
		}

		#endregion Properties
	}
}
