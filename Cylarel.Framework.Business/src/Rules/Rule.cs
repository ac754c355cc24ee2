/*
 * Holds the outcome of one rule: a derived rule's Execute sets IsFailure and may set HaltRules or
 * CancelWorkflow, which derived types or code in the same assembly then read. Failure leads to
 * halting only through the IsFailure setter, so HaltRulesOnFailure must be set before the failure
 * is recorded. FailureMessage is resolved on every read, from the constructor text or the derived
 * DefaultFailureMessage.
 */
using System;
using System.Diagnostics;

namespace Cylarel.Framework.Business.Rules
{
	/// <summary>
	/// Defines a rule that can be executed.
	/// </summary>
	[DebuggerStepThrough]
	public abstract class Rule
	{
		/// <summary>
		/// Once a failure sets this, it stays true even if IsFailure is later reset to false; only
		/// the HaltRules setter clears it.
		/// </summary>
		private bool _haltRules;
		private bool _haltRulesOnFailure;
		/// <summary>
		/// Fixed at construction; the parameterless constructor stores an empty string, so those
		/// rules always report DefaultFailureMessage.
		/// </summary>
		private readonly string _failureMessage;
		private bool _isFailure;
		private bool _cancelWorkflow;

		/// <summary>
		/// Initializes a new instance of the <see cref="Rule"/> class.
		/// </summary>
		protected Rule() : this(String.Empty, false) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="Rule"/> class.
		/// </summary>
		/// <param name="failureMessage">The failure message.</param>
		protected Rule(string failureMessage) : this(failureMessage, false) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="Rule"/> class.
		/// </summary>
		/// <param name="failureMessage">The failure message.</param>
		/// <param name="haltRulesOnFailure">if set to <c>true</c> when a failure occurs, all other rules will be halted.</param>
		protected Rule(string failureMessage, bool haltRulesOnFailure)
		{
			_failureMessage = failureMessage;
			_haltRulesOnFailure = haltRulesOnFailure;
		}

		/// <summary>
		/// Gets or sets when a failure occurs, all other rules are halted.
		/// </summary>
		/// <value><c>true</c> if rules will be halted; otherwise, <c>false</c>.</value>
		protected virtual bool HaltRulesOnFailure
		{
			get { return _haltRulesOnFailure; }
			set { _haltRulesOnFailure = value; }
		}

		/// <summary>
		/// Gets a value indicating whether the rule has failed.
		/// </summary>
		/// <value><c>true</c> if the failure was encountered; otherwise, <c>false</c>.</value>
		protected internal virtual bool IsFailure
		{
			get { return _isFailure; }
			set
			{
				// The flag is read at assignment time: turning HaltRulesOnFailure on after
				// IsFailure is already true halts nothing until IsFailure is assigned true again.
				if (HaltRulesOnFailure)
				{
					if (value)
					{
						HaltRules = true;
					}
				}

				_isFailure = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether any other rules will be executed.
		/// </summary>
		/// <value><c>true</c> if additional rules are halted; otherwise, <c>false</c>.</value>
		protected internal virtual bool HaltRules
		{
			get { return _haltRules; }
			set { _haltRules = value; }
		}

		/// <summary>
		/// Gets a value indicating whether the workflow can progress.
		/// </summary>
		/// <value><c>true</c> if the workflow is cancelled; otherwise, <c>false</c>.</value>
		protected internal virtual bool CancelWorkflow
		{
			// Independent of IsFailure, so a rule can cancel the workflow without failing.
			get { return _cancelWorkflow; }
			set { _cancelWorkflow = value; }
		}

		/// <summary>
		/// Gets the failure message.
		/// </summary>
		/// <value>The failure message.</value>
		protected internal virtual string FailureMessage
		{
			get
			{
				// Null and empty both count as unset.
				if (!String.IsNullOrEmpty(_failureMessage))
				{
					return _failureMessage;
				}

				return DefaultFailureMessage;
			}
		}

		/// <summary>
		/// Executes the rule.
		/// </summary>
		protected internal abstract void Execute();

		/// <summary>
		/// Gets the default failure message.
		/// </summary>
		/// <value>The default failure message.</value>
		protected abstract string DefaultFailureMessage { get; }
	}
}
