/*
 * Decodes a Base64 text from a script and writes the resulting bytes to a file. It returns true
 * when both steps succeed.
 */
namespace WorkflowEngineNS.Functions.CommonFunctions
{
    using System;

    using BraroTro;

    public class SaveBase64String : BaseFunction, IWorkflowFunction
    {
        #region Properties

        public string FunctionName { get { return "SaveBase64String"; } }
        public VarType ReturnType { get { return VarType.Boolean; } }

        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "SaveBase64String(Base64String, Filename)"
                };
            }
        }

        public string Description
        {
            get
            {
                return "Speichert Base64 Codierte Daten als Datei ab.";
            }
        }

        public DateTime ValidDate
        {
            get
            {
                return this.dateV0159;
            }
        }
        #endregion

        #region Constructors

        public SaveBase64String()
        {
            this.AddPossibleParameterCount(2);
        }

        #endregion

        #region Methods

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            var b64 = Parameter[0].ToString();
            var file = Parameter[1].ToString();
            // Invalid Base64 makes FromBase64String throw a FormatException, and write errors
            // throw from WriteAllBytes. Neither is caught, so the function never returns false. An
            // existing file is overwritten.
            byte[] data = Convert.FromBase64String(b64);
            System.IO.File.WriteAllBytes(file, data);
            return true;
        }
        #endregion
    }
}
