/*
 * Returns the Büro+ login name to scripts. An answer from the UI side takes priority over the
 * configured setting. Execute raises a GetBueroPlusUser() UI command and falls back to
 * Settings.BPLoginName only when no usable answer comes back.
 */
using System;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    using BraroTro;
    using WorkflowData;

    /// <summary>
    /// Class GetBueroPlusUser.
    /// </summary>
    public class GetBueroPlusUser : BaseFunction, IWorkflowFunction
    {
        #region Properties

        /// <summary>Gets the description.</summary>
        public string Description
        {
            get
            {
                return "Gibt den konfigurierten Büro+ Anmeldename zurück";
            }
        }

        /// <summary>Gets the name of the function.</summary>
        public string FunctionName
        {
            get
            {
                return "GetBueroPlusUser";
            }
        }

        /// <summary>Gets the overloads.</summary>
        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "GetBueroPlusUser()"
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
                return dateV0143;
            }
        }
        #endregion

        #region Methods

        /// <summary>Executes the specified parameter.</summary>
        /// <param name="Parameter">The parameter.</param>
        /// <returns>A object.</returns>
        public object Execute(object[] Parameter)
        {
            string result;

            // The command text is the function's own call signature. The reply arrives in e.Data,
            // which is read right after SendUICommand returns, so only a value set during that
            // call is seen.
            var e = new WorkFormUICommandEventArgs("GetBueroPlusUser()", null);
            this.SendUICommand(this, e);
            // A null reply, or the text false in any letter case, both count as no answer and lead
            // to the setting. Any other reply is returned as its string form.
            if (!(e.Data == null || e.Data.ToString().Equals("false", StringComparison.CurrentCultureIgnoreCase)))
            {
                result = e.Data.ToString();
            }
            else
            {
                result = Settings.BPLoginName;
            }

            return result;
        }
        #endregion
    }
}
