using System;

using System.Data;
using BraroTro;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
  /// <summary>Interface für die WorkflowEngine Funktion ModificationMonitorGet: Liest Daten von einer Freien Tabelle mit Unterstützung für Änderungsinfo</summary>
  internal class ModificationMonitorGet : BaseFunction, IWorkflowFunction
  {
    #region IFunction Member

    /// <summary>Gibt den Funktionsname zurück</summary>
    public string FunctionName { get { return "ModificationMonitorGet"; } }
    /// <summary>Gibt den Datentyp des Return Wertes zurück</summary>
    public VarType ReturnType { get { return VarType.DataTable; } }
    /// <summary>Gibt die möglichen Parameter Kombinationen zurück</summary>
    public string[] Overloads { get { return new string[] { "ModificationMonitorGet(\"Verbindung\", \"FreeTableName\", \"MonitorTable\", \"Description\", \"FieldList\")" }; } }
    /// <summary>Gibt die Beschreibung der Funktion zurück</summary>
    public string Description { get { return "Liest Daten von einer Freien Tabelle mit Unterstützung für Änderungsinfo"; } }
    /// <summary>Gültig von - Datum um rauszufinden ab wann die Funktion erstmals in WorkflowEngine enthalten ist</summary>
    public DateTime ValidDate { get { return dateV0174; } }
    /// <summary>Konstruktor. Alle echten mögliche Parameterkombinationen hinzufügen</summary>
    public ModificationMonitorGet()
    {
      SetMinMaxParameterCount(5, 5);
    }

    /// <summary>Führt die Funktion aus</summary>    
    public object Execute(object[] Parameter)
    {
      CheckParameterCount(Parameter);

      string connectionName = GetString(Parameter[0]);
      string freeTableName = GetString(Parameter[1]);
      string monitorTable = GetString(Parameter[2]);
      string description = GetString(Parameter[3]);
      string fieldList = GetString(Parameter[4]);

      return WorkflowEngineNS.WorkflowEngine.BpApplicationInstance.ModificationMonitorGet(connectionName, freeTableName, monitorTable, description, fieldList);
    }
    #endregion
  }
}
