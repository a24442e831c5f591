/*
 * Filters a text character by character. Each character whose code lies in an inclusive range is
 * dropped, or replaced by a replacement text. Execute reads the bounds as integers and builds the
 * result in a new StringBuilder, leaving the input string itself untouched.
 */
using System;
using System.Linq;
using System.Text;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    /// <summary>
    /// Class RemoveChar.
    /// </summary>
    public class RemoveChar : BaseFunction, IWorkflowFunction
    {
        #region Properties

        /// <summary>Gets the description.</summary>
        public string Description
        {
            get
            {
                return "Entfernt alle Zeichen in einem gewissen ASCII Bereich oder ersetzt diese durch ein anderes Zeichen.";
            }
        }

        /// <summary>Gets the name of the function.</summary>
        public string FunctionName
        {
            get
            {
                return "RemoveChar";
            }
        }

        /// <summary>Gets the overloads.</summary>
        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "RemoveChar(Text, ASCIIStart, ASCIIEnd)",
                    "RemoveChar(Text, ASCIIStart, ASCIIEnd, Replace)"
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
                return this.dateV0158;
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveChar" /> class.
        /// </summary>
        public RemoveChar()
        {
            this.SetMinMaxParameterCount(3, 4);
        }

        #endregion

        #region Methods

        /// <summary>Executes the specified parameter.</summary>
        /// <param name="Parameter">The parameter.</param>
        /// <returns>A object.</returns>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string input = Parameter[0].ToString();
            int asciiStart = GetInteger(Parameter[1]);
            int asciiEnd = GetInteger(Parameter[2]);
            // An empty replacement means removal. A replacement can be longer than one character,
            // so the result can grow.
            string repl = string.Empty;
            if (Parameter.Length > 3)
            {
                repl = Parameter[3].ToString();
            }

            // The builder is sized to the input, which is enough when characters are only removed.
            StringBuilder sb = new StringBuilder(input.Length);
            foreach (char c in input)
            {
                // Characters are compared by their UTF-16 code value, so the range can also go
                // beyond 127. Both bounds are inclusive: RemoveChar("a\tb", 0, 31) gives ab, and
                // with Replace " " it gives a b. If the start is greater than the end, no
                // character falls in the range and the text comes back unchanged.
                if ((c < asciiStart) || (c > asciiEnd))
                {
                    sb.Append(c);
                }
                else if (repl != string.Empty)
                {
                    sb.Append(repl);
                }
            }

            return sb.ToString();
        }
        #endregion
    }
}
