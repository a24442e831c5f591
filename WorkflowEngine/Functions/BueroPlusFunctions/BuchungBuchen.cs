/*
 * Posts a booking, given its number, target and id, through
 * WorkflowEngine.BpApplicationInstance.BuchungBuchen and retries the call when it throws. Execute
 * accepts 3 to 5 arguments and fills in an empty connection and a false single-process flag for
 * any that are missing. It then loops until the call returns a value or the retry limit is passed.
 * The final exception wraps the last failure as its inner exception, so the original cause stays
 * available.
 */
using BpApplication;
using System;
using WorkflowEngineNS.Functions;
using BraroTro;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
    public class BuchungBuchen : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string FunctionName
        {
            get { return "BuchungBuchen"; }
        }


        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }


        public string[] Overloads
        {
            get
            {
                return (new string[] { "BuchungBuchen(BuchNr, Ziel, ID)",
                                       "BuchungBuchen(BuchNr, Ziel, ID, Verbindung)",
                                       "BuchungBuchen(BuchNr, Ziel, ID, Verbindung, SingleComProcess)"
                        });
            }
        }


        public string Description
        {
            get { return ("Bucht den Geschäftsvorfall"); }
        }


        public DateTime ValidDate
        {
            get { return (dateV0165); }
        }

        #endregion


        #region Konstruktoren

        public BuchungBuchen()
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

            int buchNr = GetInteger(Parameter[0]);
            string ziel = Parameter[1].ToString();
            int id = GetInteger(Parameter[2]);
            string conn = string.Empty;

            if (Parameter.Length > 3)
                conn = Parameter[3].ToString();

            // Only a fifth argument can turn this on; the four-argument form keeps it false.
            bool singlecom = false;

            if (Parameter.Length > 4)
                singlecom = GetBoolean(Parameter[4]);

            // probieren ... }:-] bis es klappt. maximal aber 5x

            int anzahlVersuche = 5;
            int pauseInMS = 1000;
            int gezaehlt = 0;
            // Each failure increments gezaehlt and sleeps pauseInMS before the next try. With
            // anzahlVersuche = 5 the call runs up to six times: failures one to five each wait
            // 1000 ms, and the sixth failure makes gezaehlt 6, which exceeds 5 and throws. The
            // worst case therefore adds about five seconds of waiting.
            while (true)
            {
                try
                {
                    return WorkflowEngine.BpApplicationInstance.BuchungBuchen(conn, buchNr, ziel, id, singlecom);
                }
                catch(Exception ex)
                {
                    gezaehlt++;

                    if (gezaehlt > anzahlVersuche)
                    {
                        throw new Exception("Fehler in BuchungBuchen. Abbruch nach " + anzahlVersuche.ToString() + " Wiederholungen.", ex);
                    }

                    System.Threading.Thread.Sleep(pauseInMS);
                }
            }
        }

        #endregion
    }
}
