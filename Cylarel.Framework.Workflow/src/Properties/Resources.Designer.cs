namespace Cylarel.Framework.Workflow.Properties
{
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Resources;

	/// <summary>
	///   A strongly-typed resource class, for looking up localized strings, etc.
	/// </summary>
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	[DebuggerNonUserCode()]
	internal class Resources
	{
		#region Fields

		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		#endregion

		#region Constructors

		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resources()
		{
		}

		#endregion

		#region Properties

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					ResourceManager temp = new ResourceManager(
						"Cylarel.Framework.Workflow.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}

				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}

			set
			{
				resourceCulture = value;
			}
		}

		/// <summary>
		///   Looks up a localized string similar to The service {0} has not been added to the workflow runtime.
		/// </summary>
		internal static string ServiceNotInRuntimeExceptionFormat
		{
			get
			{
				return ResourceManager.GetString("ServiceNotInRuntimeExceptionFormat", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to The request failed validation:.
		/// </summary>
		internal static string ValidationExceptionMessageHeader
		{
			get
			{
				return ResourceManager.GetString("ValidationExceptionMessageHeader", resourceCulture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to  - {0}.
		/// </summary>
		internal static string ValidationExceptionMessageItemFormat
		{
			get
			{
				return ResourceManager.GetString("ValidationExceptionMessageItemFormat", resourceCulture);
			}
		}

		#endregion
	}
}
