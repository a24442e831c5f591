/*
 * Rounds a decimal value to a given precision as the workflow function Round. Execute gets both
 * numbers from RoundBase.GetParameterValues, which checks the count and parses them in en-US
 * format. It passes them to the Round2 extension method on decimal.
 */
using System;
using BraroTro;

namespace WorkflowEngineNS.Functions.MathFunctions
{
    public class Round: RoundBase, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string Description 
        {
            get 
            {
                return "Rundet einen Dezimalwert auf die angegebene Genauigkeit";
            }
        }

        public string FunctionName 
        {
            get 
            {
                return "Round";
            }
        }

        public string[] Overloads 
        {
            get
            {
                return new string[] { "Round(Value, Precision)" };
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
        /// Empty because the RoundBase constructor registers the two-parameter count.
        /// </summary>
        public Round()
        {
        }

        #region IWorkflowFunction Members


        public object Execute(object[] Parameter)
        {
            decimal value;
            decimal precision;

            this.GetParameterValues(Parameter, out value, out precision);

            // Round2 receives the precision exactly as parsed; how it applies that precision is
            // defined in the extension.
            return value.Round2(precision);
        }

        #endregion
    }
}
