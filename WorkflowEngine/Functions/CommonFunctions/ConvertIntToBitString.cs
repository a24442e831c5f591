using System;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    /// <summary>
    /// Konvertiert einen Integer Wert in einen Bit String
    /// </summary>
    public class ConvertIntToBitString : BaseFunction, IWorkflowFunction
    {
        /// <summary>
        /// 
        /// </summary>
        public string FunctionName => "ConvertIntToBitString";

        /// <summary>
        /// 
        /// </summary>
        public VarType ReturnType => VarType.String;

        /// <summary>
        /// 
        /// </summary>
        public string[] Overloads => new string[] { "ConvertIntToBitString(Integer)" };

        /// <summary>
        /// 
        /// </summary>
        public string Description => "Konvertiert einen Integer Wert in ein Bit String";

        /// <summary>
        /// 
        /// </summary>
        public DateTime ValidDate => dateV0168;

        /// <summary>
        /// 
        /// </summary>
        public ConvertIntToBitString() : base()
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
            // Convert.ToInt32 accepts numeric strings and rounds fractional values to the nearest
            // even integer, so 2.5 becomes 2.
            int integerValue = Convert.ToInt32(Parameter[0]);
            // The output has no leading zeros, so 5 gives "101" and 0 gives "0". A negative value
            // gives its full 32-bit two's complement form, so -1 gives 32 ones.
            return Convert.ToString(integerValue, 2);
        }
    }
}
