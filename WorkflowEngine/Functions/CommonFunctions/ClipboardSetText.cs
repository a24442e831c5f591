using System;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    /// <summary>
    /// Kopiert den Text in die Zwischenanlage
    /// </summary>
    public class ClipboardSetText : BaseFunction, IWorkflowFunction
    {
        /// <summary>
        /// 
        /// </summary>
        public string FunctionName => "ClipboardSetText";

        /// <summary>
        /// 
        /// </summary>
        public VarType ReturnType => VarType.Boolean;

        /// <summary>
        /// 
        /// </summary>
        public string[] Overloads => new string[] { "ClipboardSetText(\"Text\")" };

        /// <summary>
        /// 
        /// </summary>
        public string Description => "Kopiert einen String in die Zwischenablage";

        /// <summary>
        /// 
        /// </summary>
        public DateTime ValidDate => dateV0155;

        /// <summary>
        /// Constructor
        /// </summary>
        public ClipboardSetText() : base()
        {
            SetMinMaxParameterCount(1, 1);
        }

        /// <summary>
        /// Runs the function and return the value
        /// </summary>
        /// <param name="Parameter"></param>
        /// <returns></returns>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // A null argument leaves the clipboard unchanged, and the call still returns true.
            // Windows Forms rejects an empty string in SetText with an exception.
            if (Parameter[0] != null)
            {
                // As with reading, this must run on an STA thread.
                System.Windows.Forms.Clipboard.SetText(Parameter[0].ToString());
            }

            return true;
        }
    }
}
