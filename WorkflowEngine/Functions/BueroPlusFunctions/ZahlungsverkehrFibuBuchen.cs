/*
 * Script function that books open items into the financial accounting books through the Büro+
 * application instance and passes back its boolean result.
 */
using System;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
    public class ZahlungsverkehrFibuBuchen : BaseFunction, IWorkflowFunction
    {
        #region Properties

        public string FunctionName { get { return "ZahlungsverkehrFibuBuchen"; } }
        public VarType ReturnType { get { return VarType.Boolean; } }
        public string[] Overloads { get { return new string[] { "ZahlungsverkehrFibuBuchen(OpAusgleich, BuchungenErstellen, FibuBuchNr [, \"Mandant\"])" }; } }
        public string Description { get { return "Verbucht offene Posten in die FiBu Bücher"; } }
        public DateTime ValidDate { get { return dateV0146; } }

        #endregion Properties

        #region ctor

        /// <summary>
        /// Accepts three arguments, or four when a Mandant is given.
        /// </summary>
        public ZahlungsverkehrFibuBuchen() : base() { SetMinMaxParameterCount(3, 4); }

        #endregion ctor

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            bool OpAusgleich = GetBoolean(Parameter[0]);
            bool BuchungenErstellen = GetBoolean(Parameter[1]);
            int FibuBuchNr = GetInteger(Parameter[2]);
            // The fourth argument is optional, and without it an empty Mandant string is sent. The
            // call below takes the Mandant first, so (true, false, 2) becomes ("", true, false,
            // 2).
            string MandantenNummer = (Parameter.Length > 3) ? GetString(Parameter[3]) : String.Empty;

            return WorkflowEngine.BpApplicationInstance.ZahlungsverkehrFiBuBuchen(MandantenNummer, OpAusgleich, BuchungenErstellen, FibuBuchNr);
        }
    }
}
