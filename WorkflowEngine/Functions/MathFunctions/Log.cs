/*
 * Computes a logarithm for workflows: the natural logarithm with one argument, or the logarithm to
 * a given base with two. Values go from decimal to double for Math.Log and back to decimal.
 */
namespace WorkflowEngineNS.Functions.MathFunctions
{
    using System;

    public class Log : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string FunctionName
        {
            get
            {
                return "Log";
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
                return new string[] { "Log(Zahl)", "Log(Zahl, Basis)" };
            }
        }

        public string Description
        {
            get
            {
                return "Gibt den natürlichen Logarithmus einer Zahl zur Basis e oder der angegebenen Basis zurück.";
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

        public Log()
        {
            // One or two parameters: the number and an optional base.
            SetMinMaxParameterCount(1, 2);
        }

        public object Execute(object[] Parameter)
        {
            this.CheckParameterCount(Parameter);
            decimal zahl = this.GetDecimal(Parameter[0]);
            decimal basis = 2;
            if (Parameter.Length > 1)
            {
                basis = GetDecimal(Parameter[1]);
            }

            // The branch depends on the parameter count; with one parameter the result is the
            // natural logarithm, so Log(1) = 0.
            if (Parameter.Length < 2)
            {
                return (decimal)Math.Log((double)zahl);

            }
            else
            {
                // Log(8, 2) = 3. A zero or negative number yields -Infinity or NaN, and casting
                // those to decimal throws OverflowException.
                return (decimal)Math.Log((double)zahl,(double)basis);

            }
        }

     
    }

}
