using System;

using BraroTro;
using BpApplication;
using WorkflowEngineNS;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
  /// <summary>Druckt Layouts aus der Büro+ Layouthandling</summary>
  public class PrintVorgang2 : PrintVorgangBase, IWorkflowFunction
  {
    #region IFunction Member

    /// <summary>Gibt den Funktionsname zurück</summary>
    public string FunctionName { get { return "PrintVorgang2"; } }
    /// <summary>Gibt den Datentyp des Return Wertes zurück</summary>
    public VarType ReturnType { get { return VarType.Boolean; } }
    /// <summary>Gibt die möglichen Parameter Kombinationen zurück</summary>
    public string[] Overloads { get { return new string[] { "PrintVorgang2(Layout)", "PrintVorgang2(Layout, Connection)", "PrintVorgang2(Layout, Connection, Timeout)" }; } }
    /// <summary>Gibt die Beschreibung der Funktion zurück</summary>
    public string Description { get { return "Druckt den aktuellen Vorgang über die Büro+ Druckfunktion"; } }
    /// <summary>Gültig von - Datum um rauszufinden ab wann die Funktion erstmals in WorkflowEngine enthalten ist</summary>
    public DateTime ValidDate { get { return dateDefault; } }
    public override FunctionGroupEnum FunctionGroup
    {
      get { return FunctionGroupEnum.Vorgang; }
    }
    /// <summary>Konstruktor. Alle echten mögliche Parameterkombinationen hinzufügen</summary>
    public PrintVorgang2()
    {            
      SetMinMaxParameterCount(1, 3);
    }

    /// <summary>Führt die Funktion aus</summary>    
    public object Execute(object[] Parameter)
    {
      return Print(Parameter);
    }
    #endregion
  }

  /// <summary>Druckbasis Klasse für PrintVorgang Funktion</summary>
  public abstract class PrintVorgangBase : BaseFunction
  {
    /// <summary>Führt drucken aus mit Parametern</summary>
    public bool Print(object[] Parameter)
    {
      if (FunctionInfo.LicenseDate < DateTime.Now.Date)
        throw new Exception("Für die Druckfunktion ist ein aktueller Lizenzkey erforderlich");

      CheckParameterCount(Parameter);
      
      SaveRecords();

      string layoutFile = GetString(Parameter[0]);
      string connectionName = Parameter.Length > 1 ? GetString(Parameter[1]) : string.Empty;
      int timeoutSec = Parameter.Length > 2 ? GetInteger(Parameter[2]) : 300;

      string tableName = connectionName == string.Empty ? "Vorgang" : connectionName + ":Vorgang";

      BpApplication.BPDataset VorgangData = GetBpDataset(tableName);
      if (VorgangData == null)
        throw new Exception("Für die Druckfunktion muss ein Vorgang selektiert werden");
      BpApplication.BPDataClass dataClass = new BPDataClass(VorgangData);      

      return BpApplication.BPApplication.PrintVorgang(connectionName, dataClass, layoutFile, BpApplication.BPApplication.PrintOutputEnum.PREVIEW, timeoutSec);
    }

  }
}
