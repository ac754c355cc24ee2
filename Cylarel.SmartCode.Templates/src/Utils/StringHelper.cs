using SmartCode.Model;

namespace Cylarel.SmartCode.Templates.Utils
{
    /// <summary>
    /// Provides helper functionality for string manipulation
    /// </summary>
    internal static class StringHelper
    {
        /// <summary>
        /// Converts the value to it's camel case form
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The camel case value.</returns>
        public static string ToCamelCase(this string value)
        {
            if (value.Length == 2)
            {
                value = value.ToLower();
            }
            
            return value[0].ToString().ToLower() + value.Substring(1);
        }

        /// <summary>
        /// Converts the value to it's pascal case form
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The pascal case value.</returns>
        public static string ToPascalCase(string value)
        {
            if (value.Length == 2)
            {
                value = value.ToUpper();
            }

            return value[0].ToString().ToUpper() + value.Substring(1);
        }

        /// <summary>
        /// Gets the plural name of a table.
        /// </summary>
        /// <param name="name">The name of the table.</param>
        /// <returns>The plural name of the table.</returns>
        public static string GetPluralName(string name)
        {
            if (name != null)
            {
                if (name.EndsWith("y") && !name.EndsWith("ay") && !name.EndsWith("ey") && !name.EndsWith("oy") && !name.EndsWith("uy"))
                {
                    return name.Substring(0, name.Length - 1) + "ies";
                }

                if (name.EndsWith("us") || name.EndsWith("ss"))
                {
                    return name + "es";
                }

                if (!name.EndsWith("s"))
                {
                    return name + "s";
                }
            }

            return name;
        }

        /// <summary>
        /// Gets the singular name of a table.
        /// </summary>
        /// <param name="name">The name of the table.</param>
        /// <returns>The singular name of the table.</returns>
        public static string GetSingularName(string name)
        {
            if (name.EndsWith("ies"))
            {
                return name.Substring(0, name.Length - 3) + "y";
            }
            if (name.EndsWith("s") &&
                !name.EndsWith("ss") &&
                !name.EndsWith("us"))
            {
                return name.Substring(0, name.Length - 1);
            }

            return name;
        }

        /// <summary>
        /// Gets the column net type.
        /// </summary>
        /// <param name="item">The column.</param>
        /// <returns>The net type.</returns>
        public static string GetNetType(this Column item)
        {
            return GetNetType(item, false);
        }

        /// <summary>
        /// Gets the column net type.
        /// </summary>
        /// <param name="item">The column.</param>
        /// <param name="forceNullable">If set to <c>true</c> then will force the type to become nullable.</param>
        /// <returns>The net type.</returns>
        public static string GetNetType(this Column item, bool forceNullable)
        {
            bool isValueType = false;

            try
            {
                System.Type type = System.Type.GetType(item.NetDataType);
                if (type != null)
                {
                    isValueType = type.IsValueType;
                }
            }
            catch
            {
                // System.Type.GetType can throw anytime, swallow exception.
            }

            if (isValueType
                && item.NetDataType != "System.String"
                && !item.NetDataType.EndsWith("[]")
                && (item.IsRequired ? forceNullable : true))
            {
                return "System.Nullable<" + item.NetDataType + ">";
            }

            return item.NetDataType;
        }
    }
}
