using System;

using WorkflowEngineNS;
using static BraroTro.Utility;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
  /// <summary>
  /// Verschiebt einen Datensatz ins Archiv oder vom Archiv in die Arbeitstabelle
  /// </summary>
  public class MoveFromToArchiv : BaseFunction, IWorkflowFunction
  {
    #region IFunction Member

    /// <summary>Gibt den Funktionsname zurück</summary>
    public string FunctionName { get { return "MoveFromToArchiv"; } }
    /// <summary>Gibt den Datentyp des Return Wertes zurück</summary>
    public VarType ReturnType { get { return VarType.Boolean; } }
    /// <summary>Gibt die möglichen Parameter Kombinationen zurück</summary>
    public string[] Overloads { get { return new string[] { "MoveFromToArchiv(\"Tabelle\", \"IndexName\", \"IndexFeld\", IndexWert)" }; } }
    /// <summary>Gibt die Beschreibung der Funktion zurück</summary>
    public string Description { get { return "Verschiebt einen Datensatz ins Archiv oder vom Archiv in die Arbeitstabelle"; } }
    /// <summary>Gültig von - Datum um rauszufinden ab wann die Funktion erstmals in WorkflowEngine enthalten ist</summary>
    public DateTime ValidDate { get { return dateV0132; } }
    /// <summary>Konstruktor. Alle echten mögliche Parameterkombinationen hinzufügen</summary>
    public MoveFromToArchiv()
    {
      SetMinMaxParameterCount(4, 4);
    }
    /// <summary>Führt die Funktion aus</summary>    
    public object Execute(object[] Parameter)
    {
      CheckParameterCount(Parameter);
      string tableName = Parameter[0].ToString();
      string indexName = Parameter[1].ToString();
      string indexField = Parameter[2].ToString();
      string indexField1Value = Parameter[3].ToString();

      string connectionName = string.Empty;
      if (tableName.Contains(":"))
      {
        string[] split = tableName.Split(new char[] { ':' });
        connectionName = split[0];
        tableName = split[1];
      }
      bool success;
      try
      {
        string ErrorMessage;
        success = WorkflowEngineNS.WorkflowEngine.BpApplicationInstance.MoveFromToArchiv(connectionName, tableName, indexName, indexField, indexField1Value, out ErrorMessage);
        if (!success)
          SendMessage(ErrorMessage, 0, MessageTypeEnum.Error, EventIdEnum.AllgemeinerFehler);
      }
      catch (Exception ex)
      {
        SendMessage(ex.Message, 0, MessageTypeEnum.Error, EventIdEnum.AllgemeinerFehler);
        return false;
      }
      return success;
    }
    #endregion
  }
}
