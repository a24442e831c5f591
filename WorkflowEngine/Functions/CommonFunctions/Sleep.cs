using System;
using System.Threading;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    /// <summary>
    /// Class Sleep.
    /// </summary>
    public class Sleep : BaseFunction, IWorkflowFunction
    {
        #region Properties

        /// <summary>Gets the description.</summary>
        public string Description
        {
            get
            {
                return "Hält die Ausführung des Skripts für die angegebene Anzahl Millisekunden an";
            }
        }

        /// <summary>Gets the name of the function.</summary>
        public string FunctionName
        {
            get
            {
                return "Sleep";
            }
        }

        /// <summary>Gets the overloads.</summary>
        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "Sleep(Millisekunden)"
                };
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

        public DateTime ValidDate
        {
            get
            {
                return this.dateV0143;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Sleep" /> class.
        /// </summary>
        public Sleep()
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

            // This blocks the executing thread, so the script stops for that time. A value of 0
            // gives up the rest of the time slice, -1 waits forever, and any other negative value
            // throws ArgumentOutOfRangeException.
            Thread.Sleep(this.GetInteger(Parameter[0]));
            // Always returns true once the wait has ended.
            return true;
        }
        #endregion
    }
}
