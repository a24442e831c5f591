namespace WorkflowEngineNS.Functions.CommonFunctions
{
    using System;
    using WorkflowData;

    /// <summary>
    /// Gibt den konfigurierten Büro+ Mandanten zurück.
    /// </summary>
    public class GetBueroPlusMandant : BaseFunction, IWorkflowFunction
    {
        #region Properties

        /// <summary>Gets the description.</summary>
        public string Description
        {
            get
            {
                return "Gibt den konfigurierten Büro+ Mandanten zurück";
            }
        }

        /// <summary>Gets the name of the function.</summary>
        public string FunctionName
        {
            get
            {
                return "GetBueroPlusMandant";
            }
        }

        /// <summary>Gets the overloads.</summary>
        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "GetBueroPlusMandant()"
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
                return this.dateV0143;
            }
        }
        #endregion

        #region Methods

        /// <summary>Executes the specified parameter.</summary>
        /// <param name="Parameter">The parameter.</param>
        /// <returns>A object.</returns>
        public object Execute(object[] Parameter)
        {
            // Parameters are neither read nor checked. The value is read from
            // Settings.BPClientName on every call, so it follows the current configuration.
            return Settings.BPClientName;
        }
        #endregion
    }
}
