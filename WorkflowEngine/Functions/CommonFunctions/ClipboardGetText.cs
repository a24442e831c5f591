using System;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    /// <summary>
    /// Holt den Text aus der Zwischenablage
    /// </summary>
    public class ClipboardGetText : BaseFunction, IWorkflowFunction
    {
        /// <summary>
        /// 
        /// </summary>
        public string FunctionName => "ClipboardGetText";

        /// <summary>
        /// 
        /// </summary>
        public VarType ReturnType => VarType.Boolean;

        /// <summary>
        /// 
        /// </summary>
        public string[] Overloads => new string[] { "ClipboardGetText()" };

        /// <summary>
        /// 
        /// </summary>
        public string Description => "List den Inhalt der Zwischenablage aus";

        /// <summary>
        /// 
        /// </summary>
        public DateTime ValidDate => dateV0155;

        /// <summary>
        /// Constructor
        /// </summary>
        public ClipboardGetText() : base()
        {
            SetMinMaxParameterCount(0, 0);
        }

        /// <summary>
        /// Runs the function and return the value
        /// </summary>
        /// <param name="Parameter"></param>
        /// <returns></returns>
        public object Execute(object[] Parameter)
        {
            // Windows Forms clipboard access needs an STA thread and throws ThreadStateException
            // otherwise. When the clipboard holds no text, an empty string is returned.
            return System.Windows.Forms.Clipboard.GetText();
        }
    }
}
