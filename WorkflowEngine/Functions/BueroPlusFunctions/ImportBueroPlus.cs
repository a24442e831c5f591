using System;

using BraroTro;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
  public class ImportBueroPlus : BaseFunction, IWorkflowFunction
  {
    #region IFunction Member

    /// <summary>Gibt den Funktionsname zurück</summary>
    public string FunctionName { get { return "ImportBueroPlus"; } }
    /// <summary>Gibt den Datentyp des Return Wertes zurück</summary>
    public VarType ReturnType { get { return VarType.Boolean; } }
    /// <summary>Gibt die möglichen Parameter Kombinationen zurück</summary>
    public string[] Overloads { get { return new string[] { "ImportBueroPlus(\"Modul\", \"Gruppe\", \"LayoutFile\" [, \"Verbindung\"])" }; } }
    /// <summary>Gibt die Beschreibung der Funktion zurück</summary>
    public string Description { get { return "Mit dieser Funktion können Daten über die in Büro+ definierten Import Layouts importiert werden"; } }
    /// <summary>Gültig von - Datum um rauszufinden ab wann die Funktion erstmals in WorkflowEngine enthalten ist</summary>
    public DateTime ValidDate { get { return dateV0132; } }
    /// <summary>Konstruktor. Alle echten mögliche Parameterkombinationen hinzufügen</summary>
    public ImportBueroPlus()
    {
      SetMinMaxParameterCount(3, 4);
    }

    /// <summary>Führt die Funktion aus</summary>    
    public object Execute(object[] Parameter)
    {
      string connectionName = string.Empty;
      if (Parameter.Length >= 4)
        connectionName = GetString(Parameter[3]);

      return WorkflowEngineNS.WorkflowEngine.BpApplicationInstance.Import(GetString(Parameter[0]), GetString(Parameter[1]), GetString(Parameter[2]), connectionName);
    }
    #endregion
  }
}
