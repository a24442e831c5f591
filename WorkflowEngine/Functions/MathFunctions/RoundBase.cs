/*
 * Shared parameter handling for Round, RoundDown and RoundUp: registers a count of two and
 * converts both parameters to decimal using the en-US number format.
 */
using System.Globalization;
using BraroTro;

namespace WorkflowEngineNS.Functions.MathFunctions
{
    public abstract class RoundBase : BaseFunction
    {
        public RoundBase()
        {
            AddPossibleParameterCount(2);
        }

        protected void GetParameterValues(object[] Parameter, out decimal Value, out decimal Precision)
        {
            this.CheckParameterCount(Parameter);

            CultureInfo en = new CultureInfo("en-US"); 

            // A boxed decimal is used as it is. Anything else is parsed from its string, so
            // "2.345" is read with a dot separator whatever the machine culture.
            decimal? myvalue = Parameter[0] as decimal?;

            if (myvalue == null)
            {
                myvalue = Parameter[0].ToString().GetDecimal(en);
            }

            Value = myvalue.Value;
            // The precision is always parsed from text.
            Precision = Parameter[1].ToString().GetDecimal(en);
        }
    }
}
