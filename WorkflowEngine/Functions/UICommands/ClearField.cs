/*
 * Asks the hosting form to reset one named control by raising a UI command whose text embeds the
 * control name and whose data is null. The function returns true as soon as the command has been
 * raised.
 */
using System;
using WorkflowEngineNS;

namespace WorkflowEngineNS.Functions.UICommands
{
	/// <summary>
	/// Summary description for ClearField.
	/// </summary>
	public class ClearField : BaseFunction, IWorkflowFunction
	{
		#region IWorkflowFunction Members

		public string FunctionName
		{
			get { return "ClearField";	}
		}

		public override bool IsUICommand { get { return true; } }

		public VarType ReturnType
		{
			get { return VarType.Boolean;}
		}

		public string[] Overloads
		{
			get { return new string[] {"ClearField(ControlName)"}; }
		}

		public string Description
		{
			get { return "Setzt das angegebene Feld zurück"; }
		}

		public DateTime ValidDate
		{
			get { return dateDefault; }
		}

		public ClearField()
		{
			SetMinMaxParameterCount(1, 1);
		}

		public object Execute(object[] Parameter)
		{
			// PArameter pruefen
			CheckParameterCount(Parameter);

			// Funktion ausführen
			string controlName = Parameter[0].ToString();
			// Example: for Parameter[0] = "txtCity" the command text becomes
			// "ClearField(txtCity)". The control name travels only inside that text, so the data
			// argument stays null.
			this.SendUICommand(this, new WorkFormUICommandEventArgs(string.Format("ClearField({0})", controlName), null));
			return true;
		}
		#endregion
	}
}
