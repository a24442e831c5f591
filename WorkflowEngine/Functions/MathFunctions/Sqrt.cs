/*
 * Returns the square root or the n-th root of a number as a decimal. The default degree is 2;
 * other degrees are computed as a power with exponent 1/n.
 */
namespace WorkflowEngineNS.Functions.MathFunctions
{
    using System;

    public class Sqrt : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string FunctionName
        {
            get
            {
                return "Sqrt";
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
                return new string[] { "Sqrt(Zahl)", "Sqrt(Zahl, n)" };
            }
        }

        public string Description
        {
            get
            {
                return "Gibt die Quadratwurzel oder n-te Wurzel einer Zahl zurück.";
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

        public Sqrt()
        {
            // One or two parameters: the number and an optional root degree.
            SetMinMaxParameterCount(1, 2);
        }

        public object Execute(object[] Parameter)
        {
            this.CheckParameterCount(Parameter);
            decimal wert = this.GetDecimal(Parameter[0]);
            decimal faktor = 2;
            if (Parameter.Length > 1)
            {
                faktor = GetDecimal(Parameter[1]);
            }

            // The default case uses Math.Sqrt, so Sqrt(16) = 4. A negative value gives NaN, and
            // the decimal cast throws OverflowException.
            if (faktor == 2)
            {
                return (decimal)Math.Sqrt((double)wert);
            }
            else
            {
                // 1 / faktor is computed in decimal before the conversion to double, so Sqrt(27,
                // 3) uses 0.333… and returns about 3. A faktor of 0 throws DivideByZeroException.
                return (decimal)Math.Pow((double)wert, (double)(1 / faktor));
            }
        }


    }

}
