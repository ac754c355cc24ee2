using System;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Xml;
using Cylarel.CodeSmith;
using CodeSmith.Engine;

namespace Cylarel.CodeSmith
{
	/// <summary>
	/// Class that offers a base template.
	/// </summary>
	public class TemplateBase : CodeTemplate
	{
		#region ConvertToCamelCase method

		/// <summary>
		/// Converts the string to a camel case string.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>Camel case version of the string.</returns>
		public static string ConvertToCamelCase( string value )
		{
			// Force lower case on just acronyms
			if ( value.Length == 2 )
			{
				value = value.ToLower();
			}

			return string.Format( "{0}{1}", value[0].ToString().ToLower(), value.Substring( 1 ) );
		}

		#endregion

		#region ConvertToPascalCase method

		/// <summary>
		/// Converts the string to a pascal case string.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>Pascal case version of the string.</returns>
		public static string ConvertToPascalCase( string value )
		{
			// Force upper case on just acronyms
			if ( value.Length == 2 )
			{
				value = value.ToUpper();
			}

			return string.Format( "{0}{1}", value[0].ToString().ToUpper(), value.Substring( 1 ) );
		}

		#endregion

		#region GetManagedType method

		/// <summary>
		/// Gets the type of the managed.
		/// </summary>
		/// <param name="item">The field item.</param>
		/// <returns>The managed type for the field.</returns>
		public static string GetManagedType( Field item )
		{
			return GetManagedType( item, false );
		}

		/// <summary>
		/// Gets the type of the managed.
		/// </summary>
		/// <param name="item">The field item.</param>
		/// <param name="forceNullable">Force a nullable return regardless of field requirements.</param>
		/// <returns>The managed type for the field.</returns>
		public static string GetManagedType( Field item, bool forceNullable )
		{
			bool nullable = false;

			try
			{
				nullable = item.ManagedDataType.IsValueType;
			}
			catch
			{
			}

			if ( nullable == false )
			{
				return item.ManagedDataType.Name;
			}

			if ( item.ManagedDataType.Equals( typeof ( string ) ) )
			{
				return item.ManagedDataType.Name;
			}

			if ( item.ManagedDataType.Equals( typeof ( byte[] ) ) )
			{
				return item.ManagedDataType.Name;
			}

			if ( item.IsRequired == true && forceNullable == false )
			{
				return item.ManagedDataType.Name;
			}

			return string.Format( "Nullable<{0}>", item.ManagedDataType.Name );
		}

		#endregion

		#region GetXmlValue method

		/// <summary>
		/// Gets the value from Xml.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		/// <param name="xpath">The xpath.</param>
		/// <returns>The value matching the xpath.</returns>
		public static string GetXmlValue( string filePath, string xpath )
		{
			return GetXmlValue( filePath, xpath, string.Empty, string.Empty, string.Empty );
		}

		/// <summary>
		/// Gets the value from Xml.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		/// <param name="xpath">The xpath.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns>The value matching the xpath.</returns>
		public static string GetXmlValue( string filePath, string xpath, string defaultValue )
		{
			return GetXmlValue( filePath, xpath, defaultValue, string.Empty, string.Empty );
		}

		/// <summary>
		/// Gets the value from Xml.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		/// <param name="xpath">The xpath.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <param name="xmlNamespacePrefix">The XML namespace prefix.</param>
		/// <param name="xmlNamespace">The XML namespace.</param>
		/// <returns>The value matching the xpath.</returns>
		public static string GetXmlValue( string filePath, string xpath, string defaultValue, string xmlNamespacePrefix, string xmlNamespace )
		{
			if ( File.Exists( filePath ) == true )
			{
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.XmlResolver = null;

				xmlDocument.Load( filePath );

				XmlNamespaceManager manager = new XmlNamespaceManager( xmlDocument.NameTable );

				if ( StringIsEmpty( xmlNamespace ) == false && StringIsEmpty( xmlNamespacePrefix ) == false )
				{
					manager.AddNamespace( xmlNamespacePrefix, xmlNamespace );
				}

				XmlNode node = xmlDocument.SelectSingleNode( xpath, manager );

				if ( node != null && StringIsEmpty( node.InnerText ) == false )
				{
					return node.InnerText;
				}
			}

			return defaultValue;
		}

		private static bool StringIsEmpty( string value )
		{
			return value == null || value.Length == 0;
		}

		#endregion

		#region GetRelativePath method

		/// <summary>
		/// Gets the relative path.
		/// </summary>
		/// <param name="fromPath">From path.</param>
		/// <param name="toPath">To path.</param>
		/// <returns>The relative path.</returns>
		public static string GetRelativePath( string fromPath, string toPath )
		{
			if ( fromPath == null )
			{
				throw new ArgumentNullException( "fromPath" );
			}

			if ( toPath == null )
			{
				throw new ArgumentNullException( "toPath" );
			}

			fromPath	= Path.GetFullPath( fromPath );
			toPath		= Path.GetFullPath( toPath );

			// check that both paths are rooted
			if ( Path.IsPathRooted( fromPath ) && Path.IsPathRooted( toPath ) )
			{
				// check if both paths have the same root
				// if they didn't the changing path can not be turned relative to the base path!
				if ( string.Compare( Path.GetPathRoot( fromPath ), Path.GetPathRoot( toPath ), true ) != 0 )
				{
					throw new ArgumentException( string.Format( "The paths '{0} and '{1}' have different path roots.", fromPath, toPath ) );
				}
			}

			// fixes the location of the FROM path.
			// appends a trailing directory separator, if there isn't one already
			if ( File.Exists( fromPath ) )
			{
				fromPath = Path.GetDirectoryName( fromPath );
			}

			if ( !fromPath.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
			{
				fromPath += Path.DirectorySeparatorChar;
			}

			StringCollection relativePathItems = new StringCollection();
			string[] fromPathTrail	= fromPath.Split( Path.DirectorySeparatorChar );
			string[] toPathTrail	= toPath.Split( Path.DirectorySeparatorChar );

			// Get the shorter of the two paths' component items
			int index = -1;
			int shorter = Math.Min( fromPathTrail.Length, toPathTrail.Length );

			for ( int i = 0; i < shorter; i++ )
			{
				// Compare the component parts until a part doesn't match
				if ( string.Compare( fromPathTrail[i], toPathTrail[i], true ) != 0 )
				{
					break;
				}

				index = i;
			}

			if ( index == -1 )
			{
				// No matching root.
				throw new ArgumentException( string.Format( "The paths '{0} and '{1}' do not have a common prefix path.", fromPath, toPath ) );
			}

			// Register the ..'s for the remainder of the FROM path
			for ( int i = index + 1; i < fromPathTrail.Length; i++ )
			{
				if ( fromPathTrail[i].Length > 0 )
				{
					relativePathItems.Add( ".." );
				}
			}

			// Add all remaining TO path components
			for ( int i = index + 1; i < toPathTrail.Length; i++ )
			{
				relativePathItems.Add( toPathTrail[i] );
			}

			string[] items = new string[relativePathItems.Count];

			relativePathItems.CopyTo( items, 0 );

			return string.Join( Path.DirectorySeparatorChar.ToString(), items );
		}

		#endregion

		#region Project property

		/// <summary>
		/// Gets the project.
		/// </summary>
		/// <value>The project.</value>
		public Project Project
		{
			get
			{
				if ( Project.Current.IsLoaded == false )
				{
					string filePath = ( string ) this.CodeTemplate.GetProperty( "ProjectDefinitionFile" );

					if ( filePath == null || filePath.Length == 0 )
					{
						throw new Exception( "No ProjectDefinitionFile property value found." );
					}

					if ( File.Exists( filePath ) == false )
					{
						throw new FileNotFoundException( string.Empty, filePath );
					}

					Project.Current.Load( filePath );
				}

				return Project.Current;
			}
		}

		#endregion

		#region Item property

		/// <summary>
		/// Gets the item.
		/// </summary>
		/// <value>The item.</value>
		public Item Item
		{
			get
			{
				string itemName = ( string ) this.CodeTemplate.GetProperty( "ItemName" );

				if ( itemName != null && itemName.Length > 0 )
				{
					return this.Project.GetItem( itemName );
				}

				return null;
			}
		}

		#endregion
	}
}
