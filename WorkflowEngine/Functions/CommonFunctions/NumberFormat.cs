using System;
using BraroTro;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    /// <summary>
    /// Class NumberFormat.
    /// </summary>
    public class NumberFormat : BaseFunction, IWorkflowFunction
    {
        #region Properties

        /// <summary>Gets the description.</summary>
        public string Description
        {
            get
            {
                return "Formatiert einen numerischen Wert und gibt diesen als String zurück";
            }
        }

        /// <summary>Gets the name of the function.</summary>
        public string FunctionName
        {
            get
            {
                return "NumberFormat";
            }
        }

        /// <summary>Gets the overloads.</summary>
        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "NumberFormat(Wert, FormatString)"
                };
            }
        }

        /// <summary>Gets the type of the return.</summary>
        public VarType ReturnType
        {
            get
            {
                return VarType.String;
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

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NumberFormat" /> class.
        /// </summary>
        public NumberFormat()
        {
            this.AddPossibleParameterCount(2);
        }

        #endregion

        #region Methods

        /// <summary>Executes the specified parameter.</summary>
        /// <param name="Parameter">The parameter.</param>
        /// <returns>A object.</returns>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            //convert value to Decimal
            Decimal val;

            // Strings are parsed by GetDecimal. Every other type goes through Convert.ToDecimal.
            if (Parameter[0].GetType() == typeof(string))
            {
                val = Parameter[0].ToString().GetDecimal();
            }
            else
            {
                // Convert.ToDecimal throws for types without a decimal conversion, and throws
                // OverflowException for doubles beyond the decimal range.
                val = Convert.ToDecimal(Parameter[0]);
            }

            string format = Parameter[1].ToString();

            // The format is a .NET numeric format string applied with the current culture; for
            // example, 1234.5 with "N2" gives "1,234.50" under en-US. An invalid format throws
            // FormatException.
            return val.ToString(format);
        }
        #endregion
    }
}
