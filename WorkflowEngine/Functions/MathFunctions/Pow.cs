/*
 * Raises a number to a power, squaring it when no exponent is given. Both values are converted to
 * double for Math.Pow, and the result is converted back to decimal.
 */
namespace WorkflowEngineNS.Functions.MathFunctions
{
    using System;

    public class Pow : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string FunctionName
        {
            get
            {
                return "Pow";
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
                return new string[] { "Pow(Zahl)", "Pow(Zahl, Exponent)" };
            }
        }

        public string Description
        {
            get
            {
                return "Potenziert eine angegebene Zahl mit dem angegebenen Exponenten.";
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

        public Pow()
        {
            SetMinMaxParameterCount(1, 2);
        }

        public object Execute(object[] Parameter)
        {
            this.CheckParameterCount(Parameter);
            decimal basis = this.GetDecimal(Parameter[0]);
            // Default exponent for the one-parameter form, so Pow(3) = 9.
            decimal exp = 2;
            if (Parameter.Length > 1)
            {         
                exp = GetDecimal(Parameter[1]);
            }

           // Pow(2, 0.5) ≈ 1.4142. A result outside the decimal range, or NaN as in Pow(-8, 0.5),
           // throws OverflowException on the cast.
           return (decimal)Math.Pow((double)basis, (double)exp);          
        }

    }

}
