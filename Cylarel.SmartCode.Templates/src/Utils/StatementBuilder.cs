/*
 * Assembles a single SQL statement as tab-indented text from state set on the builder before
 * calling Build. The caller picks a statement kind, a table, paired column name and value lists,
 * and paired filter name and value lists, either through the constructors or through the
 * properties. Build reads that state once and switches on the statement kind. Each branch appends
 * lines to a StringBuilder, and all indentation comes from BuildTabIncrement. The base depth is
 * TabIncrement, and continuation lines sit one tab deeper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Cylarel.SmartCode.Templates.Utils
{
    /// <summary>
    /// Holds the inputs for one statement, and Build turns them into text, so the same instance can
    /// be reconfigured and built again.
    /// </summary>
    public class StatementBuilder
    {
        #region Fields
        private ProcedureTypes _procedureType;
        private String _tableName;
        /// <summary>
        /// Lists are paired by position: ColumnValues[i] belongs to ColumnNames[i], and
        /// FilterValues[i] to FilterNames[i]. A values list shorter than its names list makes Build
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        private List<String> _columnNames;
        private List<String> _columnValues;
        private List<String> _filterNames;
        private List<String> _filterValues;
        private Int32 _tabIncrement;
        #endregion

        #region Constructors
        /// <summary>
        /// Defaults to a select statement with an empty table name.
        /// </summary>
        public StatementBuilder()
            : this(ProcedureTypes.Select, String.Empty)
        {
        }
        public StatementBuilder(ProcedureTypes buildType)
            : this(buildType, String.Empty)
        {
        }
        /// <summary>
        /// Every list starts empty, so callers can Add to them at once and Build never reads a null
        /// list unless a setter replaces one.
        /// </summary>
        public StatementBuilder(ProcedureTypes buildType, String table)
        {
            ColumnNames = new List<String>();
            ColumnValues = new List<String>();
            FilterNames = new List<String>();
            FilterValues = new List<String>();
            TabIncrement = 1;
            ProcedureType = buildType;
            TableName = table;
        }
        #endregion

        #region Methods
        public String Build()
        {
            StringBuilder resources = new StringBuilder();

            // Only the first line gets this base indentation, because each later line adds its own
            // tabs.
            resources.Append(BuildTabIncrement(TabIncrement));

            String format;
            String tabs;

            switch (ProcedureType)
            {
                case ProcedureTypes.Select:
                    resources.Append("SELECT ");

                    for (int index = 0; index < ColumnNames.Count; index++)
                    {
                        tabs = String.Empty;

                        // The last column, which includes the only column, gets no trailing comma.
                        if (ColumnNames.Count == 1 || index == ColumnNames.Count - 1)
                        {
                            // An alias is written only when the value is non-empty and differs
                            // from the name. A value of null, "" or the column's own name yields
                            // the bare column.
                            if (!String.IsNullOrEmpty(ColumnValues[index]) && ColumnValues[index] != ColumnNames[index])
                            {
                                format = "{0}{1} AS {2}{3}";
                            }
                            else
                            {
                                format = "{0}{1}{3}";
                            }
                        }
                        else
                        {
                            if (!String.IsNullOrEmpty(ColumnValues[index]) && ColumnValues[index] != ColumnNames[index])
                            {
                                format = "{0}{1} AS {2},{3}";
                            }
                            else
                            {
                                format = "{0}{1},{3}";
                            }
                        }

                        // The first column stays on the SELECT line, and each later column is
                        // indented one tab deeper than the base.
                        if (index > 0)
                        {
                            tabs = BuildTabIncrement(TabIncrement + 1);
                        }

                        // The formats without an alias leave out index {2}, and AppendFormat
                        // ignores arguments that a format does not use.
                        resources.AppendFormat(format, tabs, ColumnNames[index], ColumnValues[index], Environment.NewLine);
                    }

                    resources.AppendFormat("{0}FROM {1}{2}", BuildTabIncrement(TabIncrement), TableName, Environment.NewLine);

                    // For select, the WHERE clause is left out entirely when there are no filters.
                    if (FilterNames.Count > 0)
                    {
                        resources.AppendFormat("{0}WHERE ", BuildTabIncrement(TabIncrement));

                        for (int index = 0; index < FilterNames.Count; index++)
                        {
                            // The first condition shares the WHERE line, and each later one goes
                            // on its own deeper line prefixed with AND.
                            if (index == 0)
                            {
                                resources.AppendFormat("{0} = {1}{2}", FilterNames[index], FilterValues[index], Environment.NewLine);
                            }
                            else
                            {
                                resources.AppendFormat("{0}AND {1} = {2}{3}", BuildTabIncrement(TabIncrement + 1), FilterNames[index], FilterValues[index], Environment.NewLine);
                            }
                        }
                    }
                    break;
                // Writes the column list and then the value list, each in its own parentheses on
                // separate lines, one item per line.
                case ProcedureTypes.Insert:
                    resources.AppendFormat("INSERT INTO {0}{1}", TableName, Environment.NewLine);
                    resources.AppendFormat("{0}({1}", BuildTabIncrement(TabIncrement), Environment.NewLine);

                    for (int index = 0; index < ColumnNames.Count; index++)
                    {
                        if (index < ColumnNames.Count - 1)
                        {
                            resources.AppendFormat("{0}{1},{2}", BuildTabIncrement(TabIncrement + 1), ColumnNames[index], Environment.NewLine);
                        }
                        else
                        {
                            resources.AppendFormat("{0}{1}{2}", BuildTabIncrement(TabIncrement + 1), ColumnNames[index], Environment.NewLine);
                        }
                    }

                    resources.AppendFormat("{0}){1}", BuildTabIncrement(TabIncrement), Environment.NewLine);

                    resources.AppendFormat("{0}VALUES{1}", BuildTabIncrement(TabIncrement), Environment.NewLine);

                    resources.AppendFormat("{0}({1}", BuildTabIncrement(TabIncrement), Environment.NewLine);

                    // Bounded by ColumnNames.Count rather than ColumnValues.Count, so extra values
                    // are ignored and missing ones throw.
                    for (int index = 0; index < ColumnNames.Count; index++)
                    {
                        if (index < ColumnNames.Count - 1)
                        {
                            resources.AppendFormat("{0}{1},{2}", BuildTabIncrement(TabIncrement + 1), ColumnValues[index], Environment.NewLine);
                        }
                        else
                        {
                            resources.AppendFormat("{0}{1}{2}", BuildTabIncrement(TabIncrement + 1), ColumnValues[index], Environment.NewLine);
                        }
                    }

                    resources.AppendFormat("{0}){1}", BuildTabIncrement(TabIncrement), Environment.NewLine);
                    break;
                // The first assignment shares the SET line, and later assignments are indented one
                // level deeper. Commas follow every assignment except the last.
                case ProcedureTypes.Update:
                    resources.AppendFormat("UPDATE {0}{1}", TableName, Environment.NewLine);

                    resources.AppendFormat("{0}SET ", BuildTabIncrement(TabIncrement));

                    for (int index = 0; index < ColumnNames.Count; index++)
                    {
                        if (index == 0)
                        {
                            // A single column gets no comma. With more columns, the first one
                            // always ends in a comma.
                            resources.AppendFormat(ColumnNames.Count > 1 ? "{0} = {1},{2}" : "{0} = {1}{2}", ColumnNames[index], ColumnValues[index], Environment.NewLine);
                        }
                        else if (index < ColumnNames.Count - 1)
                        {
                            resources.AppendFormat("{0}{1} = {2},{3}", BuildTabIncrement(TabIncrement + 1), ColumnNames[index], ColumnValues[index], Environment.NewLine);
                        }
                        else
                        {
                            resources.AppendFormat("{0}{1} = {2}{3}", BuildTabIncrement(TabIncrement + 1), ColumnNames[index], ColumnValues[index], Environment.NewLine);
                        }
                    }

                    // WHERE is appended here without a FilterNames.Count check, unlike the select
                    // branch.
                    resources.AppendFormat("{0}WHERE ", BuildTabIncrement(TabIncrement));

                    for (int index = 0; index < FilterNames.Count; index++)
                    {
                        if (index == 0)
                        {
                            resources.AppendFormat("{0} = {1}{2}", FilterNames[index], FilterValues[index], Environment.NewLine);
                        }
                        else
                        {
                            resources.AppendFormat("{0}AND {1} = {2}{3}", BuildTabIncrement(TabIncrement + 1), FilterNames[index], FilterValues[index], Environment.NewLine);
                        }
                    }
                    break;
                // Ignores both column lists and uses only the table name and filters.
                case ProcedureTypes.Delete:
                    // AppendLine ends the line with Environment.NewLine, the same terminator the
                    // other branches append explicitly.
                    resources.AppendLine("DELETE");

                    resources.AppendFormat("{0}FROM {1}{2}", BuildTabIncrement(TabIncrement), TableName, Environment.NewLine);

                    resources.AppendFormat("{0}WHERE ", BuildTabIncrement(TabIncrement));

                    for (int index = 0; index < FilterNames.Count; index++)
                    {
                        if (index == 0)
                        {
                            resources.AppendFormat("{0} = {1}{2}", FilterNames[index], FilterValues[index], Environment.NewLine);
                        }
                        else
                        {
                            resources.AppendFormat("{0}AND {1} = {2}{3}", BuildTabIncrement(TabIncrement + 1), FilterNames[index], FilterValues[index], Environment.NewLine);
                        }
                    }
                    break;
                // Any ProcedureTypes value other than the four handled above throws
                // NotSupportedException.
                default:
                    throw new NotSupportedException();
            }

            return resources.ToString();
        }
        /// <summary>
        /// Returns a string of n tab characters. Zero or a negative count returns an empty string,
        /// because the loop never runs.
        /// </summary>
        private String BuildTabIncrement(Int32 increments)
        {
            String tabs = String.Empty;

            for (int index = 0; index < increments; index++)
            {
                tabs += "\t";
            }

            return tabs;
        }
        #endregion

        #region Properties
        public ProcedureTypes ProcedureType { get { return _procedureType; } set { _procedureType = value; } }
        public String TableName { get { return _tableName; } set { _tableName = value; } }
        /// <summary>
        /// Replacing a list with null makes Build throw when it reads Count.
        /// </summary>
        public List<String> ColumnNames { get { return _columnNames; } set { _columnNames = value; } }
        public List<String> ColumnValues { get { return _columnValues; } set { _columnValues = value; } }
        public List<String> FilterNames { get { return _filterNames; } set { _filterNames = value; } }
        public List<String> FilterValues { get { return _filterValues; } set { _filterValues = value; } }
        /// <summary>
        /// Sets the base tab depth, which is 1 by default. Continuation lines always use this value
        /// plus one.
        /// </summary>
        public Int32 TabIncrement { get { return _tabIncrement; } set { _tabIncrement = value; } }
        #endregion
    }
}
