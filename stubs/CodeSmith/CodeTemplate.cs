// Stand-in for the CodeSmith code generator's engine: the template base class and the property values that
// the generator hands a template before it runs. Only the members that Cylarel.CodeSmith calls.
namespace CodeSmith.Engine
{
	using System.Collections.Generic;

	/// <summary>
	/// Gives a template's code access to the template that the generator runs.
	/// </summary>
	public abstract class CodeTemplateBase
	{
		/// <summary>
		/// Gets the template that the generator runs.
		/// </summary>
		public CodeTemplate CodeTemplate
		{
			get { return (CodeTemplate)this; }
		}
	}

	/// <summary>
	/// A code template: it holds the property values that the generator sets on it.
	/// </summary>
	public class CodeTemplate : CodeTemplateBase
	{
		private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

		/// <summary>
		/// Gets the value the generator set for a property, or null when it set none.
		/// </summary>
		/// <param name="propertyName">The name of the property.</param>
		/// <returns>The value.</returns>
		public object GetProperty(string propertyName)
		{
			object value;
			return this._properties.TryGetValue(propertyName, out value) ? value : null;
		}

		/// <summary>
		/// Sets a property value, as the generator does before it runs the template.
		/// </summary>
		/// <param name="propertyName">The name of the property.</param>
		/// <param name="value">The value.</param>
		public void SetProperty(string propertyName, object value)
		{
			this._properties[propertyName] = value;
		}
	}
}
