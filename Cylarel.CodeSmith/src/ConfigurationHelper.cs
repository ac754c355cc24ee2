using System;
using System.Data;
using System.Xml;

namespace Cylarel.CodeSmith

{
	/// <summary>
	/// Class used for handling configuration values.
	/// </summary>
	internal class ConfigurationHelper
	{
		#region GetOptionalInt32Value method

		/// <summary>
		/// Gets the optional int32 value.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns>The node value converted to int32.</returns>
		internal static int GetOptionalInt32Value( XmlNode node, int defaultValue )
		{
			if ( node == null )
			{
				return defaultValue;
			}

			try
			{
				return int.Parse( node.Value );
			}
			catch
			{
				return defaultValue;
			}
		}

		#endregion

		#region GetOptionalBooleanValue method

		/// <summary>
		/// Gets the optional boolean value.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns>The node value converted to boolean.</returns>
		internal static bool GetOptionalBooleanValue( XmlNode node, bool defaultValue )
		{
			if ( node == null )
			{
				return defaultValue;
			}

			try
			{
				return bool.Parse( node.Value );
			}
			catch
			{
				return defaultValue;
			}
		}

		#endregion

		#region GetOptionalStringValue method

		/// <summary>
		/// Gets the optional string value.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns>The node value converted to string.</returns>
		internal static string GetOptionalStringValue( XmlNode node, string defaultValue )
		{
			if ( node == null )
			{
				return defaultValue;
			}

			if ( node.Value == null || node.Value.Length == 0 )
			{
				return defaultValue;
			}

			return node.Value;
		}

		#endregion

		#region GetOptionalSqlDbTypeValue method

		/// <summary>
		/// Gets the optional SQL DB type value.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns>The node value converted to SqlDbType.</returns>
		internal static SqlDbType GetOptionalSqlDbTypeValue( XmlNode node, SqlDbType defaultValue )
		{
			if ( node == null )
			{
				return defaultValue;
			}

			if ( node.Value == null || node.Value.Length == 0 )
			{
				return defaultValue;
			}

			string value = node.Value;

			if ( Enum.IsDefined( typeof ( SqlDbType ), value ) == false )
			{
				throw new Exception( string.Format( "{0} is not a valid SqlDbType value.", value ) );
			}

			return ( SqlDbType ) Enum.Parse( typeof ( SqlDbType ), node.Value, false );
		}

		#endregion

		#region GetManagedType method

		/// <summary>
		/// Gets the type of the managed.
		/// </summary>
		/// <param name="dataType">Type of the data.</param>
		/// <returns>The managed type for the data type specified.</returns>
		internal static Type GetManagedType( SqlDbType dataType )
		{
			switch ( dataType )
			{
				case SqlDbType.BigInt:
					return typeof ( long );

				case SqlDbType.Binary:
				case SqlDbType.Image:
				case SqlDbType.Timestamp:
				case SqlDbType.VarBinary:
					return typeof ( byte[] );

				case SqlDbType.Bit:
					return typeof ( bool );

				case SqlDbType.DateTime:
				case SqlDbType.SmallDateTime:
					return typeof ( DateTime );

				case SqlDbType.Decimal:
				case SqlDbType.Money:
				case SqlDbType.SmallMoney:
					return typeof ( decimal );

				case SqlDbType.Float:
					return typeof ( double );

				case SqlDbType.Int:
					return typeof ( int );

				case SqlDbType.Char:
				case SqlDbType.NChar:
				case SqlDbType.NText:
				case SqlDbType.NVarChar:
				case SqlDbType.Text:
				case SqlDbType.VarChar:
					return typeof ( string );

				case SqlDbType.Real:
					return typeof ( float );

				case SqlDbType.SmallInt:
					return typeof ( short );

				case SqlDbType.TinyInt:
					return typeof ( byte );

				case SqlDbType.Variant:
					return typeof ( object );

				case SqlDbType.UniqueIdentifier:
					return typeof ( Guid );

				default:
					throw new NotSupportedException();
			}
		}

		#endregion
	}
}
