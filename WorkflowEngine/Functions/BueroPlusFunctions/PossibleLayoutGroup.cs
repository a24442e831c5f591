using System;

using BraroTro;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
  /// <summary>
  /// Mit der Funktion PossibleLayoutGroup bekommt man eine kommaseparierte Liste, die alle möglichen Positionen eines Layouts angibt.
  /// </summary>
  internal class PossibleLayoutGroup : BaseFunction
  {
    #region IFunction Member

    /// <summary>Gibt den Funktionsname zurück</summary>
    public string FunctionName { get { return "PossibleLayoutGroup"; } }
    /// <summary>Gibt den Datentyp des Return Wertes zurück</summary>
    public VarType ReturnType { get { return VarType.String; } }
    /// <summary>Gibt die möglichen Parameter Kombinationen zurück</summary>
    public string[] Overloads { get { return new string[] { "PossibleLayoutGroup(Verbindung, Modul, Tabelle)" }; } }
    /// <summary>Gibt die Beschreibung der Funktion zurück</summary>
    public string Description { get { return "Mit der Funktion PossibleLayoutGroup bekommt man eine kommaseparierte Liste, die alle möglichen Positionen eines Layouts angibt."; } }
    /// <summary>Gültig von - Datum um rauszufinden ab wann die Funktion erstmals in WorkflowEngine enthalten ist</summary>
    public DateTime ValidDate { get { return dateV0172; } }
    /// <summary>Konstruktor. Alle echten mögliche Parameterkombinationen hinzufügen</summary>
    public PossibleLayoutGroup()
    {            
      SetMinMaxParameterCount(3, 3);
    }

    /// <summary>Führt die Funktion aus</summary>    
    public object Execute(object[] Parameter)
    {
      CheckParameterCount(Parameter);

      string connectionName = GetString(Parameter[0]);
      string module = GetString(Parameter[1]);
      string table = GetString(Parameter[2]);

      return WorkflowEngineNS.WorkflowEngine.BpApplicationInstance.PossibleLayoutGroup(connectionName, module, table);
    }
    #endregion
  }
}
