/*
 * Writes a workflow rule-definition XML file for a table's update workflow, line by line, through
 * the inherited WriteLine and Write*Rule helpers, so the output is built purely by call order.
 * ProduceCode emits three rulesets in sequence. PreConditionRuleSet checks the incoming
 * UpdateRequest. PreProcessRuleSet converts that request into DataAccessUpdateRequest, checks
 * settings columns on it and stamps audit columns. ValidateAuthorizationPreConditionRuleSet holds
 * a single write-permission rule. The table metadata (Table, SingularAlias, BaseNamespace,
 * ServiceName) comes from the base class and decides which rules appear and what type and method
 * names they reference.
 */
using System;
using SmartCode.Model;
using Cylarel.SmartCode.Templates;
using Cylarel.SmartCode.Templates.ServiceContracts;
using Cylarel.SmartCode.Templates.DataAccessContracts.Documents;
using System.Data;
using System.Data.Common;

namespace Cylarel.SmartCode.Templates.ServiceImplementation.BusinessWorkflows
{
	/// <summary>
	/// Template whose only output is the .rules XML. Every element is written as literal text, so
	/// an opening tag written here must be matched by a closing WriteLine later in ProduceCode.
	/// </summary>
	public class UpdateEntityWorkflowRules : RulesTemplateBase
	{
		#region Constructors

		/// <summary>
		/// Sets only inherited template settings; all table-dependent work happens later in
		/// ProduceCode.
		/// </summary>
		public UpdateEntityWorkflowRules()
			: base()
		{
			this.createFile = true;

			// Description and name are display text for the template and do not affect the
			// generated XML.
			this.description = "Generates a C# class that represents the service implementation update request business workflow rules.";
			this.name = "Service Update Request Workflow Rules";
		}

		#endregion

		#region Properties

		/// <summary>
		/// Derives the file name from ClassName, so a SingularAlias of "Customer" yields
		/// "UpdateCustomerWorkflow.rules".
		/// </summary>
		public override String OutputFileName
		{
			get
			{
				return this.ClassName + ".rules";
			}
		}

		/// <summary>
		/// Used only to build OutputFileName; it depends on SingularAlias being set before the file
		/// name is requested.
		/// </summary>
		private String ClassName
		{
			get
			{
				return String.Format("Update{0}Workflow", this.SingularAlias);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Emits the whole document in one pass. Rule order inside each ruleset follows column
		/// order in Table.Columns, and conditional rules are simply left out when their column is
		/// missing.
		/// </summary>
		public override void ProduceCode()
		{
			// Root element, closed by the last WriteLine in this method. The indentation inside
			// the string literals is cosmetic only.
			this.WriteLine("<RuleDefinitions xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/workflow\">");
			this.WriteLine("	<RuleDefinitions.RuleSets>");

//
// Precondition ruleset
//

			this.WriteLine("		<RuleSet Name=\"PreConditionRuleSet\" ChainingBehavior=\"Full\" Description=\"{p3:Null}\" xmlns:p3=\"http://schemas.microsoft.com/winfx/2006/xaml\">");
			// Rules for the precondition ruleset start here. The RuleSet line above declares the
			// p3 prefix that every {p3:Null} attribute below relies on.
			this.WriteLine("			<RuleSet.Rules>");

			// Writes the rule about the workflow's UpdateRequest property first, ahead of the
			// per-column rules that read members of that same property.
			this.WriteWorkflowPropertyExistsRule("UpdateRequest");

			// One pass over the columns. A column can add zero or two rules, depending on the two
			// filters below.
			foreach (Column column in this.Table.Columns)
			{
				// Columns the update-request data contract does not admit get no rules, because
				// the request carries no member for them.
				if (!DataContractUpdateRequest.IncludeColumn(column))
				{
					continue;
				}
			
				// NetDataType is compared as a full type-name string, so only these four types get
				// checks. For example, a "System.Int32" column passes the contract filter but is
				// skipped here.
				if (column.NetDataType != "System.String" &&
					column.NetDataType != "System.Guid" &&
					column.NetDataType != "System.DateTime" &&
					column.NetDataType != "System.Byte[]")
				{
					continue;
				}
				
				// Each qualifying column gets an existence rule and then a length rule, both aimed
				// at UpdateRequest, in that order.
				WriteObjectPropertyExistsRule(column, "UpdateRequest");
				WriteObjectPropertyLengthRule(column, "UpdateRequest");
			}

			// Closes the precondition ruleset. The next ruleset must not start until both closing
			// tags are written.
			this.WriteLine("			</RuleSet.Rules>");
			this.WriteLine("		</RuleSet>");

//
// PreProcess ruleset
//

			this.WriteLine("		<RuleSet Name=\"PreProcessRuleSet\" ChainingBehavior=\"Full\" Description=\"{p3:Null}\" xmlns:p3=\"http://schemas.microsoft.com/winfx/2006/xaml\">");
			// Opens the rule list of the preprocessing ruleset. Its first rule creates the object
			// that the later rules in this ruleset read or write.
			this.WriteLine("			<RuleSet.Rules>");

// Assign the data access request to this

			this.WriteLine("				<Rule Name=\"AssignUpdateRequest\" ReevaluationBehavior=\"Always\" Priority=\"99\" Description=\"{p3:Null}\" Active=\"True\">");
			this.WriteLine("					<Rule.ThenActions>");
			this.WriteLine("						<RuleStatementAction>");
			this.WriteLine("							<RuleStatementAction.CodeDomStatement>");
			// The CodeDom tree built from here to the closing tag expresses
			// this.DataAccessUpdateRequest = Converter.FromXUpdateRequest(this.UpdateRequest),
			// where the converter type and method names are filled in below.
			this.WriteLine("								<ns0:CodeAssignStatement LinePragma=\"{p3:Null}\" xmlns:ns0=\"clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">");
			this.WriteLine("									<ns0:CodeAssignStatement.Left>");
			this.WriteLine("										<ns0:CodePropertyReferenceExpression PropertyName=\"DataAccessUpdateRequest\">");
			this.WriteLine("											<ns0:CodePropertyReferenceExpression.TargetObject>");
			this.WriteLine("												<ns0:CodeThisReferenceExpression />");
			this.WriteLine("											</ns0:CodePropertyReferenceExpression.TargetObject>");
			this.WriteLine("										</ns0:CodePropertyReferenceExpression>");
			this.WriteLine("									</ns0:CodeAssignStatement.Left>");
			this.WriteLine("									<ns0:CodeAssignStatement.Right>");
			this.WriteLine("										<ns0:CodeMethodInvokeExpression>");
			this.WriteLine("											<ns0:CodeMethodInvokeExpression.Parameters>");
			this.WriteLine("												<ns0:CodePropertyReferenceExpression PropertyName=\"UpdateRequest\">");
			this.WriteLine("													<ns0:CodePropertyReferenceExpression.TargetObject>");
			this.WriteLine("														<ns0:CodeThisReferenceExpression />");
			this.WriteLine("													</ns0:CodePropertyReferenceExpression.TargetObject>");
			this.WriteLine("												</ns0:CodePropertyReferenceExpression>");
			this.WriteLine("											</ns0:CodeMethodInvokeExpression.Parameters>");
			this.WriteLine("											<ns0:CodeMethodInvokeExpression.Method>");
			// The method name is formatted from SingularAlias, so "Customer" gives
			// FromCustomerUpdateRequest. The converter class must expose a method with exactly
			// that name.
			this.WriteLine("												<ns0:CodeMethodReferenceExpression MethodName=\"From{0}UpdateRequest\">", this.SingularAlias);
				
			this.WriteLine("													<ns0:CodeMethodReferenceExpression.TargetObject>");
			// Builds the full converter type name. With BaseNamespace "App", ServiceName "Orders"
			// and SingularAlias "Customer", it becomes
			// App.Orders.Service.Converters.CustomerUpdateEntityConverter.
			this.WriteLine("														<ns0:CodeTypeReferenceExpression Type=\"{0}.{1}.Service.Converters.{2}UpdateEntityConverter\" />", 
													this.BaseNamespace,
													this.ServiceName, 
													this.SingularAlias);
			this.WriteLine("													</ns0:CodeMethodReferenceExpression.TargetObject>");

			this.WriteLine("												</ns0:CodeMethodReferenceExpression>");
			this.WriteLine("											</ns0:CodeMethodInvokeExpression.Method>");
			this.WriteLine("										</ns0:CodeMethodInvokeExpression>");
			this.WriteLine("									</ns0:CodeAssignStatement.Right>");
			this.WriteLine("								</ns0:CodeAssignStatement>");
			this.WriteLine("							</RuleStatementAction.CodeDomStatement>");
			this.WriteLine("						</RuleStatementAction>");
			this.WriteLine("					</Rule.ThenActions>");
			// The condition compares the Int32 literal 1 with 1 using ValueEquality. It is
			// therefore always true, so the assignment action runs whenever the ruleset executes.
			this.WriteLine("					<Rule.Condition>");
			this.WriteLine("						<RuleExpressionCondition Name=\"{p3:Null}\">");
			this.WriteLine("							<RuleExpressionCondition.Expression>");
			// This element declares the ns0 prefix again, because the earlier declaration was
			// scoped to the action's CodeAssignStatement element and does not reach the condition.
			this.WriteLine("								<ns0:CodeBinaryOperatorExpression Operator=\"ValueEquality\" xmlns:ns0=\"clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">");
			this.WriteLine("									<ns0:CodeBinaryOperatorExpression.Left>");
			this.WriteLine("										<ns0:CodePrimitiveExpression>");
			this.WriteLine("											<ns0:CodePrimitiveExpression.Value>");
			this.WriteLine("												<ns1:Int32 xmlns:ns1=\"clr-namespace:System;Assembly=mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">1</ns1:Int32>");
			this.WriteLine("											</ns0:CodePrimitiveExpression.Value>");
			this.WriteLine("										</ns0:CodePrimitiveExpression>");
			this.WriteLine("									</ns0:CodeBinaryOperatorExpression.Left>");
			this.WriteLine("									<ns0:CodeBinaryOperatorExpression.Right>");
			this.WriteLine("										<ns0:CodePrimitiveExpression>");
			this.WriteLine("											<ns0:CodePrimitiveExpression.Value>");
			this.WriteLine("												<ns1:Int32 xmlns:ns1=\"clr-namespace:System;Assembly=mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">1</ns1:Int32>");
			this.WriteLine("											</ns0:CodePrimitiveExpression.Value>");
			this.WriteLine("										</ns0:CodePrimitiveExpression>");
			this.WriteLine("									</ns0:CodeBinaryOperatorExpression.Right>");
			this.WriteLine("								</ns0:CodeBinaryOperatorExpression>");
			this.WriteLine("							</RuleExpressionCondition.Expression>");
			this.WriteLine("						</RuleExpressionCondition>");
			this.WriteLine("					</Rule.Condition>");
			this.WriteLine("				</Rule>");


// Settings

			foreach (Column column in this.Table.Columns)
			{
				// Unlike the precondition loop, a column must pass both the request-contract
				// filter and the document-entity filter. This keeps the rules to members that
				// exist on both sides of the conversion.
				if (!DataContractUpdateRequest.IncludeColumn(column) || !DocumentUpdateEntity.IncludeColumn(column))
				{
					continue;
				}

				// Only columns that TableTemplateBase classifies as settings columns get rules
				// here, and no type filter applies in this loop.
				if (TableTemplateBase.IsSettingsColumn(column))
				{
					// These rules target DataAccessUpdateRequest rather than UpdateRequest, so
					// they read the converted object that AssignUpdateRequest produces. The extra
					// true argument is passed through to the base-class helpers.
					this.WriteObjectPropertyExistsRule(column, "DataAccessUpdateRequest", true);
					this.WriteObjectPropertyLengthRule(column, "DataAccessUpdateRequest", true);
				}
			}

// Set the last modified date

			if (this.Table.FindColumn("LastModified") != null &&
				this.Table.FindColumn("LastModified").NetDataType == "System.DateTime")
			{
				// Written only when the table has a LastModified column whose type is
				// System.DateTime. A column with that name but another type gets no rule. Priority
				// 89 places it after the assignment at 99.
				this.WriteLine("				<Rule Name=\"AssignLastModifiedDate\" ReevaluationBehavior=\"Always\" Priority=\"89\" Description=\"{p3:Null}\" Active=\"True\">");
				this.WriteLine("					<Rule.ThenActions>");
				this.WriteLine("						<RuleStatementAction>");
				this.WriteLine("							<RuleStatementAction.CodeDomStatement>");
				// Assigns this.DataAccessUpdateRequest.LastModified, a property path that requires
				// the converted object to exist already, which is why this rule runs at the lower
				// priority.
				this.WriteLine("								<ns0:CodeAssignStatement LinePragma=\"{p3:Null}\" xmlns:ns0=\"clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">");
				this.WriteLine("									<ns0:CodeAssignStatement.Left>");
				this.WriteLine("										<ns0:CodePropertyReferenceExpression PropertyName=\"LastModified\">");
				this.WriteLine("											<ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("												<ns0:CodePropertyReferenceExpression PropertyName=\"DataAccessUpdateRequest\">");
				this.WriteLine("													<ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("														<ns0:CodeThisReferenceExpression />");
				this.WriteLine("													</ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("												</ns0:CodePropertyReferenceExpression>");
				this.WriteLine("											</ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("										</ns0:CodePropertyReferenceExpression>");
				this.WriteLine("									</ns0:CodeAssignStatement.Left>");
				this.WriteLine("									<ns0:CodeAssignStatement.Right>");
				// The right side is DateTime.UtcNow, read when the rule fires rather than when the
				// file is generated.
				this.WriteLine("										<ns0:CodePropertyReferenceExpression PropertyName=\"UtcNow\">");
				this.WriteLine("											<ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("												<ns0:CodeTypeReferenceExpression Type=\"System.DateTime, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\" />");
				this.WriteLine("											</ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("										</ns0:CodePropertyReferenceExpression>");
				this.WriteLine("									</ns0:CodeAssignStatement.Right>");
				this.WriteLine("								</ns0:CodeAssignStatement>");
				this.WriteLine("							</RuleStatementAction.CodeDomStatement>");
				this.WriteLine("						</RuleStatementAction>");
				this.WriteLine("					</Rule.ThenActions>");
				this.WriteLine("					<Rule.Condition>");
				this.WriteLine("						<RuleExpressionCondition Name=\"{p3:Null}\">");
				this.WriteLine("							<RuleExpressionCondition.Expression>");
				// The same always-true 1 == 1 condition, so the stamp is applied on every run of
				// the ruleset.
				this.WriteLine("								<ns0:CodeBinaryOperatorExpression Operator=\"ValueEquality\" xmlns:ns0=\"clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">");
				this.WriteLine("									<ns0:CodeBinaryOperatorExpression.Left>");
				this.WriteLine("										<ns0:CodePrimitiveExpression>");
				this.WriteLine("											<ns0:CodePrimitiveExpression.Value>");
				this.WriteLine("												<ns1:Int32 xmlns:ns1=\"clr-namespace:System;Assembly=mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">1</ns1:Int32>");
				this.WriteLine("											</ns0:CodePrimitiveExpression.Value>");
				this.WriteLine("										</ns0:CodePrimitiveExpression>");
				this.WriteLine("									</ns0:CodeBinaryOperatorExpression.Left>");
				this.WriteLine("									<ns0:CodeBinaryOperatorExpression.Right>");
				this.WriteLine("										<ns0:CodePrimitiveExpression>");
				this.WriteLine("											<ns0:CodePrimitiveExpression.Value>");
				this.WriteLine("												<ns1:Int32 xmlns:ns1=\"clr-namespace:System;Assembly=mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">1</ns1:Int32>");
				this.WriteLine("											</ns0:CodePrimitiveExpression.Value>");
				this.WriteLine("										</ns0:CodePrimitiveExpression>");
				this.WriteLine("									</ns0:CodeBinaryOperatorExpression.Right>");
				this.WriteLine("								</ns0:CodeBinaryOperatorExpression>");
				this.WriteLine("							</RuleExpressionCondition.Expression>");
				this.WriteLine("						</RuleExpressionCondition>");
				this.WriteLine("					</Rule.Condition>");
				this.WriteLine("				</Rule>");
			}

// Set the last modified by 

			if (this.Table.FindColumn("LastModifiedBy") != null &&
				this.Table.FindColumn("LastModifiedBy").NetDataType == "System.String")
			{
				// Written only when a LastModifiedBy column exists with type System.String. It
				// shares priority 89 with the date rule, and the two write different properties.
				this.WriteLine("				<Rule Name=\"AssignLastModifiedBy\" ReevaluationBehavior=\"Always\" Priority=\"89\" Description=\"{p3:Null}\" Active=\"True\">");
				this.WriteLine("					<Rule.ThenActions>");
				this.WriteLine("						<RuleStatementAction>");
				this.WriteLine("							<RuleStatementAction.CodeDomStatement>");
				// Builds this.DataAccessUpdateRequest.LastModifiedBy =
				// Thread.CurrentPrincipal.Identity.Name. The chain of nested property references
				// is written from the outermost property inward.
				this.WriteLine("								<ns0:CodeAssignStatement LinePragma=\"{p3:Null}\" xmlns:ns0=\"clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">");
				this.WriteLine("									<ns0:CodeAssignStatement.Left>");
				this.WriteLine("										<ns0:CodePropertyReferenceExpression PropertyName=\"LastModifiedBy\">");
				this.WriteLine("											<ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("												<ns0:CodePropertyReferenceExpression PropertyName=\"DataAccessUpdateRequest\">");
				this.WriteLine("													<ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("														<ns0:CodeThisReferenceExpression />");
				this.WriteLine("													</ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("												</ns0:CodePropertyReferenceExpression>");
				this.WriteLine("											</ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("										</ns0:CodePropertyReferenceExpression>");
				this.WriteLine("									</ns0:CodeAssignStatement.Left>");
				this.WriteLine("									<ns0:CodeAssignStatement.Right>");
				// Name is the outermost reference. Its target is Identity, whose target is
				// CurrentPrincipal on the Thread type, so the value is the name of the principal
				// on the executing thread when the rule fires.
				this.WriteLine("										<ns0:CodePropertyReferenceExpression PropertyName=\"Name\">");
				this.WriteLine("											<ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("												<ns0:CodePropertyReferenceExpression PropertyName=\"Identity\">");
				this.WriteLine("													<ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("														<ns0:CodePropertyReferenceExpression PropertyName=\"CurrentPrincipal\">");
				this.WriteLine("															<ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("																<ns0:CodeTypeReferenceExpression Type=\"System.Threading.Thread, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\" />");
				this.WriteLine("															</ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("														</ns0:CodePropertyReferenceExpression>");
				this.WriteLine("													</ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("												</ns0:CodePropertyReferenceExpression>");
				this.WriteLine("											</ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("										</ns0:CodePropertyReferenceExpression>");
				this.WriteLine("									</ns0:CodeAssignStatement.Right>");
				this.WriteLine("								</ns0:CodeAssignStatement>");
				this.WriteLine("							</RuleStatementAction.CodeDomStatement>");
				this.WriteLine("						</RuleStatementAction>");
				this.WriteLine("					</Rule.ThenActions>");
				this.WriteLine("					<Rule.Condition>");
				this.WriteLine("						<RuleExpressionCondition Name=\"{p3:Null}\">");
				this.WriteLine("							<RuleExpressionCondition.Expression>");
				// The same constant-true condition as the other assignment rules in this ruleset.
				this.WriteLine("								<ns0:CodeBinaryOperatorExpression Operator=\"ValueEquality\" xmlns:ns0=\"clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">");
				this.WriteLine("									<ns0:CodeBinaryOperatorExpression.Left>");
				this.WriteLine("										<ns0:CodePrimitiveExpression>");
				this.WriteLine("											<ns0:CodePrimitiveExpression.Value>");
				this.WriteLine("												<ns1:Int32 xmlns:ns1=\"clr-namespace:System;Assembly=mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">1</ns1:Int32>");
				this.WriteLine("											</ns0:CodePrimitiveExpression.Value>");
				this.WriteLine("										</ns0:CodePrimitiveExpression>");
				this.WriteLine("									</ns0:CodeBinaryOperatorExpression.Left>");
				this.WriteLine("									<ns0:CodeBinaryOperatorExpression.Right>");
				this.WriteLine("										<ns0:CodePrimitiveExpression>");
				this.WriteLine("											<ns0:CodePrimitiveExpression.Value>");
				this.WriteLine("												<ns1:Int32 xmlns:ns1=\"clr-namespace:System;Assembly=mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">1</ns1:Int32>");
				this.WriteLine("											</ns0:CodePrimitiveExpression.Value>");
				this.WriteLine("										</ns0:CodePrimitiveExpression>");
				this.WriteLine("									</ns0:CodeBinaryOperatorExpression.Right>");
				this.WriteLine("								</ns0:CodeBinaryOperatorExpression>");
				this.WriteLine("							</RuleExpressionCondition.Expression>");
				this.WriteLine("						</RuleExpressionCondition>");
				this.WriteLine("					</Rule.Condition>");
				this.WriteLine("				</Rule>");
			}

			// Closes the preprocessing ruleset after both optional audit rules, whether or not
			// either was written.
			this.WriteLine("			</RuleSet.Rules>");
			this.WriteLine("		</RuleSet>");

//
// Validate Authorization ruleset
//

			this.WriteLine("		<RuleSet Name=\"ValidateAuthorizationPreConditionRuleSet\" ChainingBehavior=\"Full\" Description=\"{p3:Null}\" xmlns:p3=\"http://schemas.microsoft.com/winfx/2006/xaml\">");
			// The authorization ruleset holds one rule, written by the base-class
			// WriteCanWriteRule helper under the rule name CheckCanUpdate.
			this.WriteLine("			<RuleSet.Rules>");

// Can write check

			this.WriteCanWriteRule("CheckCanUpdate");

			// Closes the authorization ruleset. It is the last ruleset in the file.
			this.WriteLine("			</RuleSet.Rules>");
			this.WriteLine("		</RuleSet>");

			// Closes the RuleSets collection and then the root element opened at the start of
			// ProduceCode.
			this.WriteLine("	</RuleDefinitions.RuleSets>");
			this.WriteLine("</RuleDefinitions>");
		}

		#endregion
	}
}
