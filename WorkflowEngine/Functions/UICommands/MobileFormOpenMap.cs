using System;
using System.Collections.Generic;

namespace WorkflowEngineNS.Functions.UICommands
{
	/// <summary>
	/// Opens the device's map app at a location. The location and an optional country code are sent
	/// as a string array, and the reply is returned as a boolean.
	/// </summary>
	public class MobileFormOpenMap : BaseFunction, IWorkflowFunction
    {
        #region Properties
        public string FunctionName
        {
            get { return "MobileFormOpenMap"; }
        }

        public override bool IsUICommand
        {
            get { return true; }
        }

        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }

        public string[] Overloads
        {
            get { return new string[] { "MobileFormOpenMap(Location, CountryCode)" }; }
        }

        public string Description => "Öffnet das Standard Karten App und zeigt die angegebenen Position.";

        public DateTime ValidDate => dateV0160;
		#endregion
		public MobileFormOpenMap() : base()
        {
            // One or two arguments are allowed, since the country code is optional.
            SetMinMaxParameterCount(1, 2);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            string address = Parameter[0].ToString();
            // Index 0 holds the location and index 1 the country code when one is given, so the
            // array has one or two items.
            List<string> list = new List<string>(2);
            list.Add(GetString(Parameter[0]));

            if (Parameter.Length > 1)
            {
                list.Add(GetString(Parameter[1]));
            }

            // Formatting with an empty string yields the fixed command "MobileFormOpenMap()". The
            // location travels only in the array.
            WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs(string.Format("MobileFormOpenMap({0})", string.Empty), list.ToArray());
            SendUICommand(this, e);
            // GetBoolean converts the receiver's reply into the result.
            return GetBoolean(e.Data);
        }
    }
}
