using System;

using BraroTro;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
  /// <summary>
  /// Mit dieser Funktion erstellen Sie einen Protokolleintrag in Büro+
  /// </summary>
  public class ProtokollEintrag : BaseFunction, IWorkflowFunction
  {
    #region IFunction Member

    /// <summary>Gibt den Funktionsname zurück</summary>
    public string FunctionName { get { return "ProtokollEintrag"; } }
    /// <summary>Gibt den Datentyp des Return Wertes zurück</summary>
    public VarType ReturnType { get { return VarType.Boolean; } }
    /// <summary>Gibt die möglichen Parameter Kombinationen zurück</summary>
    public string[] Overloads
    {
      get
      {
        return new string[] {
          "ProtokollEintrag(\"Meldung\", \"Gruppe max. 10 Zeichen\", Wichtigkeit:0=Normal/1=Niedrieg/2=Wichtig, Erledigt [, \"Verbindung\"])"
        };
      }
    }
    /// <summary>Gibt die Beschreibung der Funktion zurück</summary>
    public string Description { get { return "Mit dieser Funktion erstellen Sie einen Protokolleintrag in Büro+."; } }
    /// <summary>Gültig von - Datum um rauszufinden ab wann die Funktion erstmals in WorkflowEngine enthalten ist</summary>
    public DateTime ValidDate { get { return dateDefault; } }
    /// <summary>Konstruktor. Alle echten mögliche Parameterkombinationen hinzufügen</summary>
    public ProtokollEintrag()
    {            
      SetMinMaxParameterCount(4, 5);
    }

    /// <summary>Führt die Funktion aus</summary>    
    public object Execute(object[] Parameter)
    {
      CheckParameterCount(Parameter);

      string meldung = GetString(Parameter[0]);
      string gruppe = GetString(Parameter[1]);
      int wichtigkeit = GetInteger(Parameter[2]);
      bool erledigt = GetBoolean(Parameter[3]);
      string connectionName = string.Empty;
      if (Parameter.Length > 4)
        connectionName = GetString(Parameter[4]);
      
      return WorkflowEngineNS.WorkflowEngine.BpApplicationInstance.ProtokollEintrag(connectionName, meldung, gruppe, wichtigkeit, erledigt);
    }

    #endregion
  }
}
