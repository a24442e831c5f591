/*
 * Fills a combo box from table data by raising a "comboboxaddtable" UI command with all three
 * parameters. When the second argument is not already a DataTable, it is treated as a table name.
 * It is then replaced by the table that GetTableData loads, before the command is sent.
 */
using System;
using System.Data;
using WorkflowEngineNS;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.UICommands
{
	/// <summary>
	/// Summary description for ComboBoxAddTable
	/// </summary>
	public class ComboBoxAddTable : BaseFunction, IWorkflowFunction
	{
		#region IWorkflowFunction Members

		public string FunctionName
		{
			get { return "ComboBoxAddTable"; }
		}

		public override bool IsUICommand { get { return true; } }

		public VarType ReturnType
		{
			get { return VarType.Boolean; }
		}

		public string[] Overloads
		{
			get { return new string[] { "ComboBoxAddTable(Control, Table, Field)" } ; }
		}

		public string Description
		{
			get { return "Fügt Elemente aus einer Tabelle in eine ComboBox Auflistung ein."; }
		}

		public DateTime ValidDate
		{
			get { return dateV0144b; }
		}

		public ComboBoxAddTable()
		{
			SetMinMaxParameterCount(3, 3);
		}

		public object Execute(object[] Parameter)
		// Funktion ausführen
		{
			CheckParameterCount(Parameter);

			// Example: for ("cboCustomer", "Customers", "Name") the lookup is
			// GetTableData("customers", "Name"), because the name is lower-cased first. The loaded
			// table overwrites Parameter[1] in the caller's own array.
			if (Parameter[1].GetType() != typeof(DataTable))
			{
				string field = GetString(Parameter[2]);
				string tableName = GetString(Parameter[1]).ToLower();
				DataTable table = GetTableData(tableName, field);
				Parameter[1] = table;
			}

			WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs("comboboxaddtable", Parameter);
			SendUICommand(this, e);
			return true;
		}
		#endregion
	}
}
