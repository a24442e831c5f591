/*
 * Copies an address record through the shared WorkflowEngine.BpApplicationInstance and returns
 * that call's result as the workflow value. The constructor registers the accepted argument
 * counts, and Execute checks them with CheckParameterCount before it reads arguments by position,
 * so the fixed indexes below stay in range. With one argument the copy runs with empty source and
 * target connection strings and the flag false. With four arguments, both connections and the flag
 * come from the caller.
 */
using BpApplication;
using System;
using WorkflowEngineNS.Functions;
using BraroTro;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
    public class AddressCopy : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string Description
        {
            get
            {
                return ("Kopiert eine komplette Adresse inkl. Anschriften und Ansprechpartner und gibt die neue Adressenummer zurück");
            }
        }


        public string FunctionName
        {
            get { return ("AddressCopy"); }
        }


        public string[] Overloads
        {
            get
            {
                return (new string[] { "AddressCopy(\"AdrNr\")",
                                       "AddressCopy(\"AdrNr\", \"VerbindungQuelle\", \"VerbindungZiel\", GleicheAdrNr)"
                        });
            }
        }


        public VarType ReturnType
        {
            get { return (VarType.String); }
        }


        public DateTime ValidDate
        {
            get { return (dateV0147); }
        }

        #endregion


        #region Konstruktoren

        /// <summary>
        /// Only 1 or 4 arguments pass CheckParameterCount. Two or three are rejected, so the three
        /// optional values always arrive together or not at all.
        /// </summary>
        public AddressCopy()
        {
            AddPossibleParameterCount(1);
            AddPossibleParameterCount(4);
        }

        #endregion



        #region IWorkflowFunction Members

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            string adrNr = Parameter[0].ToString();

            string srcConnString = string.Empty;
            string dstConnString = string.Empty;
            bool adrNrGleich = false;

            if (Parameter.Length > 1)
            {
                srcConnString = Parameter[1].ToString();
                dstConnString = Parameter[2].ToString();
                // Convert.ToBoolean accepts a bool or text such as "true" or "False" in any case;
                // other text throws FormatException.
                adrNrGleich = Convert.ToBoolean(Parameter[3]);
            }

            return (WorkflowEngine.BpApplicationInstance.AddressCopy(srcConnString, adrNr, dstConnString, adrNrGleich));
        }

        #endregion
    }
}
