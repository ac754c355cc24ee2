// Stand-in for Windows Workflow Foundation 3: System.Workflow.Activities.Rules (rule sets run against an activity).
// Conditions and actions are abstract, for a workflow author to derive from; the designer's CodeDom rules are not read.
namespace System.Workflow.Activities.Rules
{
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Workflow.ComponentModel;
	using System.Workflow.ComponentModel.Compiler;

	/// <summary>
	/// Names a rule set of the workflow's rule definitions.
	/// </summary>
	public class RuleSetReference
	{
		public RuleSetReference()
		{
		}

		public RuleSetReference(string ruleSetName)
		{
			this.RuleSetName = ruleSetName;
		}

		public string RuleSetName { get; set; }
	}

	/// <summary>
	/// The rule sets of a workflow, attached to its root activity through <see cref="RuleDefinitionsProperty"/>.
	/// </summary>
	public sealed class RuleDefinitions
	{
		public static readonly DependencyProperty RuleDefinitionsProperty =
			DependencyProperty.Register("RuleDefinitions", typeof(RuleDefinitions), typeof(RuleDefinitions));

		private readonly RuleSetCollection _ruleSets = new RuleSetCollection();

		public RuleSetCollection RuleSets
		{
			get { return this._ruleSets; }
		}
	}

	/// <summary>
	/// Rule sets by name; an unknown name gives null.
	/// </summary>
	public sealed class RuleSetCollection : KeyedCollection<string, RuleSet>
	{
		public new RuleSet this[string key]
		{
			get { return this.Contains(key) ? base[key] : null; }
		}

		protected override string GetKeyForItem(RuleSet item)
		{
			return item.Name;
		}
	}

	/// <summary>
	/// A named list of rules, run in order.
	/// </summary>
	public class RuleSet
	{
		private readonly List<Rule> _rules = new List<Rule>();

		public RuleSet(string name)
		{
			this.Name = name;
		}

		public string Name { get; private set; }

		public ICollection<Rule> Rules
		{
			get { return this._rules; }
		}

		public void Execute(RuleExecution ruleExecution)
		{
			foreach (Rule rule in this._rules)
			{
				IList<RuleAction> actions = rule.Condition.Evaluate(ruleExecution) ? rule.ThenActions : rule.ElseActions;

				foreach (RuleAction action in actions)
				{
					action.Execute(ruleExecution);
				}
			}
		}
	}

	/// <summary>
	/// A condition with the actions to run when it holds and when it does not.
	/// </summary>
	public class Rule
	{
		private readonly List<RuleAction> _thenActions = new List<RuleAction>();
		private readonly List<RuleAction> _elseActions = new List<RuleAction>();

		public Rule(string name)
		{
			this.Name = name;
		}

		public string Name { get; private set; }

		public RuleCondition Condition { get; set; }

		public IList<RuleAction> ThenActions
		{
			get { return this._thenActions; }
		}

		public IList<RuleAction> ElseActions
		{
			get { return this._elseActions; }
		}
	}

	/// <summary>
	/// The condition of a rule.
	/// </summary>
	public abstract class RuleCondition
	{
		public abstract bool Evaluate(RuleExecution execution);
	}

	/// <summary>
	/// An action of a rule.
	/// </summary>
	public abstract class RuleAction
	{
		public abstract void Execute(RuleExecution context);
	}

	/// <summary>
	/// The type that rules are validated against.
	/// </summary>
	public class RuleValidation
	{
		public RuleValidation(Type thisType, ITypeProvider typeProvider)
		{
			this.ThisType = thisType;
			this.TypeProvider = typeProvider;
		}

		public Type ThisType { get; private set; }

		public ITypeProvider TypeProvider { get; private set; }
	}

	/// <summary>
	/// One run of a rule set: the object that the rules read and change as "this".
	/// </summary>
	public class RuleExecution
	{
		public RuleExecution(RuleValidation validation, object thisObject, ActivityExecutionContext activityExecutionContext)
		{
			this.Validation = validation;
			this.ThisObject = thisObject;
			this.ActivityExecutionContext = activityExecutionContext;
		}

		public RuleValidation Validation { get; private set; }

		public object ThisObject { get; private set; }

		public ActivityExecutionContext ActivityExecutionContext { get; private set; }
	}
}
