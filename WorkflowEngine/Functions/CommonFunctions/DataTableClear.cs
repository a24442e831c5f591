/*
 * Resets a DataTable passed from a workflow script by removing all its rows and, on request, its
 * column definitions as well. Execute reports the outcome as a Boolean and returns false, rather
 * than throwing, when the first parameter is not a DataTable.
 */
using System;
using System.Data;
using BraroTro;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    /// <summary>
    /// Class DataTableClear.
    /// </summary>
    public class DataTableClear : BaseFunction, IWorkflowFunction
    {
        #region Properties

        /// <summary>Gets the name of the function.</summary>
        public string FunctionName
        {
            get
            {
                return "DataTableClear";
            }
        }

        /// <summary>Gets the type of the return.</summary>
        public VarType ReturnType
        {
            get
            {
                return VarType.Boolean;
            }
        }

        /// <summary>Gets the overloads.</summary>
        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "DataTableClear(DataTable)",
                    "DataTableClear(DataTable, ResetColumns)"
                };
            }
        }

        /// <summary>Gets the description.</summary>
        public string Description
        {
            get
            {
                return "Setzt ein DataTable zurück";
            }
        }

        public DateTime ValidDate
        {
            get
            {
                return this.dateV0161;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DataTableClear" /> class.
        /// </summary>
        public DataTableClear()
        {
            this.SetMinMaxParameterCount(1, 2);
        }

        #endregion

        #region Methods

        /// <summary>Executes the specified parameter.</summary>
        /// <param name="Parameter">The parameter.</param>
        /// <returns>A object.</returns>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            DataTable dt = Parameter[0] as DataTable;
            // ResetColumns defaults to false, so DataTableClear(dt) keeps the schema and only
            // empties the rows. The flag is evaluated before the type check below, so GetBoolean
            // runs on the second parameter even when no table was passed.
            bool resetColumns = Parameter.Length > 1 ? this.GetBoolean(Parameter[1]) : false;

            // Any value that is not a DataTable, including null, gives false and leaves the input
            // untouched.
            if (dt == null)
            {
                return false;
            }

            // Rows are removed first. With ResetColumns the column collection is then cleared too,
            // leaving a table with no schema that can be refilled with different columns.
            dt.Clear();
            if (resetColumns)
            {
                dt.Columns.Clear();
            }

            return true;
        }
        #endregion
    }
}
