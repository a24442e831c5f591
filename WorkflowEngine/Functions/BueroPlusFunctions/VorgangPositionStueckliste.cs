/*
 * Runs one bill-of-materials operation on a single line of a Büro+ document through the shared
 * application instance. The third parameter names the operation, which is parsed into
 * StkListeFunctionsEnum. An optional fourth parameter gives the connection, and an optional fifth
 * sets the calculate-on-post flag, which defaults to true.
 */
using System;

using BraroTro;
using BpApplication;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
  /// <summary>Funktionen zum auflösen/aufrollen von Stücklisten an Auftragspositionen</summary>
  public class VorgangPositionStueckliste : BaseFunction, IWorkflowFunction
  {
    #region IFunction Member

    /// <summary>Gibt den Funktionsname zurück</summary>
    public string FunctionName { get { return "VorgangPositionStueckliste"; } }
    /// <summary>Gibt den Datentyp des Return Wertes zurück</summary>
    public VarType ReturnType { get { return VarType.Boolean; } }
    /// <summary>Gibt die möglichen Parameter Kombinationen zurück</summary>
    public string[] Overloads { get { return new string[] { "VorgangPositionStueckliste(\"BelegNr\", ZeilenNr, \"Aufloesen|AufloesenErsteEbene|AufloesenArtikel|Aufrollen|Einrollen\")", "VorgangPositionStueckliste(\"BelegNr\", ZeilenNr, \"Aufloesen|AufloesenErsteEbene|AufloesenArtikel|Aufrollen|Einrollen\", \"Verbindung\")", "VorgangPositionStueckliste(\"BelegNr\", ZeilenNr, \"Aufloesen|AufloesenErsteEbene|AufloesenArtikel|Aufrollen|Einrollen\", \"Verbindung\", DoCalculateOnPost)" }; } }
    /// <summary>Gibt die Beschreibung der Funktion zurück</summary>
    public string Description { get { return "Führt die gewählte Funktion für Stücklisten auf Auftragspositionen durch: Aufloesen, AufloesenErsteEbene, AufloesenArtikel, Aufrollen, Einrollen"; } }
    /// <summary>Gültig von - Datum um rauszufinden ab wann die Funktion erstmals in WorkflowEngine enthalten ist</summary>
    public DateTime ValidDate { get { return dateV0150; } }
    /// <summary>Konstruktor. Alle echten mögliche Parameterkombinationen hinzufügen</summary>
    public VorgangPositionStueckliste()
    {
      SetMinMaxParameterCount(3, 5);
    }

    /// <summary>
    /// Overrides the group inherited from BaseFunction, so this function is listed under the
    /// Vorgang group.
    /// </summary>
    public override FunctionGroupEnum FunctionGroup
    {
      get { return FunctionGroupEnum.Vorgang; }
    }

    /// <summary>Führt die Funktion aus</summary>    
    public object Execute(object[] Parameter)
    {
      CheckParameterCount(Parameter);

      // An empty connection is passed on when no fourth parameter is given.
      string connectionName = string.Empty;
      string belegnummer = Parameter[0].ToString();
      int positionsnummer = Parameter[1].ToString().GetInteger();
      BpApplication.BPApplication.StkListeFunctionsEnum funktion;

      try
      {
        // Matching ignores case, so "aufrollen" selects Aufrollen; as with any Enum.Parse call, a
        // numeric string is also accepted even if it names no member.
        funktion = (BpApplication.BPApplication.StkListeFunctionsEnum)Enum.Parse(typeof(BpApplication.BPApplication.StkListeFunctionsEnum), Parameter[2].ToString(), true);
      }
      catch
      {
        // Any parse failure, including an empty or null name, is replaced by this message listing
        // the valid names, and the original exception is dropped.
        throw new Exception(string.Format("Die Funktion \"{0}\" ist nicht bekannt. Gültige Funktionen sind: Aufloesen, AufloesenErsteEbene, AufloesenArtikel, Aufrollen, Einrollen", Parameter[2]));
      }

      if (Parameter.Length > 3)
      {
        connectionName = Parameter[3].ToString();
      }

      // Calculation on post stays on unless a fifth parameter explicitly turns it off.
      bool doCalcOnPost = true;

      if (Parameter.Length > 4)
      {
        doCalcOnPost = GetBoolean(Parameter[4]);
      }
    
      return WorkflowEngineNS.WorkflowEngine.BpApplicationInstance.StkListeFunktionen(connectionName, belegnummer, positionsnummer, funktion, doCalcOnPost);
    }
    #endregion
  }
}
