using System;

using BraroTro;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
  /// <summary>Bucht vorhandene offene Posten in die Buchungsliste</summary>
  public class ZahlungsverkehrAuftragBuchen : BaseFunction, IWorkflowFunction
  {
    #region IFunction Member

    /// <summary>Gibt den Funktionsname zurück</summary>
    public string FunctionName { get { return "ZahlungsverkehrAuftragBuchen"; } }
    /// <summary>Gibt den Datentyp des Return Wertes zurück</summary>
    public VarType ReturnType { get { return VarType.Boolean; } }
    /// <summary>Gibt die möglichen Parameter Kombinationen zurück</summary>
    public string[] Overloads { get { return new string[] { "ZahlungsverkehrAuftragBuchen(OpAusgleich, BuchungenErstellen [, \"Mandant\"])" }; } }
    /// <summary>Gibt die Beschreibung der Funktion zurück</summary>
    public string Description { get { return "Bucht vorhandene offene Posten in die Buchungsliste"; } }
    /// <summary>Gültig von - Datum um rauszufinden ab wann die Funktion erstmals in WorkflowEngine enthalten ist</summary>
    public DateTime ValidDate { get { return dateV0146; } }
    /// <summary>Konstruktor. Alle echten mögliche Parameterkombinationen hinzufügen</summary>
    public ZahlungsverkehrAuftragBuchen()
    {
      SetMinMaxParameterCount(2, 3);
    }

    /// <summary>Führt die Funktion aus</summary>    
    public object Execute(object[] Parameter)
    {
      CheckParameterCount(Parameter);

      bool opAusgleich = GetBoolean(Parameter[0]);
      bool buchungenErstellen = GetBoolean(Parameter[1]);
      string mandant = Parameter.Length > 2 ? GetString(Parameter[2]) : string.Empty;

      return WorkflowEngineNS.WorkflowEngine.BpApplicationInstance.ZahlungsverkehrAuftragBuchen(mandant, opAusgleich, buchungenErstellen);
    }
    #endregion
  }
}
