using System.Threading;

namespace Cylarel.Framework.Workflow
{
	/// <summary>
	/// Provides settings support for the application
	/// </summary>
	public class Settings
		: System.Configuration.ApplicationSettingsBase
	{
		#region Fields

		private static Settings defaultInstance;
		private static object syncObject = new object();

		#endregion Fields

		#region Properties

		/// <summary>
		/// Gets the <see cref="Settings"/> instance of the default settings.
		/// </summary>
		public static Settings DefaultInstance
		{
			get
			{
				if (defaultInstance == null)
				{
					Monitor.Enter(syncObject);
					try
					{
						if (defaultInstance == null)
						{
							defaultInstance = new Settings();
						}
					}
					finally
					{
						Monitor.Exit(syncObject);
					}
				}
				return defaultInstance;
			}
		}

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Settings"/> class.
		/// </summary>
		public Settings()
		{
		}

		#endregion Constructors
	}
}
