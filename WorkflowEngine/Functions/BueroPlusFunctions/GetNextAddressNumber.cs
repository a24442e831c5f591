/*
 * Returns the next free address number from a start value, using the static
 * BpApplication.BPApplication.GetNextAddressNumber. Both arguments are required: the connection
 * name, which is lowercased first, and the start value, which is passed unchanged.
 */
using System;
using WorkflowEngineNS.Functions;
using BraroTro;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
    public class GetNextAddressNumber : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string FunctionName
        {
            get { return ("GetNextAddressNumber"); }
        }


        public VarType ReturnType
        {
            get { return (VarType.String); }
        }


        public string[] Overloads
        {
            get
            {
                return (new string[] { "GetNextAddressNumber(Verbindung, Startwert)" });
            }
        }


        public string Description
        {
            get { return ("Sucht die nächste freie Adressnummer und gibt diese zurück. Ein alphanumerisches Präfix wird berücksichtigt."); }
        }


        public DateTime ValidDate
        {
            get { return (dateV0143b); }
        }

        #endregion


        #region Konstruktoren

        public GetNextAddressNumber()
        {
            // Exactly two arguments; there is no form without a connection.
            AddPossibleParameterCount(2);
        }

        #endregion


        #region IWorkflowFunction Members

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // Lowercasing makes "Mandant1" and "mandant1" reach the lookup as the same name.
            string bplConn = GetString(Parameter[0]).ToLower();
            // The start value is kept as text, so any alphanumeric prefix in it reaches the lookup
            // intact.
            string startwert = GetString(Parameter[1]);

            return BpApplication.BPApplication.GetNextAddressNumber(bplConn, startwert);
        }

        #endregion
    }
}
