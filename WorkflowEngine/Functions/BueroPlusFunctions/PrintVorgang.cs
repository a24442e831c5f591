using System;

using BraroTro;
using BpApplication;
using WorkflowEngineNS;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
  /// <summary>Druckt Layouts aus der Büro+ Layouthandling</summary>
  public class PrintVorgang : PrintVorgangBase, IWorkflowFunction
  {
    #region IFunction Member

    /// <summary>Gibt den Funktionsname zurück</summary>
    public string FunctionName { get { return "PrintVorgang"; } }
    /// <summary>Gibt den Datentyp des Return Wertes zurück</summary>
    public VarType ReturnType { get { return VarType.Boolean; } }
    /// <summary>Gibt die möglichen Parameter Kombinationen zurück</summary>
    public string[] Overloads { get { return new string[] { "PrintVorgang(Layout)", "PrintVorgang(Layout, Connection)", "PrintVorgang(Layout, Connection, Timeout)" }; } }
    /// <summary>Gibt die Beschreibung der Funktion zurück</summary>
    public string Description { get { return "Druckt den aktuellen Vorgang über die Büro+ Druckfunktion"; } }
    /// <summary>Gültig von - Datum um rauszufinden ab wann die Funktion erstmals in WorkflowEngine enthalten ist</summary>
    public DateTime ValidDate { get { return dateDefault; } }
    public override FunctionGroupEnum FunctionGroup
    {
      get { return FunctionGroupEnum.Vorgang; }
    }
    /// <summary>Konstruktor. Alle echten mögliche Parameterkombinationen hinzufügen</summary>
    public PrintVorgang()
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
}
