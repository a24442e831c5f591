using System;

using BraroTro;
using BpApplication;
using WorkflowEngineNS;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
  /// <summary>Druckt Layouts aus der Büro+ Layouthandling</summary>
  public class Print : BaseFunction, IWorkflowFunction
  {
    #region IFunction Member

    /// <summary>Gibt den Funktionsname zurück</summary>
    public string FunctionName { get { return "Print"; } }
    /// <summary>Gibt den Datentyp des Return Wertes zurück</summary>
    public VarType ReturnType { get { return VarType.Boolean; } }
    /// <summary>Gibt die möglichen Parameter Kombinationen zurück</summary>
    public string[] Overloads { get { return new string[] { "Print(\"Tabelle\", \"Layout\", \"Modul\", \"Gruppe\", \"IndexName\", \"IndexFeld\", \"WertMin\", \"WertMax\", TimeoutSek)" }; } }
    /// <summary>Gibt die Beschreibung der Funktion zurück</summary>
    public string Description { get { return "Büro+ Druckfunktion"; } }
    /// <summary>Gültig von - Datum um rauszufinden ab wann die Funktion erstmals in WorkflowEngine enthalten ist</summary>
    public DateTime ValidDate { get { return dateDefault; } }
    /// <summary>Konstruktor. Alle echten mögliche Parameterkombinationen hinzufügen</summary>
    public Print()
    {            
      SetMinMaxParameterCount(4,9);
    }

    /// <summary>Führt die Funktion aus</summary>    
    public object Execute(object[] Parameter)
    {
      if(FunctionInfo.LicenseDate < DateTime.Now.Date)
        throw new Exception("Für die Druckfunktion ist ein aktueller Lizenzkey erforderlich");

      if (Parameter.Length < 4)
        throw new Exception("Ungültige Anzahl Parameter. Verwenden sie die Funktion PrintVorgang!");

      CheckParameterCount(Parameter);
      
      SaveRecords();

      string tableName = GetString(Parameter[0]);
      string layoutFile = GetString(Parameter[1]);
      string module = GetString(Parameter[2]);
      string group = GetString(Parameter[3]);

      string IndexName = Parameter.Length > 4 ? GetString(Parameter[4]) : string.Empty;
      string IndexField = Parameter.Length > 5 ? GetString(Parameter[5]) : string.Empty;
      string IndexValMin = Parameter.Length > 6 ? GetString(Parameter[6]) : string.Empty;
      string IndexValMax = Parameter.Length > 7 ? GetString(Parameter[7]) : string.Empty;
      int timeoutSec = Parameter.Length > 8 ? GetInteger(Parameter[8]) : 300;

      return BpApplication.BPApplication.Print(tableName, layoutFile, module, group, IndexName, IndexField, IndexValMin, IndexValMax, BpApplication.BPApplication.PrintOutputEnum.PREVIEW, timeoutSec);
    }
    #endregion
  }
}
