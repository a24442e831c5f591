using System;

using BraroTro;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
  /// <summary>
  /// Mit dieser Funktion könne Sie eine oder mehrere Ausgleichsbuchungen für einen Offenen Posten erstellen und die Buchungen zum Ausgleich verwenden.
  /// </summary>
  public class OffenerPostenAusgleich : BaseFunction, IWorkflowFunction
  {
    #region IFunction Member

    /// <summary>Gibt den Funktionsname zurück</summary>
    public string FunctionName { get { return "OffenerPostenAusgleich"; } }
    /// <summary>Gibt den Datentyp des Return Wertes zurück</summary>
    public VarType ReturnType { get { return VarType.Boolean; } }
    /// <summary>Gibt die möglichen Parameter Kombinationen zurück</summary>
    public string[] Overloads { get { return new string[] { "OffenerPostenAusgleich(\"Tabelle\", AusgleichBetrag, \"AusgleichWaehrung\", Skonto, RestIstNachlass, BuchSatzErstellen, KreditKarteVerwenden, Buchungsdatum)" }; } }
    /// <summary>Gibt die Beschreibung der Funktion zurück</summary>
    public string Description { get { return "Mit dieser Funktion könne Sie eine oder mehrere Ausgleichsbuchungen für einen Offenen Posten erstellen und die Buchungen zum Ausgleich verwenden."; } }
    /// <summary>Gültig von - Datum um rauszufinden ab wann die Funktion erstmals in WorkflowEngine enthalten ist</summary>
    public DateTime ValidDate { get { return dateV0145; } }
    /// <summary>Konstruktor. Alle echten mögliche Parameterkombinationen hinzufügen</summary>
    public OffenerPostenAusgleich()
    {            
      SetMinMaxParameterCount(8, 8);
    }

    /// <summary>Führt die Funktion aus</summary>    
    public object Execute(object[] Parameter)
    {
      CheckParameterCount(Parameter);

      string connectionName = GetString(Parameter[0]).ToLower();
      BpApplication.BPDataset dataclass = GetBpDataset(connectionName);
      decimal kaBetrag = GetDecimal(Parameter[1]);
      string kaWaehrung = GetString(Parameter[2]);
      decimal kaSkonto = GetDecimal(Parameter[3]);
      bool kaRest = GetBoolean(Parameter[4]);
      bool bsjErstellen = GetBoolean(Parameter[5]);
      bool kreditkarteVerwenden = GetBoolean(Parameter[6]);
      DateTime buchungsdatum = GetDateTime(Parameter[7]);

      return WorkflowEngineNS.WorkflowEngine.BpApplicationInstance.OffenerPostenAusgleich(((BpApplication.BPBaseDataset)dataclass).ConnectionName, dataclass, kaBetrag, kaWaehrung, kaSkonto, kaRest, bsjErstellen, kreditkarteVerwenden, buchungsdatum);
    }
    #endregion
  }
}
