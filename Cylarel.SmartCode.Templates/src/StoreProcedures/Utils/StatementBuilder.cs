/*
 * Builds the text of one SQL statement for a table from parallel lists of column names and values
 * and of filter names and values. Callers set the procedure type, table name and lists, either
 * through the constructors or through the properties, and then call Build. Build switches on the
 * procedure type and writes each clause on its own line, indenting with tabs from
 * BuildTabIncrement. The first line is indented TabIncrement tabs and continuation lines one tab
 * deeper. Names and values are written verbatim, so quoting, parameter prefixes and aliases are up
 * to the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Cylarel.SmartCode.Templates.StoreProcedures.Utils
{
    /// <summary>
    /// Holds the settings for one statement; Build reads them and does not change them, so Build
    /// can be called again after the lists are edited.
    /// </summary>
    public class StatementBuilder
    {
        private ProcedureTypes _procedureType;
        private string _tableName;
        /// <summary>
        /// ColumnNames and ColumnValues are read by index together, so ColumnValues must have at
        /// least as many items as ColumnNames; extra values are ignored.
        /// </summary>
        private List<string> _columnNames;
        private List<string> _columnValues;
        /// <summary>
        /// FilterNames and FilterValues are paired the same way; each pair becomes a "name = value"
        /// condition joined by AND.
        /// </summary>
        private List<string> _filterNames;
        private List<string> _filterValues;
        /// <summary>
        /// Number of tabs before the first line of the statement; continuation lines get one more.
        /// </summary>
        private int _tabIncrement;

        /// <summary>
        /// Uses ProcedureTypes.Search, which Build has no case for, so ProcedureType must be set to
        /// Select, Insert, Update or Delete before Build is called.
        /// </summary>
        public StatementBuilder()
            : this(ProcedureTypes.Search, string.Empty)
        {

        }
        public StatementBuilder(ProcedureTypes buildType)
            : this(buildType, string.Empty)
        {

        }
        /// <summary>
        /// Starts with empty lists and an indent of one tab, so callers can add items through the
        /// list properties without creating the lists.
        /// </summary>
        public StatementBuilder(ProcedureTypes buildType, string table)
        {
            this.ColumnNames = new List<string>();
            this.ColumnValues = new List<string>();
            this.FilterNames = new List<string>();
            this.FilterValues = new List<string>();
            this.TabIncrement = 1;

            this.ProcedureType = buildType;
            this.TableName = table;
        }
        /// <summary>
        /// Returns the statement with every line ending in Environment.NewLine, so the text always
        /// ends with a line break.
        /// </summary>
        public string Build()
        {
            StringBuilder statement = new StringBuilder();

            // Only the first line's indent is written here; every later line writes its own
            // indent.
            statement.Append(this.BuildTabIncrement(this.TabIncrement));

            switch (this.ProcedureType)
            {
                case ProcedureTypes.Select:
                    {
                        statement.Append("SELECT ");

                        for (int i = 0; i < this.ColumnNames.Count; i++)
                        {
                            string pattern = string.Empty;
                            string tabs = string.Empty;

                            // Only the last column leaves out the trailing comma; for a single
                            // column the last column is also the first.
                            if (this.ColumnNames.Count == 1
                                || i == this.ColumnNames.Count - 1)
                            {
                                // A value is written as an alias only when it is non-empty and
                                // differs from the name. For example, name "Name" with value
                                // "FullName" gives "Name AS FullName", while an empty value or a
                                // value of "Name" gives just "Name".
                                if (!string.IsNullOrEmpty(this.ColumnValues[i])
                                    && this.ColumnValues[i] != this.ColumnNames[i])
                                {
                                    pattern = "{0}{1} AS {2}{3}";
                                }
                                else
                                {
                                    pattern = "{0}{1}{3}";
                                }
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(this.ColumnValues[i])
                                    && this.ColumnValues[i] != this.ColumnNames[i])
                                {
                                    pattern = "{0}{1} AS {2},{3}";
                                }
                                else
                                {
                                    pattern = "{0}{1},{3}";
                                }
                            }

                            // The first column shares the line with SELECT, so only later columns
                            // get their own indent, one level deeper.
                            if (i > 0)
                            {
                                tabs = this.BuildTabIncrement(this.TabIncrement + 1);
                            }

                            // Example with TabIncrement 1, columns Id and Name, values "" and
                            // "FullName", table Person: "\tSELECT Id,", "\t\tName AS FullName",
                            // "\tFROM Person".
                            statement.AppendFormat(pattern, tabs, this.ColumnNames[i], this.ColumnValues[i], Environment.NewLine);
                        }

                        statement.AppendFormat("{0}FROM {1}{2}", this.BuildTabIncrement(this.TabIncrement), this.TableName, Environment.NewLine);

                        // SELECT adds a WHERE clause only when filters exist, unlike UPDATE and
                        // DELETE.
                        if (this.FilterNames.Count > 0)
                        {
                            statement.AppendFormat("{0}WHERE ", this.BuildTabIncrement(this.TabIncrement));

                            for (int i = 0; i < this.FilterNames.Count; i++)
                            {
                                if (i == 0)
                                {
                                    // The first condition follows "WHERE " on the same line; later
                                    // conditions start a new line with a deeper indent and AND.
                                    statement.AppendFormat("{0} = {1}{2}", this.FilterNames[i], this.FilterValues[i], Environment.NewLine);
                                }
                                else
                                {
                                    statement.AppendFormat("{0}AND {1} = {2}{3}", this.BuildTabIncrement(this.TabIncrement + 1), this.FilterNames[i], this.FilterValues[i], Environment.NewLine);
                                }
                            }
                        }
                    }
                    break;
                case ProcedureTypes.Insert:
                    {
                        // The table name follows INSERT INTO on the first line, which already has
                        // its indent from before the switch.
                        statement.AppendFormat("INSERT INTO {0}{1}", this.TableName, Environment.NewLine);
                        statement.AppendFormat("{0}({1}", this.BuildTabIncrement(this.TabIncrement), Environment.NewLine);

                        // Writes the column list in parentheses, one name per line; all names but
                        // the last end with a comma.
                        for (int i = 0; i < this.ColumnNames.Count; i++)
                        {
                            if (i < this.ColumnNames.Count - 1)
                            {
                                statement.AppendFormat("{0}{1},{2}", this.BuildTabIncrement(this.TabIncrement + 1), this.ColumnNames[i], Environment.NewLine);
                            }
                            else
                            {
                                statement.AppendFormat("{0}{1}{2}", this.BuildTabIncrement(this.TabIncrement + 1), this.ColumnNames[i], Environment.NewLine);
                            }
                        }

                        statement.AppendFormat("{0}){1}", this.BuildTabIncrement(this.TabIncrement), Environment.NewLine);
                        statement.AppendFormat("{0}VALUES{1}", this.BuildTabIncrement(this.TabIncrement), Environment.NewLine);
                        statement.AppendFormat("{0}({1}", this.BuildTabIncrement(this.TabIncrement), Environment.NewLine);

                        // Writes the values list in the same order as the column list, so the
                        // position of each value must match its column.
                        for (int i = 0; i < this.ColumnNames.Count; i++)
                        {
                            if (i < this.ColumnNames.Count - 1)
                            {
                                statement.AppendFormat("{0}{1},{2}", this.BuildTabIncrement(this.TabIncrement + 1), this.ColumnValues[i], Environment.NewLine);
                            }
                            else
                            {
                                statement.AppendFormat("{0}{1}{2}", this.BuildTabIncrement(this.TabIncrement + 1), this.ColumnValues[i], Environment.NewLine);
                            }
                        }

                        statement.AppendFormat("{0}){1}", this.BuildTabIncrement(this.TabIncrement), Environment.NewLine);
                    }
                    break;
                case ProcedureTypes.Update:
                    {
                        // The first assignment shares the line with SET; later assignments start
                        // new lines one tab deeper.
                        statement.AppendFormat("UPDATE {0}{1}", this.TableName, Environment.NewLine);
                        statement.AppendFormat("{0}SET ", this.BuildTabIncrement(this.TabIncrement));

                        for (int i = 0; i < this.ColumnNames.Count; i++)
                        {
                            if (i == 0)
                            {
                                // With more than one column the first assignment needs a trailing
                                // comma; with a single column it is also the last one.
                                if (this.ColumnNames.Count > 1)
                                {
                                    statement.AppendFormat("{0} = {1},{2}", this.ColumnNames[i], this.ColumnValues[i], Environment.NewLine);
                                }
                                else
                                {
                                    statement.AppendFormat("{0} = {1}{2}", this.ColumnNames[i], this.ColumnValues[i], Environment.NewLine);
                                }
                            }
                            else if (i < this.ColumnNames.Count - 1)
                            {
                                statement.AppendFormat("{0}{1} = {2},{3}", this.BuildTabIncrement(this.TabIncrement + 1), this.ColumnNames[i], this.ColumnValues[i], Environment.NewLine);
                            }
                            else
                            {
                                statement.AppendFormat("{0}{1} = {2}{3}", this.BuildTabIncrement(this.TabIncrement + 1), this.ColumnNames[i], this.ColumnValues[i], Environment.NewLine);
                            }
                        }

                        // WHERE is written whatever the number of filters, so at least one filter
                        // is expected here.
                        statement.AppendFormat("{0}WHERE ", this.BuildTabIncrement(this.TabIncrement));

                        for (int i = 0; i < this.FilterNames.Count; i++)
                        {
                            if (i == 0)
                            {
                                statement.AppendFormat("{0} = {1}{2}", this.FilterNames[i], this.FilterValues[i], Environment.NewLine);
                            }
                            else
                            {
                                statement.AppendFormat("{0}AND {1} = {2}{3}", this.BuildTabIncrement(this.TabIncrement + 1), this.FilterNames[i], this.FilterValues[i], Environment.NewLine);
                            }
                        }
                    }
                    break;
                case ProcedureTypes.Delete:
                    {
                        // AppendLine ends the line with Environment.NewLine, the same break the
                        // other lines use.
                        statement.AppendLine("DELETE");
                        statement.AppendFormat("{0}FROM {1}{2}", this.BuildTabIncrement(this.TabIncrement), this.TableName, Environment.NewLine);
                        // Like UPDATE, DELETE always writes WHERE and expects at least one filter.
                        statement.AppendFormat("{0}WHERE ", this.BuildTabIncrement(this.TabIncrement));

                        for (int i = 0; i < this.FilterNames.Count; i++)
                        {
                            if (i == 0)
                            {
                                statement.AppendFormat("{0} = {1}{2}", this.FilterNames[i], this.FilterValues[i], Environment.NewLine);
                            }
                            else
                            {
                                statement.AppendFormat("{0}AND {1} = {2}{3}", this.BuildTabIncrement(this.TabIncrement + 1), this.FilterNames[i], this.FilterValues[i], Environment.NewLine);
                            }
                        }
                    }
                    break;
                // Any procedure type without a case here, including the Search type set by the
                // parameterless constructor, throws NotSupportedException.
                default:
                    throw new NotSupportedException();
            }

            return statement.ToString();
        }
        /// <summary>
        /// Returns one tab per increment, for example "\t\t" for 2; zero or a negative count gives
        /// an empty string.
        /// </summary>
        private string BuildTabIncrement(int increments)
        {
            string tabs = string.Empty;

            for (int i = 0; i < increments; i++)
            {
                tabs += "\t";
            }

            return tabs;
        }
        public ProcedureTypes ProcedureType
        {
            get
            {
                return this._procedureType;
            }
            set
            {
                this._procedureType = value;
            }
        }
        public string TableName
        {
            get
            {
                return this._tableName;
            }
            set
            {
                this._tableName = value;
            }
        }
        /// <summary>
        /// The getter returns the stored list itself, so callers add columns directly to it; the
        /// setter replaces the list as a whole.
        /// </summary>
        public List<string> ColumnNames
        {
            get
            {
                return this._columnNames;
            }
            set
            {
                this._columnNames = value;
            }
        }
        public List<string> ColumnValues
        {
            get
            {
                return this._columnValues;
            }
            set
            {
                this._columnValues = value;
            }
        }
        public List<string> FilterNames
        {
            get
            {
                return this._filterNames;
            }
            set
            {
                this._filterNames = value;
            }
        }
        public List<string> FilterValues
        {
            get
            {
                return this._filterValues;
            }
            set
            {
                this._filterValues = value;
            }
        }
        /// <summary>
        /// Not checked, so any integer is accepted; Build treats values below one as no indent.
        /// </summary>
        public int TabIncrement
        {
            get
            {
                return this._tabIncrement;
            }
            set
            {
                this._tabIncrement = value;
            }
        }
    }
}
