/*
 * Generates a Windows Workflow Foundation rules document for a table's create workflow, writing
 * the XML line by line through the inherited WriteLine. ProduceCode always emits two rule sets in
 * fixed order. The first, PreConditionRuleSet, checks fields of the incoming CreateRequest. The
 * second, PreProcessRuleSet, builds DataAccessInsertRequest and then fills audit fields and Guid
 * keys that were left unset. Which rules appear depends on the inherited Table, its Column
 * metadata, and the IsIncluded/IncludeColumn checks of three other templates, so the generated
 * file follows whatever those templates decide for the same table. Type and method names in the
 * output come from SingularAlias, BaseNamespace and ServiceName.
 */
using System;
using System.Data;
using Cylarel.SmartCode.Templates.DataAccessContracts;
using Cylarel.SmartCode.Templates.ServiceContracts;
using Cylarel.SmartCode.Templates.ServiceImplementation.Converters;
using SmartCode.Model;

namespace Cylarel.SmartCode.Templates.ServiceImplementation.BusinessWorkflows
{
	/// <summary>
	/// Template that produces a .rules XML file rather than C# source, despite its description
	/// text; ProduceCode and the two name properties are its only members.
	/// </summary>
	public class CreateEntityWorkflowRules : RulesTemplateBase
	{
		#region Constructors and Destructors

		/// <summary>
		/// Fills the inherited createFile, description and name fields with fixed values; nothing
		/// here depends on the table, so construction needs no model to be loaded.
		/// </summary>
		public CreateEntityWorkflowRules()
		{
			this.createFile = true;
			this.description = "Generates a C# class that represents the service implementation create request business workflow rules.";
			this.name = "Service Create Request Workflow Rules";
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// File name of the generated rules, built from ClassName; with a SingularAlias of "Order"
		/// this yields "CreateOrderWorkflow.rules", so the file pairs by name with a workflow class
		/// of the same stem.
		/// </summary>
		public override string OutputFileName
		{
			get
			{
				return this.ClassName + ".rules";
			}
		}

		/// <summary>
		/// Stem shared by the output file name; it is only read by OutputFileName, which adds the
		/// extension.
		/// </summary>
		private string ClassName
		{
			get
			{
				// Inserts the singular alias between fixed words, e.g. "Order" gives
				// "CreateOrderWorkflow"; an empty alias would give "CreateWorkflow".
				return String.Format("Create{0}Workflow", this.SingularAlias);
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Writes the whole document in one pass. Every opening element written here has its
		/// closing element written on each branch, including the cases where a rule set ends up
		/// empty, so the output stays well-formed whichever inclusion checks fail. Rules are
		/// emitted in the order the checks run, and that order plus the Priority attributes decide
		/// how the engine applies them.
		/// </summary>
		public override void ProduceCode()
		{
			// Root element in the workflow XAML namespace; the RuleSets collection under it holds
			// both rule sets, which a workflow can reference by their Name attributes.
			WriteLine(@"<RuleDefinitions xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/workflow"">");
			WriteLine("	<RuleDefinitions.RuleSets>");
			// Full chaining lets the engine re-run rules whose inputs were changed by other rules'
			// actions. {p3:Null} is the XAML null markup extension, with p3 bound on this same
			// element, so the description is null rather than text.
			WriteLine(@"		<RuleSet Name=""PreConditionRuleSet"" ChainingBehavior=""Full"" Description=""{p3:Null}"" xmlns:p3=""http://schemas.microsoft.com/winfx/2006/xaml"">");
			WriteLine("			<RuleSet.Rules>");
			// Precondition rules are gated by the converter template's inclusion check, not by
			// DocumentInsertEntity; when it fails, the rule set is still written but holds no
			// rules.
			if (DocumentInsertEntityConverter.IsIncluded(Table))
			{
				// Emits a rule about the CreateRequest workflow property itself before the
				// per-column rules, so the whole-request check comes first in the file.
				this.WriteWorkflowPropertyExistsRule("CreateRequest");

				// Walks every table column and keeps only those that pass the four filters below;
				// each survivor gets exactly two rules, in the order written.
				foreach (Column column in Table.Columns)
				{
					// Columns not exposed on the create request contract have no CreateRequest
					// property to check, so they are skipped first.
					if (!DataContractCreateRequest.IncludeColumn(column))
					{
						continue;
					}

					// Only these four .NET types get precondition rules; a column typed, say,
					// System.Int32 or System.Boolean falls through this check and gets none. The
					// comparison is an exact string match on NetDataType.
					if (column.NetDataType != "System.String" &&
						column.NetDataType != "System.Guid" &&
						column.NetDataType != "System.DateTime" &&
						column.NetDataType != "System.Byte[]")
					{
						continue;
					}

					// Audit timestamps are excluded because the pre-process set below assigns
					// Created and LastModified itself. This check compares the column alias, while
					// those later rules find their columns by the literal names.
					if (column.NetDataType == "System.DateTime" &&
						(GetColumnAlias(column) == "Created" || GetColumnAlias(column) == "LastModified"))
					{
						continue;
					}

					// Same exclusion for the audit user columns, which the pre-process set fills
					// from the current principal when they are empty.
					if (column.NetDataType == "System.String" &&
						(GetColumnAlias(column) == "CreatedBy" || GetColumnAlias(column) == "LastModifiedBy"))
					{
						continue;
					}

					// Both helpers receive the column and the target property name
					// "CreateRequest"; the existence rule is written before the length rule for
					// each column.
					this.WriteObjectPropertyExistsRule(column, "CreateRequest");
					this.WriteObjectPropertyLengthRule(column, "CreateRequest");
				}
			}

			WriteLine("			</RuleSet.Rules>");
			WriteLine("		</RuleSet>");

			WriteLine(@"		<RuleSet Name=""PreProcessRuleSet"" ChainingBehavior=""Full"" Description=""{p3:Null}"" xmlns:p3=""http://schemas.microsoft.com/winfx/2006/xaml"">");
			WriteLine("			<RuleSet.Rules>");
			// The pre-process rules depend on the insert entity template instead; if it excludes
			// the table, this set is also written empty.
			if (DocumentInsertEntity.IsIncluded(Table))
			{
				// Priority 99 is higher than the 89 used by every later rule in this set, and the
				// engine runs higher priorities first, so DataAccessInsertRequest exists before
				// the defaulting rules read or write its properties.
				WriteLine(@"				<Rule Name=""AssignInsertRequest"" ReevaluationBehavior=""Always"" Priority=""99"" Description=""{p3:Null}"" Active=""True"">");
				// Picks the action for building the insert request. When the create request
				// contract exists, the request is converted by a static converter method;
				// otherwise a workflow method creates the entity with no arguments.
				if (DataContractCreateRequest.IsIncluded(Table))
				{
					WriteLine("					<Rule.ThenActions>");
					WriteLine("						<RuleStatementAction>");
					WriteLine("							<RuleStatementAction.CodeDomStatement>");
					// The ns0 prefix maps CodeDom types from the System assembly. It is declared
					// on this element because the prefix is only in scope inside the element that
					// declares it, so each separate CodeDom tree repeats the declaration.
					WriteLine(@"								<ns0:CodeAssignStatement LinePragma=""{p3:Null}"" xmlns:ns0=""clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"">");
					WriteLine("									<ns0:CodeAssignStatement.Left>");
					// Left side of the assignment is this.DataAccessInsertRequest, the workflow
					// property that the rest of this set works on.
					WriteLine(@"										<ns0:CodePropertyReferenceExpression PropertyName=""DataAccessInsertRequest"">");
					WriteLine("											<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("												<ns0:CodeThisReferenceExpression />");
					WriteLine("											</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("										</ns0:CodePropertyReferenceExpression>");
					WriteLine("									</ns0:CodeAssignStatement.Left>");
					WriteLine("									<ns0:CodeAssignStatement.Right>");
					// Right side is a static call taking this.CreateRequest as its only argument,
					// listed under Parameters before the Method reference.
					WriteLine("										<ns0:CodeMethodInvokeExpression>");
					WriteLine("											<ns0:CodeMethodInvokeExpression.Parameters>");
					WriteLine(@"												<ns0:CodePropertyReferenceExpression PropertyName=""CreateRequest"">");
					WriteLine("													<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("														<ns0:CodeThisReferenceExpression />");
					WriteLine("													</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("												</ns0:CodePropertyReferenceExpression>");
					WriteLine("											</ns0:CodeMethodInvokeExpression.Parameters>");
					WriteLine("											<ns0:CodeMethodInvokeExpression.Method>");
					// Because WriteLine here takes a format argument, {0} becomes the alias; with
					// "Order" the method is FromOrderCreateRequest.
					WriteLine(@"												<ns0:CodeMethodReferenceExpression MethodName=""From{0}CreateRequest"">", this.SingularAlias);
					WriteLine("													<ns0:CodeMethodReferenceExpression.TargetObject>");
					// Fully qualified converter type: with BaseNamespace "Sample", ServiceName
					// "Sales" and alias "Order" the full call reads
					// Sample.Sales.Service.Converters.OrderInsertEntityConverter.FromOrderCreateRequest(this.CreateRequest).
					WriteLine(@"														<ns0:CodeTypeReferenceExpression Type=""{0}.{1}.Service.Converters.{2}InsertEntityConverter"" />", this.BaseNamespace, this.ServiceName, this.SingularAlias);
					WriteLine("													</ns0:CodeMethodReferenceExpression.TargetObject>");
					WriteLine("												</ns0:CodeMethodReferenceExpression>");
					WriteLine("											</ns0:CodeMethodInvokeExpression.Method>");
					WriteLine("										</ns0:CodeMethodInvokeExpression>");
					WriteLine("									</ns0:CodeAssignStatement.Right>");
					WriteLine("								</ns0:CodeAssignStatement>");
					WriteLine("							</RuleStatementAction.CodeDomStatement>");
					WriteLine("						</RuleStatementAction>");
					WriteLine("					</Rule.ThenActions>");
				}
				else
				{
					// Fallback when no create request contract exists: the same assignment, but
					// the right side is this.Create{Alias}InsertEntity() with no parameters, e.g.
					// this.CreateOrderInsertEntity().
					WriteLine("					<Rule.ThenActions>");
					WriteLine("						<RuleStatementAction>");
					WriteLine("							<RuleStatementAction.CodeDomStatement>");
					WriteLine(@"								<ns0:CodeAssignStatement LinePragma=""{p3:Null}"" xmlns:ns0=""clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"">");
					WriteLine("									<ns0:CodeAssignStatement.Left>");
					WriteLine(@"										<ns0:CodePropertyReferenceExpression PropertyName=""DataAccessInsertRequest"">");
					WriteLine("											<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("												<ns0:CodeThisReferenceExpression />");
					WriteLine("											</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("										</ns0:CodePropertyReferenceExpression>");
					WriteLine("									</ns0:CodeAssignStatement.Left>");
					WriteLine("									<ns0:CodeAssignStatement.Right>");
					WriteLine("										<ns0:CodeMethodInvokeExpression>");
					WriteLine("											<ns0:CodeMethodInvokeExpression.Method>");
					WriteLine(@"												<ns0:CodeMethodReferenceExpression MethodName=""Create{0}InsertEntity"">", this.SingularAlias);
					WriteLine("													<ns0:CodeMethodReferenceExpression.TargetObject>");
					WriteLine("														<ns0:CodeThisReferenceExpression />");
					WriteLine("													</ns0:CodeMethodReferenceExpression.TargetObject>");
					WriteLine("												</ns0:CodeMethodReferenceExpression>");
					WriteLine("											</ns0:CodeMethodInvokeExpression.Method>");
					WriteLine("										</ns0:CodeMethodInvokeExpression>");
					WriteLine("									</ns0:CodeAssignStatement.Right>");
					WriteLine("								</ns0:CodeAssignStatement>");
					WriteLine("							</RuleStatementAction.CodeDomStatement>");
					WriteLine("						</RuleStatementAction>");
					WriteLine("					</Rule.ThenActions>");
				}
				// The condition compares the Int32 literals 1 and 1 by value equality, which is
				// always true, so this rule's action runs whenever the rule set executes.
				WriteLine("					<Rule.Condition>");
				WriteLine(@"						<RuleExpressionCondition Name=""{p3:Null}"">");
				WriteLine("							<RuleExpressionCondition.Expression>");
				WriteLine(@"								<ns0:CodeBinaryOperatorExpression Operator=""ValueEquality"" xmlns:ns0=""clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"">");
				WriteLine("									<ns0:CodeBinaryOperatorExpression.Left>");
				WriteLine("										<ns0:CodePrimitiveExpression>");
				WriteLine("											<ns0:CodePrimitiveExpression.Value>");
				// ns1 maps System types from mscorlib so the literal is typed as Int32 rather than
				// read as text.
				WriteLine(@"												<ns1:Int32 xmlns:ns1=""clr-namespace:System;Assembly=mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"">1</ns1:Int32>");
				WriteLine("											</ns0:CodePrimitiveExpression.Value>");
				WriteLine("										</ns0:CodePrimitiveExpression>");
				WriteLine("									</ns0:CodeBinaryOperatorExpression.Left>");
				WriteLine("									<ns0:CodeBinaryOperatorExpression.Right>");
				WriteLine("										<ns0:CodePrimitiveExpression>");
				WriteLine("											<ns0:CodePrimitiveExpression.Value>");
				WriteLine(@"												<ns1:Int32 xmlns:ns1=""clr-namespace:System;Assembly=mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"">1</ns1:Int32>");
				WriteLine("											</ns0:CodePrimitiveExpression.Value>");
				WriteLine("										</ns0:CodePrimitiveExpression>");
				WriteLine("									</ns0:CodeBinaryOperatorExpression.Right>");
				WriteLine("								</ns0:CodeBinaryOperatorExpression>");
				WriteLine("							</RuleExpressionCondition.Expression>");
				WriteLine("						</RuleExpressionCondition>");
				WriteLine("					</Rule.Condition>");
				WriteLine("				</Rule>");

				// Second column pass for the insert request: a column must be on the create
				// request contract, on the insert entity, and be a settings column per
				// TableTemplateBase; failing any of the three skips it.
				foreach (Column column in Table.Columns)
				{
					if (!DataContractCreateRequest.IncludeColumn(column))
					{
						continue;
					}

					if (!DocumentInsertEntity.IncludeColumn(column))
					{
						continue;
					}

					if (!TableTemplateBase.IsSettingsColumn(column))
					{
						continue;
					}

					// Same two helpers as the precondition pass, but aimed at
					// DataAccessInsertRequest and with the extra true argument; the existence rule
					// again comes before the length rule.
					this.WriteObjectPropertyExistsRule(column, "DataAccessInsertRequest", true);
					this.WriteObjectPropertyLengthRule(column, "DataAccessInsertRequest", true);
				}
				// Emitted only when a column literally named Created exists, is a DateTime and is
				// on the insert entity. The && chain short-circuits, so the repeated FindColumn
				// calls after the null check never dereference a missing column.
				if (Table.FindColumn("Created") != null && Table.FindColumn("Created").NetDataType == "System.DateTime" &&
					DocumentInsertEntity.IncludeColumn(Table.FindColumn("Created")))
				{
					// Shares priority 89 with the other defaulting rules, so it runs after
					// AssignInsertRequest has set DataAccessInsertRequest.
					WriteLine(@"				<Rule Name=""AssignDefaultCreatedDate"" ReevaluationBehavior=""Always"" Priority=""89"" Description=""{p3:Null}"" Active=""True"">");
					WriteLine("					<Rule.ThenActions>");
					WriteLine("						<RuleStatementAction>");
					WriteLine("							<RuleStatementAction.CodeDomStatement>");
					WriteLine(@"								<ns0:CodeAssignStatement LinePragma=""{p3:Null}"" xmlns:ns0=""clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"">");
					WriteLine("									<ns0:CodeAssignStatement.Left>");
					WriteLine(@"										<ns0:CodePropertyReferenceExpression PropertyName=""Created"">");
					WriteLine("											<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine(@"												<ns0:CodePropertyReferenceExpression PropertyName=""DataAccessInsertRequest"">");
					WriteLine("													<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("														<ns0:CodeThisReferenceExpression />");
					WriteLine("													</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("												</ns0:CodePropertyReferenceExpression>");
					WriteLine("											</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("										</ns0:CodePropertyReferenceExpression>");
					WriteLine("									</ns0:CodeAssignStatement.Left>");
					WriteLine("									<ns0:CodeAssignStatement.Right>");
					// Action: this.DataAccessInsertRequest.Created = DateTime.UtcNow, a static
					// property read through a CodeTypeReferenceExpression on System.DateTime.
					WriteLine(@"										<ns0:CodePropertyReferenceExpression PropertyName=""UtcNow"">");
					WriteLine("											<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine(@"												<ns0:CodeTypeReferenceExpression Type=""System.DateTime, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"" />");
					WriteLine("											</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("										</ns0:CodePropertyReferenceExpression>");
					WriteLine("									</ns0:CodeAssignStatement.Right>");
					WriteLine("								</ns0:CodeAssignStatement>");
					WriteLine("							</RuleStatementAction.CodeDomStatement>");
					WriteLine("						</RuleStatementAction>");
					WriteLine("					</Rule.ThenActions>");
					WriteLine("					<Rule.Condition>");
					WriteLine(@"						<RuleExpressionCondition Name=""{p3:Null}"">");
					WriteLine("							<RuleExpressionCondition.Expression>");
					// Condition: Created == DateTime.MinValue. An unset DateTime property holds
					// MinValue, so only a missing timestamp is replaced; once the action runs, the
					// condition is false, and chaining does not fire the rule again.
					WriteLine(@"								<ns0:CodeBinaryOperatorExpression Operator=""ValueEquality"" xmlns:ns0=""clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"">");
					WriteLine("									<ns0:CodeBinaryOperatorExpression.Left>");
					WriteLine(@"										<ns0:CodePropertyReferenceExpression PropertyName=""Created"">");
					WriteLine("											<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine(@"												<ns0:CodePropertyReferenceExpression PropertyName=""DataAccessInsertRequest"">");
					WriteLine("													<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("														<ns0:CodeThisReferenceExpression />");
					WriteLine("													</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("												</ns0:CodePropertyReferenceExpression>");
					WriteLine("											</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("										</ns0:CodePropertyReferenceExpression>");
					WriteLine("									</ns0:CodeBinaryOperatorExpression.Left>");
					WriteLine("									<ns0:CodeBinaryOperatorExpression.Right>");
					WriteLine(@"										<ns0:CodeFieldReferenceExpression FieldName=""MinValue"">");
					WriteLine("											<ns0:CodeFieldReferenceExpression.TargetObject>");
					WriteLine(@"												<ns0:CodeTypeReferenceExpression Type=""System.DateTime, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"" />");
					WriteLine("											</ns0:CodeFieldReferenceExpression.TargetObject>");
					WriteLine("										</ns0:CodeFieldReferenceExpression>");
					WriteLine("									</ns0:CodeBinaryOperatorExpression.Right>");
					WriteLine("								</ns0:CodeBinaryOperatorExpression>");
					WriteLine("							</RuleExpressionCondition.Expression>");
					WriteLine("						</RuleExpressionCondition>");
					WriteLine("					</Rule.Condition>");
					WriteLine("				</Rule>");
				}
				// Same presence, type and inclusion guard as for Created, applied to a string
				// column literally named CreatedBy.
				if (Table.FindColumn("CreatedBy") != null && Table.FindColumn("CreatedBy").NetDataType == "System.String" &&
					DocumentInsertEntity.IncludeColumn(Table.FindColumn("CreatedBy")))
				{
					WriteLine(@"				<Rule Name=""AssignDefaultCreatedBy"" ReevaluationBehavior=""Always"" Priority=""89"" Description=""{p3:Null}"" Active=""True"">");
					WriteLine("					<Rule.ThenActions>");
					WriteLine("						<RuleStatementAction>");
					WriteLine("							<RuleStatementAction.CodeDomStatement>");
					WriteLine(@"								<ns0:CodeAssignStatement LinePragma=""{p3:Null}"" xmlns:ns0=""clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"">");
					WriteLine("									<ns0:CodeAssignStatement.Left>");
					WriteLine(@"										<ns0:CodePropertyReferenceExpression PropertyName=""CreatedBy"">");
					WriteLine("											<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine(@"												<ns0:CodePropertyReferenceExpression PropertyName=""DataAccessInsertRequest"">");
					WriteLine("													<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("														<ns0:CodeThisReferenceExpression />");
					WriteLine("													</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("												</ns0:CodePropertyReferenceExpression>");
					WriteLine("											</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("										</ns0:CodePropertyReferenceExpression>");
					WriteLine("									</ns0:CodeAssignStatement.Left>");
					WriteLine("									<ns0:CodeAssignStatement.Right>");
					// Action value is Thread.CurrentPrincipal.Identity.Name, written as three
					// nested property references read from the outside in: Name of Identity of
					// CurrentPrincipal of the Thread type.
					WriteLine(@"										<ns0:CodePropertyReferenceExpression PropertyName=""Name"">");
					WriteLine("											<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine(@"												<ns0:CodePropertyReferenceExpression PropertyName=""Identity"">");
					WriteLine("													<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine(@"														<ns0:CodePropertyReferenceExpression PropertyName=""CurrentPrincipal"">");
					WriteLine("															<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine(@"																<ns0:CodeTypeReferenceExpression Type=""System.Threading.Thread, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"" />");
					WriteLine("															</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("														</ns0:CodePropertyReferenceExpression>");
					WriteLine("													</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("												</ns0:CodePropertyReferenceExpression>");
					WriteLine("											</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("										</ns0:CodePropertyReferenceExpression>");
					WriteLine("									</ns0:CodeAssignStatement.Right>");
					WriteLine("								</ns0:CodeAssignStatement>");
					WriteLine("							</RuleStatementAction.CodeDomStatement>");
					WriteLine("						</RuleStatementAction>");
					WriteLine("					</Rule.ThenActions>");
					WriteLine("					<Rule.Condition>");
					WriteLine(@"						<RuleExpressionCondition Name=""{p3:Null}"">");
					WriteLine("							<RuleExpressionCondition.Expression>");
					// Here the condition is a boolean method call,
					// string.IsNullOrEmpty(this.DataAccessInsertRequest.CreatedBy), so a user name
					// the caller already supplied is left alone.
					WriteLine(@"								<ns0:CodeMethodInvokeExpression xmlns:ns0=""clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"">");
					WriteLine("									<ns0:CodeMethodInvokeExpression.Parameters>");
					WriteLine(@"										<ns0:CodePropertyReferenceExpression PropertyName=""CreatedBy"">");
					WriteLine("											<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine(@"												<ns0:CodePropertyReferenceExpression PropertyName=""DataAccessInsertRequest"">");
					WriteLine("													<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("														<ns0:CodeThisReferenceExpression />");
					WriteLine("													</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("												</ns0:CodePropertyReferenceExpression>");
					WriteLine("											</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("										</ns0:CodePropertyReferenceExpression>");
					WriteLine("									</ns0:CodeMethodInvokeExpression.Parameters>");
					WriteLine("									<ns0:CodeMethodInvokeExpression.Method>");
					WriteLine(@"										<ns0:CodeMethodReferenceExpression MethodName=""IsNullOrEmpty"">");
					WriteLine("											<ns0:CodeMethodReferenceExpression.TargetObject>");
					WriteLine(@"												<ns0:CodeTypeReferenceExpression Type=""System.String, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"" />");
					WriteLine("											</ns0:CodeMethodReferenceExpression.TargetObject>");
					WriteLine("										</ns0:CodeMethodReferenceExpression>");
					WriteLine("									</ns0:CodeMethodInvokeExpression.Method>");
					WriteLine("								</ns0:CodeMethodInvokeExpression>");
					WriteLine("							</RuleExpressionCondition.Expression>");
					WriteLine("						</RuleExpressionCondition>");
					WriteLine("					</Rule.Condition>");
					WriteLine("				</Rule>");
				}
				// LastModified follows the Created pattern exactly: on insert it is also set to
				// UtcNow when it still equals DateTime.MinValue.
				if (Table.FindColumn("LastModified") != null &&
					Table.FindColumn("LastModified").NetDataType == "System.DateTime" &&
					DocumentInsertEntity.IncludeColumn(Table.FindColumn("LastModified")))
				{
					// Priority 89 again; rules with equal priority carry no ordering of their own
					// here, and none of these four reads a property another one writes.
					WriteLine(@"				<Rule Name=""AssignDefaultLastModifiedDate"" ReevaluationBehavior=""Always"" Priority=""89"" Description=""{p3:Null}"" Active=""True"">");
					WriteLine("					<Rule.ThenActions>");
					WriteLine("						<RuleStatementAction>");
					WriteLine("							<RuleStatementAction.CodeDomStatement>");
					WriteLine(@"								<ns0:CodeAssignStatement LinePragma=""{p3:Null}"" xmlns:ns0=""clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"">");
					WriteLine("									<ns0:CodeAssignStatement.Left>");
					WriteLine(@"										<ns0:CodePropertyReferenceExpression PropertyName=""LastModified"">");
					WriteLine("											<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine(@"												<ns0:CodePropertyReferenceExpression PropertyName=""DataAccessInsertRequest"">");
					WriteLine("													<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("														<ns0:CodeThisReferenceExpression />");
					WriteLine("													</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("												</ns0:CodePropertyReferenceExpression>");
					WriteLine("											</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("										</ns0:CodePropertyReferenceExpression>");
					WriteLine("									</ns0:CodeAssignStatement.Left>");
					WriteLine("									<ns0:CodeAssignStatement.Right>");
					WriteLine(@"										<ns0:CodePropertyReferenceExpression PropertyName=""UtcNow"">");
					WriteLine("											<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine(@"												<ns0:CodeTypeReferenceExpression Type=""System.DateTime, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"" />");
					WriteLine("											</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("										</ns0:CodePropertyReferenceExpression>");
					WriteLine("									</ns0:CodeAssignStatement.Right>");
					WriteLine("								</ns0:CodeAssignStatement>");
					WriteLine("							</RuleStatementAction.CodeDomStatement>");
					WriteLine("						</RuleStatementAction>");
					WriteLine("					</Rule.ThenActions>");
					WriteLine("					<Rule.Condition>");
					WriteLine(@"						<RuleExpressionCondition Name=""{p3:Null}"">");
					WriteLine("							<RuleExpressionCondition.Expression>");
					// Same MinValue guard as the Created rule, applied to LastModified.
					WriteLine(@"								<ns0:CodeBinaryOperatorExpression Operator=""ValueEquality"" xmlns:ns0=""clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"">");
					WriteLine("									<ns0:CodeBinaryOperatorExpression.Left>");
					WriteLine(@"										<ns0:CodePropertyReferenceExpression PropertyName=""LastModified"">");
					WriteLine("											<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine(@"												<ns0:CodePropertyReferenceExpression PropertyName=""DataAccessInsertRequest"">");
					WriteLine("													<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("														<ns0:CodeThisReferenceExpression />");
					WriteLine("													</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("												</ns0:CodePropertyReferenceExpression>");
					WriteLine("											</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("										</ns0:CodePropertyReferenceExpression>");
					WriteLine("									</ns0:CodeBinaryOperatorExpression.Left>");
					WriteLine("									<ns0:CodeBinaryOperatorExpression.Right>");
					WriteLine(@"										<ns0:CodeFieldReferenceExpression FieldName=""MinValue"">");
					WriteLine("											<ns0:CodeFieldReferenceExpression.TargetObject>");
					WriteLine(@"												<ns0:CodeTypeReferenceExpression Type=""System.DateTime, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"" />");
					WriteLine("											</ns0:CodeFieldReferenceExpression.TargetObject>");
					WriteLine("										</ns0:CodeFieldReferenceExpression>");
					WriteLine("									</ns0:CodeBinaryOperatorExpression.Right>");
					WriteLine("								</ns0:CodeBinaryOperatorExpression>");
					WriteLine("							</RuleExpressionCondition.Expression>");
					WriteLine("						</RuleExpressionCondition>");
					WriteLine("					</Rule.Condition>");
					WriteLine("				</Rule>");
				}
				// LastModifiedBy mirrors CreatedBy: filled from the current principal's identity
				// name when null or empty.
				if (Table.FindColumn("LastModifiedBy") != null &&
					Table.FindColumn("LastModifiedBy").NetDataType == "System.String" &&
					DocumentInsertEntity.IncludeColumn(Table.FindColumn("LastModifiedBy")))
				{
					WriteLine(@"				<Rule Name=""AssignDefaultLastModifiedBy"" ReevaluationBehavior=""Always"" Priority=""89"" Description=""{p3:Null}"" Active=""True"">");
					WriteLine("					<Rule.ThenActions>");
					WriteLine("						<RuleStatementAction>");
					WriteLine("							<RuleStatementAction.CodeDomStatement>");
					WriteLine(@"								<ns0:CodeAssignStatement LinePragma=""{p3:Null}"" xmlns:ns0=""clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"">");
					WriteLine("									<ns0:CodeAssignStatement.Left>");
					WriteLine(@"										<ns0:CodePropertyReferenceExpression PropertyName=""LastModifiedBy"">");
					WriteLine("											<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine(@"												<ns0:CodePropertyReferenceExpression PropertyName=""DataAccessInsertRequest"">");
					WriteLine("													<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("														<ns0:CodeThisReferenceExpression />");
					WriteLine("													</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("												</ns0:CodePropertyReferenceExpression>");
					WriteLine("											</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("										</ns0:CodePropertyReferenceExpression>");
					WriteLine("									</ns0:CodeAssignStatement.Left>");
					WriteLine("									<ns0:CodeAssignStatement.Right>");
					WriteLine(@"										<ns0:CodePropertyReferenceExpression PropertyName=""Name"">");
					WriteLine("											<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine(@"												<ns0:CodePropertyReferenceExpression PropertyName=""Identity"">");
					WriteLine("													<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine(@"														<ns0:CodePropertyReferenceExpression PropertyName=""CurrentPrincipal"">");
					WriteLine("															<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine(@"																<ns0:CodeTypeReferenceExpression Type=""System.Threading.Thread, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"" />");
					WriteLine("															</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("														</ns0:CodePropertyReferenceExpression>");
					WriteLine("													</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("												</ns0:CodePropertyReferenceExpression>");
					WriteLine("											</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("										</ns0:CodePropertyReferenceExpression>");
					WriteLine("									</ns0:CodeAssignStatement.Right>");
					WriteLine("								</ns0:CodeAssignStatement>");
					WriteLine("							</RuleStatementAction.CodeDomStatement>");
					WriteLine("						</RuleStatementAction>");
					WriteLine("					</Rule.ThenActions>");
					WriteLine("					<Rule.Condition>");
					WriteLine(@"						<RuleExpressionCondition Name=""{p3:Null}"">");
					WriteLine("							<RuleExpressionCondition.Expression>");
					// IsNullOrEmpty again serves as the whole condition, with the LastModifiedBy
					// property as its single parameter.
					WriteLine(@"								<ns0:CodeMethodInvokeExpression xmlns:ns0=""clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"">");
					WriteLine("									<ns0:CodeMethodInvokeExpression.Parameters>");
					WriteLine(@"										<ns0:CodePropertyReferenceExpression PropertyName=""LastModifiedBy"">");
					WriteLine("											<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine(@"												<ns0:CodePropertyReferenceExpression PropertyName=""DataAccessInsertRequest"">");
					WriteLine("													<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("														<ns0:CodeThisReferenceExpression />");
					WriteLine("													</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("												</ns0:CodePropertyReferenceExpression>");
					WriteLine("											</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("										</ns0:CodePropertyReferenceExpression>");
					WriteLine("									</ns0:CodeMethodInvokeExpression.Parameters>");
					WriteLine("									<ns0:CodeMethodInvokeExpression.Method>");
					WriteLine(@"										<ns0:CodeMethodReferenceExpression MethodName=""IsNullOrEmpty"">");
					WriteLine("											<ns0:CodeMethodReferenceExpression.TargetObject>");
					WriteLine(@"												<ns0:CodeTypeReferenceExpression Type=""System.String, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"" />");
					WriteLine("											</ns0:CodeMethodReferenceExpression.TargetObject>");
					WriteLine("										</ns0:CodeMethodReferenceExpression>");
					WriteLine("									</ns0:CodeMethodInvokeExpression.Method>");
					WriteLine("								</ns0:CodeMethodInvokeExpression>");
					WriteLine("							</RuleExpressionCondition.Expression>");
					WriteLine("						</RuleExpressionCondition>");
					WriteLine("					</Rule.Condition>");
					WriteLine("				</Rule>");
				}

				// Adds a key-generation rule for each primary key column that is on the insert
				// entity, has no database default and is a Guid; a composite key can therefore get
				// several such rules, one per qualifying column.
				foreach (Column column in Table.PrimaryKeyColumns())
				{
					if (!DocumentInsertEntity.IncludeColumn(column))
					{
						continue;
					}

					// A non-empty DefaultValue means the key is left to that default, so no rule
					// is written for it.
					if (!String.IsNullOrEmpty(column.DefaultValue))
					{
						continue;
					}

					if (column.NetDataType != "System.Guid")
					{
						continue;
					}

					// This call passes a format argument, so the literal braces are doubled to
					// come out as {p3:Null}; with alias "OrderId" the rule is named AssignOrderId.
					WriteLine(@"				<Rule Name=""Assign{0}"" ReevaluationBehavior=""Always"" Priority=""89"" Description=""{{p3:Null}}"" Active=""True"">", GetColumnAlias(column));
					WriteLine("					<Rule.ThenActions>");
					WriteLine("						<RuleStatementAction>");
					WriteLine("							<RuleStatementAction.CodeDomStatement>");
					WriteLine(@"								<ns0:CodeAssignStatement LinePragma=""{p3:Null}"" xmlns:ns0=""clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"">");
					WriteLine("									<ns0:CodeAssignStatement.Left>");
					// The property name comes from GetColumnAlias, so the generated rule targets
					// the alias-named property on DataAccessInsertRequest, not the raw column
					// name.
					WriteLine(@"										<ns0:CodePropertyReferenceExpression PropertyName=""{0}"">", GetColumnAlias(column));
					WriteLine("											<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine(@"												<ns0:CodePropertyReferenceExpression PropertyName=""DataAccessInsertRequest"">");
					WriteLine("													<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("														<ns0:CodeThisReferenceExpression />");
					WriteLine("													</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("												</ns0:CodePropertyReferenceExpression>");
					WriteLine("											</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("										</ns0:CodePropertyReferenceExpression>");
					WriteLine("									</ns0:CodeAssignStatement.Left>");
					WriteLine("									<ns0:CodeAssignStatement.Right>");
					// Action: the key is set to Guid.NewGuid(), a static method call with no
					// parameters.
					WriteLine("										<ns0:CodeMethodInvokeExpression>");
					WriteLine("											<ns0:CodeMethodInvokeExpression.Method>");
					WriteLine(@"												<ns0:CodeMethodReferenceExpression MethodName=""NewGuid"">");
					WriteLine("													<ns0:CodeMethodReferenceExpression.TargetObject>");
					WriteLine(@"														<ns0:CodeTypeReferenceExpression Type=""System.Guid, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"" />");
					WriteLine("													</ns0:CodeMethodReferenceExpression.TargetObject>");
					WriteLine("												</ns0:CodeMethodReferenceExpression>");
					WriteLine("											</ns0:CodeMethodInvokeExpression.Method>");
					WriteLine("										</ns0:CodeMethodInvokeExpression>");
					WriteLine("									</ns0:CodeAssignStatement.Right>");
					WriteLine("								</ns0:CodeAssignStatement>");
					WriteLine("							</RuleStatementAction.CodeDomStatement>");
					WriteLine("						</RuleStatementAction>");
					WriteLine("					</Rule.ThenActions>");
					WriteLine("					<Rule.Condition>");
					WriteLine(@"						<RuleExpressionCondition Name=""{p3:Null}"">");
					WriteLine("							<RuleExpressionCondition.Expression>");
					// Condition: key == Guid.Empty, so the rule only fires while the key still
					// equals Guid.Empty; a key supplied through the create request is kept.
					WriteLine(@"								<ns0:CodeBinaryOperatorExpression Operator=""ValueEquality"" xmlns:ns0=""clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"">");
					WriteLine("									<ns0:CodeBinaryOperatorExpression.Left>");
					WriteLine(@"										<ns0:CodePropertyReferenceExpression PropertyName=""{0}"">", GetColumnAlias(column));
					WriteLine("											<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine(@"												<ns0:CodePropertyReferenceExpression PropertyName=""DataAccessInsertRequest"">");
					WriteLine("													<ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("														<ns0:CodeThisReferenceExpression />");
					WriteLine("													</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("												</ns0:CodePropertyReferenceExpression>");
					WriteLine("											</ns0:CodePropertyReferenceExpression.TargetObject>");
					WriteLine("										</ns0:CodePropertyReferenceExpression>");
					WriteLine("									</ns0:CodeBinaryOperatorExpression.Left>");
					WriteLine("									<ns0:CodeBinaryOperatorExpression.Right>");
					WriteLine(@"										<ns0:CodeFieldReferenceExpression FieldName=""Empty"">");
					WriteLine("											<ns0:CodeFieldReferenceExpression.TargetObject>");
					WriteLine(@"												<ns0:CodeTypeReferenceExpression Type=""System.Guid, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"" />");
					WriteLine("											</ns0:CodeFieldReferenceExpression.TargetObject>");
					WriteLine("										</ns0:CodeFieldReferenceExpression>");
					WriteLine("									</ns0:CodeBinaryOperatorExpression.Right>");
					WriteLine("								</ns0:CodeBinaryOperatorExpression>");
					WriteLine("							</RuleExpressionCondition.Expression>");
					WriteLine("						</RuleExpressionCondition>");
					WriteLine("					</Rule.Condition>");
					WriteLine("				</Rule>");
				}
			}

			// Closes the pre-process rule set and then the collection and root, matching the
			// elements opened at the top; these lines run on every path.
			WriteLine("			</RuleSet.Rules>");
			WriteLine("		</RuleSet>");
			WriteLine("	</RuleDefinitions.RuleSets>");
			WriteLine("</RuleDefinitions>");
		}

		#endregion
	}
}
