/*
 * Script function that copies a Vorgang with all its positions through the Büro+ application
 * instance and returns what that copy reports, described as the new number. Callers pass one, two
 * or five arguments, and any argument left out falls back to a default.
 */
using System;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
    public class VorgangCopy : BaseFunction, IWorkflowFunction
    {
        #region Properties

        public string Description { get { return "Kopiert einen Vorgang mit allen Positionen und gibt die neue Vorgangsnummer zurück"; } }
        public string FunctionName { get { return "VorgangCopy"; } }
        public string[] Overloads { get { return new string[] { "VorgangCopy(\"BelegNr\")", "VorgangCopy(\"BelegNr\", \"VorgangsArtZiel\")", "VorgangCopy(\"BelegNr\", \"Verbindung\", \"VerbindungZiel\", \"VorgangsArtZiel\", GleicheBelegNr)" }; } }
        public VarType ReturnType { get { return VarType.String; } }
        public DateTime ValidDate { get { return dateV0146; } }
        public override FunctionGroupEnum FunctionGroup { get { return FunctionGroupEnum.Vorgang; } }

        #endregion Properties

        #region ctor

        public VorgangCopy() : base()
        {
            // Three and four arguments are not accepted, so the branch for more than two arguments
            // always sees all five.
            AddPossibleParameterCount(1);
            AddPossibleParameterCount(2);
            AddPossibleParameterCount(5);
        }

        #endregion ctor

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string BelegNr = Parameter[0].ToString();
            // Defaults used by the one-argument form: target kind -1, empty connections and no
            // reuse of the BelegNr.
            int VorgangsArtZiel = -1;
            string Verbindung = String.Empty;
            string VerbindungZiel = String.Empty;
            bool GleicheBelegNr = false;
            if (Parameter.Length == 2)
            {
                VorgangsArtZiel = Convert.ToInt32(Parameter[1]);
            }
            else if (Parameter.Length > 2)
            {
                Verbindung = Parameter[1].ToString();
                VerbindungZiel = Parameter[2].ToString();
                VorgangsArtZiel = Convert.ToInt32(Parameter[3]);
                GleicheBelegNr = Convert.ToBoolean(Parameter[4]);
            }

            // The connection comes first here, although BelegNr is first in the script call. For
            // example, VorgangCopy("123", 5) passes ("", "123", "", 5, false).
            return WorkflowEngine.BpApplicationInstance.VorgangCopy(Verbindung, BelegNr, VerbindungZiel, VorgangsArtZiel, GleicheBelegNr);
        }
    }
}
