using System;

using BraroTro;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
  /// <summary>Funktion zum berechnen des Rabatts in der Auftragsposition</summary>
  public class VorgangPositionSetRabatt : BaseFunction, IWorkflowFunction
  {
    #region IFunction Member

    /// <summary>Gibt den Funktionsname zurück</summary>
    public string FunctionName { get { return "VorgangPositionSetRabatt"; } }
    /// <summary>Gibt den Datentyp des Return Wertes zurück</summary>
    public VarType ReturnType { get { return VarType.Boolean; } }
    /// <summary>Gibt die möglichen Parameter Kombinationen zurück</summary>
    public string[] Overloads { get { return new string[] { "VorgangPositionSetRabatt(\"BelegNr\", ZeilenNr, Rabatt)", "VorgangPositionSetRabatt(\"BelegNr\", ZeilenNr, Rabatt, \"Verbindung\")" }; } }
    /// <summary>Gibt die Beschreibung der Funktion zurück</summary>
    public string Description { get { return "Berechnet den Rabat auf einer Vorgangsposition"; } }
    /// <summary>Gültig von - Datum um rauszufinden ab wann die Funktion erstmals in WorkflowEngine enthalten ist</summary>
    public DateTime ValidDate { get { return dateV0151; } }
    public override FunctionGroupEnum FunctionGroup
    {
      get { return FunctionGroupEnum.Vorgang; }
    }
    /// <summary>Konstruktor. Alle echten mögliche Parameterkombinationen hinzufügen</summary>
    public VorgangPositionSetRabatt()
    {
      SetMinMaxParameterCount(3, 4);
    }

    /// <summary>Führt die Funktion aus</summary>    
    public object Execute(object[] Parameter)
    {
      CheckParameterCount(Parameter);

      string connectionName = string.Empty;
      string belegnummer = Parameter[0].ToString();
      int positionsnummer = Parameter[1].ToString().GetInteger();
      decimal rabatt = Parameter[2].ToString().GetDecimal();

      if (Parameter.Length > 3)
      {
        connectionName = Parameter[3].ToString();
      }

      return WorkflowEngineNS.WorkflowEngine.BpApplicationInstance.VorgangPositionSetRabatt(connectionName, belegnummer, positionsnummer, rabatt);
    }
    #endregion
  }
}
