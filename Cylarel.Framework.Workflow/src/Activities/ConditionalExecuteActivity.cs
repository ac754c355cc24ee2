/*
 * Wraps the inherited activity behaviour with up to four optional rule sets, two run before the
 * inherited Execute and two after the sequence completes. Execute runs the pre-condition then the
 * pre-process rule set, and only then reads SkipExecution, so a rule set that sets that flag
 * decides whether the inherited Execute is called. OnSequenceComplete runs the post-process then
 * the post-condition rule set before deferring to the base. Every rule set property stores null in
 * place of a reference with an empty name, so each run step needs only a null check.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;
using System.Workflow.Activities.Rules;
using System.Workflow.Activities;
using Cylarel.Framework.Workflow.Activities;

namespace Cylarel.Framework.Workflow.Activities
{
	#region ConditionalExecuteActivity

	public class ConditionalExecuteActivity
		: Cylarel.Framework.Workflow.Activities.ValidationBaseActivity
	{
		/// <summary>
		/// The rule set references are registered as metadata properties, which are fixed in the
		/// activity definition. SkipExecution is registered as an ordinary instance property, so
		/// its value can change while the workflow runs.
		/// </summary>
		public static readonly DependencyProperty PreConditionRulesProperty;
		public static readonly DependencyProperty PreProcessRulesProperty;
		public static readonly DependencyProperty PostProcessRulesProperty;
		public static readonly DependencyProperty PostConditionRulesProperty;
		public static readonly DependencyProperty SkipExecutionProperty;

		static ConditionalExecuteActivity()
		{
			PreConditionRulesProperty = RegisterRuleSetProperty("PreConditionRules");
			PreProcessRulesProperty = RegisterRuleSetProperty("PreProcessRules");
			PostProcessRulesProperty = RegisterRuleSetProperty("PostProcessRules");
			PostConditionRulesProperty = RegisterRuleSetProperty("PostConditionRules");
			SkipExecutionProperty = DependencyProperty.Register("SkipExecution", typeof(bool), typeof(ConditionalExecuteActivity));
		}

		public ConditionalExecuteActivity()
		{
			InitializeComponent();
		}

		/// <summary>
		/// All four rule set properties share this registration. The Optional validation option
		/// means validation does not require a value, which matches the null checks in Execute and
		/// OnSequenceComplete.
		/// </summary>
		private static DependencyProperty RegisterRuleSetProperty(string propertyName)
		{
			Attribute[] attributes = new Attribute[] { new ValidationOptionAttribute(ValidationOption.Optional) };

			return DependencyProperty.Register(
				propertyName,
				typeof(RuleSetReference),
				typeof(ConditionalExecuteActivity),
				new PropertyMetadata(DependencyPropertyOptions.Metadata, attributes));
		}

		protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			if (executionContext == null)
			{
				throw new ArgumentNullException("executionContext");
			}

			if (PreConditionRules != null)
			{
				ExecuteRuleSet(PreConditionRules.RuleSetName, executionContext);
			}

			if (PreProcessRules != null)
			{
				ExecuteRuleSet(PreProcessRules.RuleSetName, executionContext);
			}

			// This is read only after both pre rule sets have run, so a value they set takes
			// effect. For example, if PreProcessRules sets it to true, the method returns Closed
			// without calling the inherited Execute.
			if (!SkipExecution)
			{
				return base.Execute(executionContext);
			}

			return ActivityExecutionStatus.Closed;
		}

		/// <summary>
		/// The post rule sets run in the order post-process then post-condition, and both finish
		/// before the inherited completion handling in base.OnSequenceComplete.
		/// </summary>
		protected override void OnSequenceComplete(ActivityExecutionContext executionContext)
		{
			if (PostProcessRules != null)
			{
				ExecuteRuleSet(PostProcessRules.RuleSetName, executionContext);
			}

			if (PostConditionRules != null)
			{
				ExecuteRuleSet(PostConditionRules.RuleSetName, executionContext);
			}

			base.OnSequenceComplete(executionContext);
		}

		[Description("Determines the PreCondition rule set to execute.")]
		[DefaultValue((string)null)]
		[Category("Rules")]
		[MergableProperty(false)]
		public RuleSetReference PreConditionRules
		{
			get
			{
				return (RuleSetReference)GetValue(PreConditionRulesProperty);
			}
			set
			{
				// A reference with a null or empty RuleSetName is stored as null. Assigning a
				// reference named "" therefore leaves the getter returning null, and the rule set
				// is skipped. The other three setters follow the same rule.
				if (value != null && string.IsNullOrEmpty(value.RuleSetName))
				{
					SetValue(PreConditionRulesProperty, null);
					return;
				}

				SetValue(PreConditionRulesProperty, value);
			}
		}

		[DefaultValue((string)null)]
		[Description("Determines the PreProcess rule set to execute.")]
		[MergableProperty(false)]
		[Category("Rules")]
		public RuleSetReference PreProcessRules
		{
			get
			{
				return (RuleSetReference)GetValue(PreProcessRulesProperty);
			}
			set
			{
				if (value != null && string.IsNullOrEmpty(value.RuleSetName))
				{
					SetValue(PreProcessRulesProperty, null);
					return;
				}

				SetValue(PreProcessRulesProperty, value);
			}
		}

		[DefaultValue((string)null)]
		[Description("Determines the PostProcess rule set to execute.")]
		[Category("Rules")]
		[MergableProperty(false)]
		public RuleSetReference PostProcessRules
		{
			get
			{
				return (RuleSetReference)GetValue(PostProcessRulesProperty);
			}
			set
			{
				if (value != null && string.IsNullOrEmpty(value.RuleSetName))
				{
					SetValue(PostProcessRulesProperty, null);
					return;
				}

				SetValue(PostProcessRulesProperty, value);
			}
		}

		[Category("Rules")]
		[DefaultValue((string)null)]
		[Description("Determines the PostCondition rule set to execute.")]
		[MergableProperty(false)]
		public RuleSetReference PostConditionRules
		{
			get
			{
				return (RuleSetReference)GetValue(PostConditionRulesProperty);
			}
			set
			{
				if (value != null && string.IsNullOrEmpty(value.RuleSetName))
				{
					SetValue(PostConditionRulesProperty, null);
					return;
				}

				SetValue(PostConditionRulesProperty, value);
			}
		}

		/// <summary>
		/// This is hidden from the property grid. Its default of false means the inherited Execute
		/// runs unless the value is set before Execute reads it.
		/// </summary>
		[Description("Determines whether the child activities will be skipped.")]
		[MergableProperty(false)]
		[Browsable(false)]
		[Category("Execution")]
		[DefaultValue(false)]
		public bool SkipExecution
		{
			get
			{
				return (bool)GetValue(SkipExecutionProperty);
			}
			set
			{
				SetValue(SkipExecutionProperty, value);
			}
		}

		[System.Diagnostics.DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.Name = "ConditionalExecuteActivity";
		}
	}

	#endregion


}
