/*
 * Returns the sine of an angle given in degrees, as a decimal.
 */
using System;

namespace WorkflowEngineNS.Functions.MathFunctions
{
    public class Sin : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string FunctionName
        {
            get
            {
                return "Sin";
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
                return new string[] { "Sin(Winkel)" };
            }
        }

        public string Description
        {
            get
            {
                return "Berechnet den Sinus";
            }
        }

        public DateTime ValidDate
        {
            get
            {
                return dateV0161;
            }
        }
        #endregion

        public Sin()
        {
            // Exactly one parameter, the angle in degrees.
            SetMinMaxParameterCount(1, 1);
        }

        public object Execute(object[] Parameter)
        {
            this.CheckParameterCount(Parameter);
            // Converted to double because Math.Sin works on doubles.
            double wert = (double)GetDecimal(Parameter[0]);
           
            // Degrees become radians as π·x/180, so Sin(30) gives about 0.5 and Sin(90) gives 1.
            return (decimal)Math.Sin(Math.PI * wert / 180);
        }


    }

}
