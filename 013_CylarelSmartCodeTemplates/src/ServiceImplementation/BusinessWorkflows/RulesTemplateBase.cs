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
		/// <param name="objectProperty">The workflow property that holds the object, such as CreateRequest.</param>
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
			string value = Property(Property(This(), objectProperty), alias);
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
