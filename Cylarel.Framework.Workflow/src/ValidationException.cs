using System;
using System.Text;
using System.ComponentModel;
using Cylarel.Framework.Workflow.Properties;

namespace Cylarel.Framework.Workflow
{
	/// <summary>
	/// Exception that occurs during validation of a workflow
	/// </summary>
	[Serializable]
	public class ValidationException : Exception
	{
		#region Fields

		private BindingList<string> _validationItems;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ValidationException"/> class.
		/// </summary>
		public ValidationException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ValidationException"/> class.
		/// </summary>
		/// <param name="validationMessage">The validation message.</param>
		public ValidationException(string validationMessage)
		{
			// Add the supplied validation message to this exception instance
			ValidationItems.Add(validationMessage);
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Adds the item.
		/// </summary>
		/// <param name="validationItem">The validation item.</param>
		public void AddItem(string validationItem)
		{
			ValidationItems.Add(validationItem);
		}

		#endregion Methods

		#region Properties

		/// <summary>
		/// Gets or sets the validation items.
		/// </summary>
		/// <value>The validation items.</value>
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
			set
			{
				// Set the validation items list
				_validationItems = value;
			}
		}

		#endregion Properties

		#region Overrides

		/// <summary>
		/// When overridden in a derived class, gets a message that describes the current exception.
		/// </summary>
		/// <value>The error message that explains the reason for the exception,
		/// or an empty string ("").</value>
		public override string Message
		{
			get
			{
				// Create the validation exception message using the header and all validation items
				StringBuilder message = new StringBuilder();
				message.AppendLine(Resources.ValidationExceptionMessageHeader);

				foreach (string item in ValidationItems)
				{
					message.AppendLine(String.Format(Resources.ValidationExceptionMessageItemFormat, item));
				}

				// Return the created validation exception message
				return message.ToString();
			}
		}

		#endregion Overrides
	}
}
