using System;

using BpApplication;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
  /// <summary>Gibt die Anzahl Datensätze einer Tabelle zurück.</summary>
  internal class GetRecordCount : BaseFunction, IWorkflowFunction
  {
    #region IFunction Member

    /// <summary>Gibt den Funktionsname zurück</summary>
    public string FunctionName { get { return "GetRecordCount"; } }
    /// <summary>Gibt den Datentyp des Return Wertes zurück</summary>
    public VarType ReturnType { get { return VarType.Integer; } }
    /// <summary>Gibt die möglichen Parameter Kombinationen zurück</summary>
    public string[] Overloads { get { return new string[] { "GetRecordCount(\"Tabelle\")" }; } }
    /// <summary>Gibt die Beschreibung der Funktion zurück</summary>
    public string Description { get { return "Gibt die Anzahl Datensätze einer Büro+ Tabelle zurück"; } }
    /// <summary>Gültig von - Datum um rauszufinden ab wann die Funktion erstmals in WorkflowEngine enthalten ist</summary>
    public DateTime ValidDate { get { return dateV0172; } }
    /// <summary>Konstruktor. Alle echten mögliche Parameterkombinationen hinzufügen</summary>
    public GetRecordCount()
    {
      SetMinMaxParameterCount(1, 1);
    }

    /// <summary>Führt die Funktion aus</summary>    
    public object Execute(object[] Parameter)
    {
      CheckParameterCount(Parameter);

      string tableName = GetString(Parameter[0]);
      BPDataset dataset = GetBpDataset(tableName);

      if (dataset == null)
        return 0;

      return dataset.RecordCountFilter;
    }
    #endregion
  }
}
