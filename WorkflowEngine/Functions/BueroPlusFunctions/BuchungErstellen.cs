/*
 * Creates a new booking record from an XML element through
 * WorkflowEngine.BpApplicationInstance.BuchungErstellen and returns that call's result, typed as
 * an integer for the workflow. The arguments are read and converted once, before the retry loop,
 * so every attempt sends the same number, target, XmlElement, connection and flag. The retry loop
 * works like the one in BuchungBuchen: a failed call is retried after a pause until the limit is
 * passed. The last error is then rethrown as the inner exception of a new one.
 */
using BpApplication;
using System;
using System.Xml;
using WorkflowEngineNS.Functions;
using BraroTro;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
    public class BuchungErstellen : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string FunctionName
        {
            get { return ("BuchungErstellen"); }
        }


        public VarType ReturnType
        {
            get { return (VarType.Integer); }
        }


        public string[] Overloads
        {
            get
            {
                return (new string[] { "BuchungErstellen(BuchNr, Ziel, xmlData)",
                                       "BuchungErstellen(BuchNr, Ziel, xmlData, Verbindung)",
                                       "BuchungErstellen(BuchNr, Ziel, xmlData, Verbindung, SingleComProcess)"
                        });
            }
        }


        public string Description
        {
            get
            {
                return "Erstellt einen neuen Buchungssatz";
            }
        }


        public DateTime ValidDate
        {
            get { return (dateV0157); }
        }

        #endregion


        #region Konstruktoren

        public BuchungErstellen()
        {
            // Three to five arguments: the connection and the single-process flag are optional, in
            // that order.
            SetMinMaxParameterCount(3, 5);
        }

        #endregion


        #region IWorkflowFunction Members

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string conn = string.Empty;
            int buchNr = GetInteger(Parameter[0]);
            string ziel = Parameter[1].ToString();
            // GetXmlElement converts the third argument once. A conversion failure here happens
            // before the loop and is not retried.
            XmlElement xmlData = GetXmlElement(Parameter[2]);

            if (Parameter.Length > 3)
                conn = Parameter[3].ToString();

            bool singlecom = false;

            if (Parameter.Length > 4)
                singlecom = GetBoolean(Parameter[4]);


            // probieren ... }:-] bis es klappt. maximal aber 5x
            int anzahlVersuche = 5;
            int pauseInMS = 1000;
            int gezaehlt = 0;
            // Up to six calls in total, the first plus five retries, with 1000 ms between them.
            // The sixth failure raises gezaehlt to 6, above anzahlVersuche = 5, and ends the loop
            // with an exception.
            while (true)
            {
                try
                {
                    return WorkflowEngine.BpApplicationInstance.BuchungErstellen(conn, buchNr, ziel, xmlData, singlecom);
                }
                catch (Exception ex)
                {
                    gezaehlt++;

                    if (gezaehlt > anzahlVersuche)
                    {
                        throw new Exception("Fehler in BuchungErstellen. Abbruch nach " + anzahlVersuche.ToString() + " Wiederholungen.", ex);
                    }

                    System.Threading.Thread.Sleep(pauseInMS);
                }
            }
        }

        #endregion
    }
}
