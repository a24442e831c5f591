/*
 * Asks the hosting form to clear its input fields by raising a "ClearFields" UI command that
 * carries the raw parameter array. That array is either empty or holds one exclusion list. Any
 * exception thrown while the command is raised is reported as an error message, and the function
 * then returns false instead of throwing.
 */
using System;
using static BraroTro.Utility;
using WorkflowEngineNS;

namespace WorkflowEngineNS.Functions.UICommands
{
	/// <summary>
	/// Summary description for ClearFields.
	/// </summary>
	public class ClearFields : BaseFunction, IWorkflowFunction
	{
		#region IWorkflowFunction Members

		public string FunctionName { get { return "ClearFields";	} }

		public override bool IsUICommand { get { return true; } }

		public VarType ReturnType { get { return VarType.Boolean;} }

		public string[] Overloads { get { return new string[] {"ClearFields()", "ClearFields(excludeList)"}; } }

		public string Description { get {return "Löscht den Text in allen Eingabefelder, ausser von Controls der excludeList"; } }

		public DateTime ValidDate
		{
			get { return dateDefault; }
		}

		public ClearFields()
		{
			// Zero arguments clear every field. A single argument is forwarded unchanged as the
			// exclusion list.
			SetMinMaxParameterCount(0, 1);
		}

		public object Execute(object[] Parameter)
		{
			// Catching here means the workflow gets false rather than an exception when raising
			// the command fails.
			try
			{
				// Funktion ausführen
				this.SendUICommand(this, new WorkFormUICommandEventArgs("ClearFields", Parameter));

				return true;
			}
			catch (Exception ex)
			{
				SendMessage("Fehler in ClearFields: "+ex.Message, -1, MessageTypeEnum.Error, EventIdEnum.Not_Implemented);
				return false;
			}
		}
		#endregion
	}
}
