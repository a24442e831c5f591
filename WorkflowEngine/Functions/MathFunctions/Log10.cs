/*
 * Returns the base-10 logarithm of one decimal argument, computed in double with Math.Log10 and
 * cast back to decimal.
 */
namespace WorkflowEngineNS.Functions.MathFunctions
{
    using System;
   
    public class Log10 : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string FunctionName
        {
            get
            {
                return "Log10";
            }
        }

        public VarType ReturnType
        {
            get
            {
                return VarType.Decimal;
            }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "Log10(Zahl)" };
            }
        }

        public string Description
        {
            get
            {
                return "Gibt den Logarithmus einer Zahl zur Basis 10 zurück.";
            }
        }

        public DateTime ValidDate
        {
            get
            {
                return dateV0152;
            }
        }
        #endregion

        public Log10()
        {
            // Exactly one parameter, the number.
            SetMinMaxParameterCount(1, 1);
        }

        public object Execute(object[] Parameter)
        {
            this.CheckParameterCount(Parameter);
            decimal zahl = this.GetDecimal(Parameter[0]);
            // Log10(1000) = 3. Zero gives negative infinity and a negative input gives NaN, and
            // the decimal cast then throws OverflowException.
            return (decimal)Math.Log10((double)zahl);
          
        }
     
    }

}
