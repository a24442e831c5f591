/*
 * Rounds a decimal value up to a given precision as the workflow function RoundUp. It shares
 * parameter parsing with Round and RoundDown through RoundBase.GetParameterValues, and differs
 * only in calling the RoundUp extension.
 */
using System;
using BraroTro;

namespace WorkflowEngineNS.Functions.MathFunctions
{
    public class RoundUp: RoundBase, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string Description 
        {
            get 
            {
                return "Rundet einen Dezimalwert auf die angegebene Genauigkeit auf";
            }
        }

        public string FunctionName 
        {
            get 
            {
                return "RoundUp";
            }
        }

        public string[] Overloads 
        {
            get 
            {
                return new string[] { "RoundUp(Value, Precision)" };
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
        public RoundUp()
        {
        }

        #region IWorkflowFunction Members


        public object Execute(object[] Parameter)
        {
            decimal value;
            decimal precision;

            this.GetParameterValues(Parameter, out value, out precision);

            // The RoundUp extension on decimal receives the precision as parsed by RoundBase and
            // defines the rounding rule.
            return value.RoundUp(precision);
        }

        #endregion

    }
}
