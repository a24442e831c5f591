using System;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    /// <summary>
    /// Prüft ob ein Bit in einem Integer Wert gesetzt ist
    /// </summary>
    public class CheckBit : BaseFunction, IWorkflowFunction
    {
        /// <summary>
        /// 
        /// </summary>
        public string FunctionName => "CheckBit";

        /// <summary>
        /// 
        /// </summary>
        public VarType ReturnType => VarType.Boolean;

        /// <summary>
        /// 
        /// </summary>
        public string[] Overloads => new string[] { "CheckBit(Integer, Position)" };

        /// <summary>
        /// 
        /// </summary>
        public string Description => "Prüft ob ein Bit gesetzt ist oder nicht";

        /// <summary>
        /// 
        /// </summary>
        public DateTime ValidDate => dateV0168;

        /// <summary>
        /// 
        /// </summary>
        public CheckBit() : base()
        {
            SetMinMaxParameterCount(2, 2);
        }

        /// <summary>
        /// Runs the function and return the value
        /// </summary>
        /// <param name="Parameter"></param>
        /// <returns></returns>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            int integerValue = Convert.ToInt32(Parameter[0]);
            int position = Convert.ToInt32(Parameter[1]);
            // The mask for the bit is 2 to the power of position: CheckBit(10, 1) uses mask 2 and
            // returns true, while CheckBit(10, 2) uses mask 4 and returns false.
            int check = (int)Math.Pow(2, position);
            return (integerValue & check) == check;
        }
    }
}
