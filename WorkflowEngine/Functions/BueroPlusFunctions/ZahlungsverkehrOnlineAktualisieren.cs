/*
 * Script function, visible only inside its assembly, that fetches account statements from a
 * configured client bank through the Büro+ application instance. The eight required arguments are
 * converted in order with the base helpers. An optional ninth argument names the database
 * connection, and the result of the application call is returned.
 */
using System;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
    internal class ZahlungsverkehrOnlineAktualisieren : BaseFunction, IWorkflowFunction
    {
        #region Properties

        public string FunctionName { get { return "ZahlungsverkehrOnlineAktualisieren"; } }
        public VarType ReturnType { get { return VarType.Boolean; } }
        public string[] Overloads { get { return new string[] { "ZahlungsverkehrOnlineAktualisieren(\"Bankleitzahl\", \"Kontonummer\", BankVerbindungsNummer, \"VonDatum\", \"BisDatum\", \"AdrNrRegularExp\", \"BelegNrRegularExp\", NurKontoauszuege [,\"Verbindung\"])" }; } }
        public string Description { get { return "Mit dieser Funktion kann man von einer eingerichteten Mandantenbank die Kontoauszüge abholen"; } }
        public DateTime ValidDate { get { return dateV0134; } }

        #endregion Properties

        #region ctor

        public ZahlungsverkehrOnlineAktualisieren() : base() { SetMinMaxParameterCount(8, 9); }

        #endregion ctor

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string Bankleitzahl = GetString(Parameter[0]);
            string Kontonummer = GetString(Parameter[1]);
            int BankVerbindungsNummer = GetInteger(Parameter[2]);
            // Arguments four and five give the date range and must convert to DateTime.
            DateTime VonDatum = GetDateTime(Parameter[3]);
            DateTime BisDatum = GetDateTime(Parameter[4]);
            string AdrNrRegularExp = GetString(Parameter[5]);
            string BelegNrRegularExp = GetString(Parameter[6]);
            bool NurKontoauszuege = GetBoolean(Parameter[7]);

            // Stays empty unless a ninth argument is present. It is passed as the first argument
            // below, ahead of the bank data.
            string DatenbankVerbindung = String.Empty;
            if (Parameter.Length == 9)
            {
                DatenbankVerbindung = GetString(Parameter[8]);
            }

            return WorkflowEngine.BpApplicationInstance.ZahlungsverkehrOnlineAktualisieren(DatenbankVerbindung, Bankleitzahl, Kontonummer, BankVerbindungsNummer, VonDatum, BisDatum, AdrNrRegularExp, BelegNrRegularExp, NurKontoauszuege);
        }
    }
}
