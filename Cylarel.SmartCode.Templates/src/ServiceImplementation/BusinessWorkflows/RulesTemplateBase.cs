using System;
using SmartCode.Model;

namespace Cylarel.SmartCode.Templates.ServiceImplementation.BusinessWorkflows
{
	/// <summary>
	/// The base of the templates that write a business workflow's .rules file. Each Write...Rule method writes one
	/// validation rule into the enclosing RuleSet.Rules element: when the checked value is wrong, the rule adds a
	/// message to this.ConditionalExecute.ValidationItems, which ends the workflow in a ValidationException.
	/// </summary>
	public abstract class RulesTemplateBase : TableTemplateBase
	{
		#region Constants

		private const string CodeDomNamespace = "clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
		private const string SystemNamespace = "clr-namespace:System;Assembly=mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
		private const string MsCorLib = ", mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";

		#endregion

		#region Properties

		/// <summary>
		/// Gets the folder of the service's business workflows, beside whose classes the .rules files stand.
		/// </summary>
		public override string OutputFolder
		{
			get
			{
				if (this.Domain != null)
				{
					return String.Format("{0}.{1}.Service\\BusinessWorkflows", this.BaseNamespace, this.ServiceName);
				}

				return base.OutputFolder;
			}

			set
			{
				base.OutputFolder = value;
			}
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Writes a rule that fails when the workflow's property is null, and then halts the rule set, since the
		/// rules after it read that property's members.
		/// </summary>
		/// <param name="workflowProperty">The workflow property, such as CreateRequest.</param>
		protected void WriteWorkflowPropertyExistsRule(string workflowProperty)
		{
			this.WriteRule(
				workflowProperty + "Exists",
				100,
				Binary("IdentityEquality", Property(This(), workflowProperty), Null()),
				workflowProperty + " is required.",
				true);
		}

		/// <summary>
		/// Writes a rule that fails when a required column's value on the object is missing.
		/// </summary>
		/// <param name="column">The column.</param>
		/// <param name="objectProperty">
		/// The workflow property that holds the object, such as CreateRequest, or null for a property of the workflow.
		/// </param>
		protected void WriteObjectPropertyExistsRule(Column column, string objectProperty)
		{
			this.WriteObjectPropertyExistsRule(column, objectProperty, false);
		}

		/// <summary>
		/// Writes a rule that fails when a required column's value on the object is missing: null or an empty string,
		/// Guid.Empty, DateTime.MinValue or a null byte array, by the column's type.
		/// </summary>
		/// <param name="column">The column.</param>
		/// <param name="objectProperty">The workflow property that holds the object.</param>
		/// <param name="settingsAsText">
		/// <c>true</c> when the object is a data access request, which holds a settings column as its XML text;
		/// otherwise a settings column is a SettingsList on the object, and only null counts as missing.
		/// </param>
		protected void WriteObjectPropertyExistsRule(Column column, string objectProperty, bool settingsAsText)
		{
			if (!column.IsRequired)
			{
				return;
			}

			string alias = GetColumnAlias(column);
			string value = Property(objectProperty == null ? This() : Property(This(), objectProperty), alias);
			string condition;

			switch (column.NetDataType)
			{
				case "System.String":
					condition = IsSettingsColumn(column) && !settingsAsText
						? Binary("IdentityEquality", value, Null())
						: Invoke(TypeReference("System.String"), "IsNullOrEmpty", value);
					break;
				case "System.Guid":
					condition = Binary("ValueEquality", value, Field(TypeReference("System.Guid"), "Empty"));
					break;
				case "System.DateTime":
					condition = Binary("ValueEquality", value, Field(TypeReference("System.DateTime"), "MinValue"));
					break;
				case "System.Byte[]":
					condition = Binary("IdentityEquality", value, Null());
					break;
				default:
					return;
			}

			this.WriteRule(objectProperty + alias + "Exists", 90, condition, alias + " is required.", false);
		}

		/// <summary>
		/// Writes a rule that fails when a string column's value on the object is longer than the column.
		/// </summary>
		/// <param name="column">The column.</param>
		/// <param name="objectProperty">The workflow property that holds the object.</param>
		protected void WriteObjectPropertyLengthRule(Column column, string objectProperty)
		{
			this.WriteObjectPropertyLengthRule(column, objectProperty, false);
		}

		/// <summary>
		/// Writes a rule that fails when a string column's value on the object is longer than the column.
		/// </summary>
		/// <param name="column">The column.</param>
		/// <param name="objectProperty">The workflow property that holds the object.</param>
		/// <param name="settingsAsText">
		/// <c>true</c> when the object holds a settings column as its XML text, whose length is checked; a SettingsList
		/// has no length to check.
		/// </param>
		protected void WriteObjectPropertyLengthRule(Column column, string objectProperty, bool settingsAsText)
		{
			if (column.NetDataType != "System.String" || column.Length <= 0 || (IsSettingsColumn(column) && !settingsAsText))
			{
				return;
			}

			string alias = GetColumnAlias(column);
			string value = Property(Property(This(), objectProperty), alias);
			string condition = Binary(
				"BooleanAnd",
				Binary("IdentityInequality", value, Null()),
				Binary("GreaterThan", Property(value, "Length"), Primitive("Int32", column.Length.ToString())));

			this.WriteRule(
				objectProperty + alias + "Length",
				90,
				condition,
				String.Format("{0} must not be longer than {1} characters.", alias, column.Length),
				false);
		}

		/// <summary>
		/// Writes a rule that always runs and assigns a workflow property from another one through a converter's
		/// static method.
		/// </summary>
		/// <param name="ruleName">The name of the rule.</param>
		/// <param name="targetProperty">The workflow property to assign.</param>
		/// <param name="converterType">The full name of the converter type.</param>
		/// <param name="methodName">The converter's method.</param>
		/// <param name="sourceProperty">The workflow property passed to the method.</param>
		protected void WriteAssignRule(string ruleName, string targetProperty, string converterType, string methodName, string sourceProperty)
		{
			string assign = String.Format(
				"<ns0:CodeAssignStatement.Left>{0}</ns0:CodeAssignStatement.Left><ns0:CodeAssignStatement.Right>{1}</ns0:CodeAssignStatement.Right>",
				Property(This(), targetProperty),
				Invoke(String.Format(@"<ns0:CodeTypeReferenceExpression Type=""{0}"" />", converterType), methodName, Property(This(), sourceProperty)));

			this.WriteRuleElement(
				ruleName,
				"Always",
				99,
				@"<ns0:CodeAssignStatement LinePragma=""{p3:Null}"">" + assign + "</ns0:CodeAssignStatement>",
				false,
				Binary("ValueEquality", Primitive("Int32", "1"), Primitive("Int32", "1")));
		}

		/// <summary>
		/// Writes a rule that, when the table has a CanWrite bit column and the workflow's current entity may not be
		/// written, clears the current entity and throws the access denied security exception.
		/// </summary>
		/// <param name="ruleName">The name of the rule, such as CheckCanUpdate.</param>
		protected void WriteCanWriteRule(string ruleName)
		{
			if (this.Table.FindColumn("CanWrite") != null &&
				this.Table.FindColumn("CanWrite").NetDataType == "System.Boolean")
			{
				this.WriteLine("				<Rule Name=\"{0}\" ReevaluationBehavior=\"Always\" Priority=\"99\" Description=\"{{p3:Null}}\" Active=\"True\">", ruleName);
				this.WriteLine("					<Rule.ThenActions>");
				this.WriteLine("						<RuleStatementAction>");
				this.WriteLine("							<RuleStatementAction.CodeDomStatement>");
				this.WriteLine("								<ns0:CodeAssignStatement LinePragma=\"{p3:Null}\" xmlns:ns0=\"clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">");
				this.WriteLine("									<ns0:CodeAssignStatement.Left>");
				this.WriteLine("										<ns0:CodePropertyReferenceExpression PropertyName=\"Current{0}Entity\">", this.SingularAlias);
				this.WriteLine("											<ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("												<ns0:CodeThisReferenceExpression />");
				this.WriteLine("											</ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("										</ns0:CodePropertyReferenceExpression>");
				this.WriteLine("									</ns0:CodeAssignStatement.Left>");
				this.WriteLine("									<ns0:CodeAssignStatement.Right>");
				this.WriteLine("										<ns0:CodePrimitiveExpression />");
				this.WriteLine("									</ns0:CodeAssignStatement.Right>");
				this.WriteLine("								</ns0:CodeAssignStatement>");
				this.WriteLine("							</RuleStatementAction.CodeDomStatement>");
				this.WriteLine("						</RuleStatementAction>");
				this.WriteLine("						<RuleStatementAction>");
				this.WriteLine("							<RuleStatementAction.CodeDomStatement>");
				this.WriteLine("								<ns0:CodeExpressionStatement LinePragma=\"{p3:Null}\" xmlns:ns0=\"clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">");
				this.WriteLine("									<ns0:CodeExpressionStatement.Expression>");
				this.WriteLine("										<ns0:CodeMethodInvokeExpression>");
				this.WriteLine("											<ns0:CodeMethodInvokeExpression.Method>");
				this.WriteLine("												<ns0:CodeMethodReferenceExpression MethodName=\"ThrowAccessDeniedSecurityException\">");
				this.WriteLine("													<ns0:CodeMethodReferenceExpression.TargetObject>");
				this.WriteLine("														<ns0:CodeTypeReferenceExpression Type=\"{0}\" />", this.SecurityHelperTypeName);
				this.WriteLine("													</ns0:CodeMethodReferenceExpression.TargetObject>");
				this.WriteLine("												</ns0:CodeMethodReferenceExpression>");
				this.WriteLine("											</ns0:CodeMethodInvokeExpression.Method>");
				this.WriteLine("										</ns0:CodeMethodInvokeExpression>");
				this.WriteLine("									</ns0:CodeExpressionStatement.Expression>");
				this.WriteLine("								</ns0:CodeExpressionStatement>");
				this.WriteLine("							</RuleStatementAction.CodeDomStatement>");
				this.WriteLine("						</RuleStatementAction>");
				this.WriteLine("					</Rule.ThenActions>");
				this.WriteLine("					<Rule.Condition>");
				this.WriteLine("						<RuleExpressionCondition Name=\"{p3:Null}\">");
				this.WriteLine("							<RuleExpressionCondition.Expression>");
				this.WriteLine("								<ns0:CodeBinaryOperatorExpression Operator=\"BooleanAnd\" xmlns:ns0=\"clr-namespace:System.CodeDom;Assembly=System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">");
				this.WriteLine("									<ns0:CodeBinaryOperatorExpression.Left>");
				this.WriteLine("										<ns0:CodeBinaryOperatorExpression Operator=\"ValueEquality\">");
				this.WriteLine("											<ns0:CodeBinaryOperatorExpression.Left>");
				this.WriteLine("												<ns0:CodeBinaryOperatorExpression Operator=\"ValueEquality\">");
				this.WriteLine("													<ns0:CodeBinaryOperatorExpression.Left>");
				this.WriteLine("														<ns0:CodePropertyReferenceExpression PropertyName=\"Current{0}Entity\">", this.SingularAlias);
				this.WriteLine("															<ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("																<ns0:CodeThisReferenceExpression />");
				this.WriteLine("															</ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("														</ns0:CodePropertyReferenceExpression>");
				this.WriteLine("													</ns0:CodeBinaryOperatorExpression.Left>");
				this.WriteLine("													<ns0:CodeBinaryOperatorExpression.Right>");
				this.WriteLine("														<ns0:CodePrimitiveExpression />");
				this.WriteLine("													</ns0:CodeBinaryOperatorExpression.Right>");
				this.WriteLine("												</ns0:CodeBinaryOperatorExpression>");
				this.WriteLine("											</ns0:CodeBinaryOperatorExpression.Left>");
				this.WriteLine("											<ns0:CodeBinaryOperatorExpression.Right>");
				this.WriteLine("												<ns0:CodePrimitiveExpression>");
				this.WriteLine("													<ns0:CodePrimitiveExpression.Value>");
				this.WriteLine("														<ns1:Boolean xmlns:ns1=\"clr-namespace:System;Assembly=mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">false</ns1:Boolean>");
				this.WriteLine("													</ns0:CodePrimitiveExpression.Value>");
				this.WriteLine("												</ns0:CodePrimitiveExpression>");
				this.WriteLine("											</ns0:CodeBinaryOperatorExpression.Right>");
				this.WriteLine("										</ns0:CodeBinaryOperatorExpression>");
				this.WriteLine("									</ns0:CodeBinaryOperatorExpression.Left>");
				this.WriteLine("									<ns0:CodeBinaryOperatorExpression.Right>");
				this.WriteLine("										<ns0:CodeBinaryOperatorExpression Operator=\"ValueEquality\">");
				this.WriteLine("											<ns0:CodeBinaryOperatorExpression.Left>");
				this.WriteLine("												<ns0:CodePropertyReferenceExpression PropertyName=\"CanWrite\">");
				this.WriteLine("													<ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("														<ns0:CodePropertyReferenceExpression PropertyName=\"Current{0}Entity\">", this.SingularAlias);
				this.WriteLine("															<ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("																<ns0:CodeThisReferenceExpression />");
				this.WriteLine("															</ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("														</ns0:CodePropertyReferenceExpression>");
				this.WriteLine("													</ns0:CodePropertyReferenceExpression.TargetObject>");
				this.WriteLine("												</ns0:CodePropertyReferenceExpression>");
				this.WriteLine("											</ns0:CodeBinaryOperatorExpression.Left>");
				this.WriteLine("											<ns0:CodeBinaryOperatorExpression.Right>");
				this.WriteLine("												<ns0:CodePrimitiveExpression>");
				this.WriteLine("													<ns0:CodePrimitiveExpression.Value>");
				this.WriteLine("														<ns1:Boolean xmlns:ns1=\"clr-namespace:System;Assembly=mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089\">false</ns1:Boolean>");
				this.WriteLine("													</ns0:CodePrimitiveExpression.Value>");
				this.WriteLine("												</ns0:CodePrimitiveExpression>");
				this.WriteLine("											</ns0:CodeBinaryOperatorExpression.Right>");
				this.WriteLine("										</ns0:CodeBinaryOperatorExpression>");
				this.WriteLine("									</ns0:CodeBinaryOperatorExpression.Right>");
				this.WriteLine("								</ns0:CodeBinaryOperatorExpression>");
				this.WriteLine("							</RuleExpressionCondition.Expression>");
				this.WriteLine("						</RuleExpressionCondition>");
				this.WriteLine("					</Rule.Condition>");
				this.WriteLine("				</Rule>");
			}
		}

		/// <summary>
		/// Writes the start of a rule set element; the rules follow, then <see cref="WriteRuleSetEnd"/>.
		/// </summary>
		/// <param name="ruleSetName">The name of the rule set, which the workflow's designer code names.</param>
		protected void WriteRuleSetStart(string ruleSetName)
		{
			WriteLine(@"		<RuleSet Name=""{0}"" ChainingBehavior=""Full"" Description=""{{p3:Null}}"" xmlns:p3=""http://schemas.microsoft.com/winfx/2006/xaml"">", ruleSetName);
			WriteLine("			<RuleSet.Rules>");
		}

		/// <summary>
		/// Writes the end of a rule set element.
		/// </summary>
		protected void WriteRuleSetEnd()
		{
			WriteLine("			</RuleSet.Rules>");
			WriteLine("		</RuleSet>");
		}

		#endregion

		#region Private methods

		private void WriteRule(string ruleName, int priority, string condition, string message, bool halt)
		{
			string addItem = Invoke(
				Property(Field(This(), "ConditionalExecute"), "ValidationItems"),
				"Add",
				Primitive("String", message));

			this.WriteRuleElement(
				ruleName,
				"Never",
				priority,
				@"<ns0:CodeExpressionStatement LinePragma=""{p3:Null}""><ns0:CodeExpressionStatement.Expression>" + addItem + "</ns0:CodeExpressionStatement.Expression></ns0:CodeExpressionStatement>",
				halt,
				condition);
		}

		private void WriteRuleElement(string ruleName, string reevaluationBehavior, int priority, string statement, bool halt, string condition)
		{
			WriteLine(@"				<Rule Name=""{0}"" ReevaluationBehavior=""{1}"" Priority=""{2}"" Description=""{{p3:Null}}"" Active=""True"" xmlns:ns0=""{3}"">", ruleName, reevaluationBehavior, priority, CodeDomNamespace);
			WriteLine("					<Rule.ThenActions>");
			WriteLine("						<RuleStatementAction>");
			WriteLine("							<RuleStatementAction.CodeDomStatement>");
			WriteLine("								" + statement);
			WriteLine("							</RuleStatementAction.CodeDomStatement>");
			WriteLine("						</RuleStatementAction>");
			if (halt)
			{
				WriteLine("						<RuleHaltAction />");
			}

			WriteLine("					</Rule.ThenActions>");
			WriteLine("					<Rule.Condition>");
			WriteLine(@"						<RuleExpressionCondition Name=""{p3:Null}"">");
			WriteLine("							<RuleExpressionCondition.Expression>");
			WriteLine("								" + condition);
			WriteLine("							</RuleExpressionCondition.Expression>");
			WriteLine("						</RuleExpressionCondition>");
			WriteLine("					</Rule.Condition>");
			WriteLine("				</Rule>");
		}

		private static string This()
		{
			return "<ns0:CodeThisReferenceExpression />";
		}

		private static string Null()
		{
			return "<ns0:CodePrimitiveExpression />";
		}

		private static string Primitive(string typeName, string value)
		{
			return String.Format(
				@"<ns0:CodePrimitiveExpression><ns0:CodePrimitiveExpression.Value><ns1:{0} xmlns:ns1=""{1}"">{2}</ns1:{0}></ns0:CodePrimitiveExpression.Value></ns0:CodePrimitiveExpression>",
				typeName,
				SystemNamespace,
				value);
		}

		private static string TypeReference(string typeName)
		{
			return String.Format(@"<ns0:CodeTypeReferenceExpression Type=""{0}{1}"" />", typeName, MsCorLib);
		}

		private static string Property(string target, string propertyName)
		{
			return String.Format(
				@"<ns0:CodePropertyReferenceExpression PropertyName=""{0}""><ns0:CodePropertyReferenceExpression.TargetObject>{1}</ns0:CodePropertyReferenceExpression.TargetObject></ns0:CodePropertyReferenceExpression>",
				propertyName,
				target);
		}

		private static string Field(string target, string fieldName)
		{
			return String.Format(
				@"<ns0:CodeFieldReferenceExpression FieldName=""{0}""><ns0:CodeFieldReferenceExpression.TargetObject>{1}</ns0:CodeFieldReferenceExpression.TargetObject></ns0:CodeFieldReferenceExpression>",
				fieldName,
				target);
		}

		private static string Binary(string operatorName, string left, string right)
		{
			return String.Format(
				@"<ns0:CodeBinaryOperatorExpression Operator=""{0}""><ns0:CodeBinaryOperatorExpression.Left>{1}</ns0:CodeBinaryOperatorExpression.Left><ns0:CodeBinaryOperatorExpression.Right>{2}</ns0:CodeBinaryOperatorExpression.Right></ns0:CodeBinaryOperatorExpression>",
				operatorName,
				left,
				right);
		}

		private static string Invoke(string target, string methodName, string parameter)
		{
			return String.Format(
				@"<ns0:CodeMethodInvokeExpression><ns0:CodeMethodInvokeExpression.Parameters>{2}</ns0:CodeMethodInvokeExpression.Parameters><ns0:CodeMethodInvokeExpression.Method><ns0:CodeMethodReferenceExpression MethodName=""{1}""><ns0:CodeMethodReferenceExpression.TargetObject>{0}</ns0:CodeMethodReferenceExpression.TargetObject></ns0:CodeMethodReferenceExpression></ns0:CodeMethodInvokeExpression.Method></ns0:CodeMethodInvokeExpression>",
				target,
				methodName,
				parameter);
		}

		#endregion
	}
}
