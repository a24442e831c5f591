/*
 * Gets the selected row numbers of a data grid from the UI and returns them as a list of strings.
 * The reply may be a ready list or a single value.
 */
using System;
using System.Collections.Generic;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class DataGridGetAllSelectedIndexes : BaseFunction, IWorkflowFunction
    {
        public string FunctionName
        {
            get { return "DataGridGetAllSelectedIndexes"; }
        }

        public VarType ReturnType
        {
            get { return VarType.Array; }
        }
        
		public string[] Overloads
        {
            get
            {
                return new string[] { "DataGridGetAllSelectedIndexes(DataGrid)" };
            }
        }

        public string Description => "Gibt alle selektierten Zeilennummern eines Datagrids in einem Array zurück (nur WorkForm+)";

        public DateTime ValidDate { get; }
		
		public object Execute(object[] Parameter)
        {
            WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs("datagridgetallselectedindexes", Parameter);
            SendUICommand(this, e);

            // A List<string> reply is returned as the same instance, with no copy made.
            if (e.Data.GetType() == typeof(List<string>))
                return (List<string>)e.Data;

            // Any other reply becomes a list through its string form. For example, 4 becomes
            // ["4"], while an empty string gives an empty list.
            List<string> list = new List<string>();
            if (e.Data.ToString() != string.Empty)
            {
                list.Add(e.Data.ToString());
            }

            return list;
        }
    }
}
