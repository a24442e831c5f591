using System;
using System.Xml;
using System.Collections;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    /// <summary>
    /// Class MaxIndex.
    /// </summary>
    public class MaxIndex : BaseFunction, IWorkflowFunction
    {
        #region Properties

        /// <summary>Gets the description.</summary>
        public string Description
        {
            get
            {
                return "Gibt den höchsten Index eines Arrays zurück";
            }
        }

        /// <summary>Gets the name of the function.</summary>
        public string FunctionName
        {
            get
            {
                return "MaxIndex";
            }
        }

        /// <summary>Gets the overloads.</summary>
        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "MaxIndex(Array)"
                };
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
        /// Initializes a new instance of the <see cref="MaxIndex" /> class.
        /// </summary>
        public MaxIndex()
        {
            this.AddPossibleParameterCount(1);
        }

        #endregion

        #region Methods

        /// <summary>Executes the specified parameter.</summary>
        /// <param name="Parameter">The parameter.</param>
        /// <returns>A object.</returns>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // Arrays, lists and any other ICollection are tried first.
            ICollection arr = Parameter[0] as ICollection;
            if (arr != null)
            {
                // Count - 1, so three elements give 2 and an empty collection gives -1.
                return arr.Count - 1;
            }

            // XmlNodeList does not implement ICollection, which is why it needs its own check.
            XmlNodeList xdoc = Parameter[0] as XmlNodeList;

            if (xdoc != null)
            {
                return xdoc.Count - 1;
            }

            // Null and every other type end up here.
            throw new Exception("Der Parameter muss vom Typ Array oder XmlElementList sein");
        }
        #endregion
    }
}
