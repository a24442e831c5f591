/*
 * Rounds a decimal value down to a given precision as the workflow function RoundDown. It shares
 * parameter parsing with Round and RoundUp through RoundBase.GetParameterValues, and differs only
 * in calling the RoundOff extension.
 */
using System;
using BraroTro;

namespace WorkflowEngineNS.Functions.MathFunctions
{
    public class RoundDown: RoundBase, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string Description 
        {
            get 
            {
                return "Rundet einen Dezimalwert auf die angegebene Genauigkeit ab";
            }
        }

        public string FunctionName 
        {
            get 
            {
                return "RoundDown";
            }
        }

        public string[] Overloads 
        {
            get 
            {
                return new string[] { "RoundDown(Value, Precision)" };
            }
        }

        public VarType ReturnType 
        {
            get 
            {
                return VarType.Decimal;
            }
        }

        public DateTime ValidDate 
        {
            get 
            {
                return DateTime.MinValue;
            }
        }

        #endregion

        /// <summary>
        /// Empty; the parameter count comes from the RoundBase constructor.
        /// </summary>
        public RoundDown()
        {
        }

        #region IWorkflowFunction Members


        public object Execute(object[] Parameter)
        {
            decimal value;
            decimal precision;

            this.GetParameterValues(Parameter, out value, out precision);

            // RoundOff receives the precision as parsed by RoundBase; its rounding rule is defined
            // in that extension.
            return value.RoundOff(precision);
        }

        #endregion
    }
}
