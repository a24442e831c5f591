/*
 * Wraps the static Regex methods as four script functions: a match test, the text of the first
 * match, the number of matches, and a replace over all matches. Each Execute reads input and
 * pattern with ToString and accepts an optional trailing integer that is cast directly to
 * RegexOptions flags. Invalid patterns and invalid option values are not caught here, so their
 * exceptions reach the caller.
 */
namespace WorkflowEngineNS.Functions.CommonFunctions
{
    using System;
    using System.Text.RegularExpressions;

    /// <summary>Class RegexIsMatch.</summary>
    public class RegexIsMatch : BaseFunction, IWorkflowFunction
    {
        #region Properties

        /// <summary>Gets the name of the function.</summary>
        public string FunctionName
        {
            get
            {
                return "RegexIsMatch";
            }
        }

        /// <summary>Gets the type of the return.</summary>
        public VarType ReturnType
        {
            get
            {
                return VarType.Boolean;
            }
        }

        /// <summary>Gets the overloads.</summary>
        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "RegexIsMatch(Input, Pattern)",
                    "RegexIsMatch(Input, Pattern, Options)"
                };
            }
        }

        /// <summary>Gets the description.</summary>
        public string Description
        {
            get
            {
                return "Führt die C# Methode Regex.IsMatch aus.";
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
        /// Initializes a new instance of the <see cref="RegexIsMatch" /> class.
        /// </summary>
        public RegexIsMatch()
        {
            // Options is optional, so two or three parameters are accepted.
            this.SetMinMaxParameterCount(2, 3);
        }

        #endregion

        #region Methods

        /// <summary>Executes the specified parameter.</summary>
        /// <param name="Parameter">The parameter.</param>
        /// <returns>A object.</returns>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // ToString throws on a null input or pattern, so a missing value must be passed as an
            // empty string.
            string input = Parameter[0].ToString();
            string pattern = Parameter[1].ToString();
            // Zero stands for RegexOptions.None. The integer is a bit mask: for example 1 is
            // IgnoreCase, 2 is Multiline, and 17 is IgnoreCase plus Singleline.
            int opt = 0;
            if (Parameter.Length > 2)
            {
                opt = this.GetInteger(Parameter[2]);
            }

            // A match anywhere in the input is enough for true. To test the whole text, anchor the
            // pattern with ^ and $.
            return Regex.IsMatch(input, pattern, (RegexOptions)opt);
        }
        #endregion
    }

    /// <summary>Class RegexMatch.</summary>
    public class RegexMatch : BaseFunction, IWorkflowFunction
    {
        #region Properties

        /// <summary>Gets the name of the function.</summary>
        public string FunctionName
        {
            get
            {
                return "RegexMatch";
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

        /// <summary>Gets the overloads.</summary>
        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "RegexMatch(Input, Pattern)",
                    "RegexMatch(Input, Pattern, Options)"
                };
            }
        }

        /// <summary>Gets the description.</summary>
        public string Description
        {
            get
            {
                return "Sucht die erste Übereinstimmung des Regex Ausdrucks und gibt den gefundenen Text zurück.";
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
        /// Initializes a new instance of the <see cref="RegexMatch" /> class.
        /// </summary>
        public RegexMatch()
        {
            this.SetMinMaxParameterCount(2, 3);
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
            string pattern = Parameter[1].ToString();
            int opt = 0;
            if (Parameter.Length > 2)
            {
                opt = this.GetInteger(Parameter[2]);
            }

            // Only the first match is used. Value is the whole matched text, not a capture group.
            Match m = Regex.Match(input, pattern, (RegexOptions)opt);
            if (m.Success)
            {
                return m.Value;
            }
            else
            {
                // An empty string stands for no match. It cannot be told apart from a pattern that
                // matched zero characters, such as a*.
                return string.Empty;
            }
        }
        #endregion
    }

    /// <summary>Class RegexMatchCount.</summary>
    public class RegexMatchCount : BaseFunction, IWorkflowFunction
    {
        #region Properties

        /// <summary>Gets the name of the function.</summary>
        public string FunctionName
        {
            get
            {
                return "RegexMatchCount";
            }
        }

        /// <summary>Gets the type of the return.</summary>
        public VarType ReturnType
        {
            get
            {
                return VarType.Integer;
            }
        }

        /// <summary>Gets the overloads.</summary>
        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "RegexMatchCount(Input, Pattern)",
                    "RegexMatchCount(Input, Pattern, Options)"
                };
            }
        }

        /// <summary>Gets the description.</summary>
        public string Description
        {
            get
            {
                return "Gibt die Anzahl Übereinstimmungen des Regex Ausdrucks zurück.";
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
        /// Initializes a new instance of the <see cref="RegexMatchCount" /> class.
        /// </summary>
        public RegexMatchCount()
        {
            this.SetMinMaxParameterCount(2, 3);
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
            string pattern = Parameter[1].ToString();
            int opt = 0;
            if (Parameter.Length > 2)
            {
                opt = this.GetInteger(Parameter[2]);
            }

            // Matches counts non-overlapping matches from left to right. Example: input aaaa gives
            // 2 with pattern aa and 1 with pattern aaa.
            return Regex.Matches(input, pattern, (RegexOptions)opt).Count;
        }
        #endregion
    }

    /// <summary>Class RegexReplace.</summary>
    public class RegexReplace : BaseFunction, IWorkflowFunction
    {
        #region Properties

        /// <summary>Gets the name of the function.</summary>
        public string FunctionName
        {
            get
            {
                return "RegexReplace";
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

        /// <summary>Gets the overloads.</summary>
        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "RegexReplace(Input, Pattern, Replace)",
                    "RegexReplace(Input, Pattern, Replace, Options)"
                };
            }
        }

        /// <summary>Gets the description.</summary>
        public string Description
        {
            get
            {
                return "Ersetzt alle Vorkommniesse die mit Pattern überinstimmen.";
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
        /// Initializes a new instance of the <see cref="RegexReplace" /> class.
        /// </summary>
        public RegexReplace()
        {
            // Input, pattern and replacement are required, so Options moves to the fourth
            // position.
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
            string pattern = Parameter[1].ToString();
            // The replacement goes straight to Regex.Replace, so $1 or ${name} insert captured
            // groups, and a literal dollar sign must be written as $$.
            string repl = Parameter[2].ToString();
            int opt = 0;
            if (Parameter.Length > 3)
            {
                opt = this.GetInteger(Parameter[3]);
            }

            // Every match is replaced. Example: RegexReplace("a1b22", "[0-9]+", "#") gives a#b#.
            return Regex.Replace(input, pattern, repl, (RegexOptions)opt);
        }
        #endregion
    }
}
