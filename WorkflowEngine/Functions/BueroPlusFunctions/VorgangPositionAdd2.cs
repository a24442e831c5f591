using System;
using System.Xml;

using BraroTro;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
  /// <summary>Fügt einem Büro+ Vorgang über die angegebene Verbindung eine Position hinzu</summary>
  public class VorgangPositionAdd2 : BaseFunction, IWorkflowFunction
  {
    #region IFunction Member

    /// <summary>Gibt den Funktionsname zurück</summary>
    public string FunctionName { get { return "VorgangPositionAdd2"; } }
    /// <summary>Gibt den Datentyp des Return Wertes zurück</summary>
    public VarType ReturnType { get { return VarType.Boolean; } }
    /// <summary>Gibt die möglichen Parameter Kombinationen zurück</summary>
    public string[] Overloads { get { return new string[] { "VorgangPositionAdd2(BelegNr, ArtikelNr, Menge, Verbindung)", "VorgangPositionAdd2(BelegNr, ArtikelNr, Menge, Einheit, Verbindung)", "VorgangPositionAdd2(BelegNr, ArtikelNr, Menge, Einheit, Verbindung, xmlData)" }; } }
    /// <summary>Gibt die Beschreibung der Funktion zurück</summary>
    public string Description { get { return "Erstellt eine neue Vorgangsposition"; } }
    /// <summary>Gültig von - Datum um rauszufinden ab wann die Funktion erstmals in WorkflowEngine enthalten ist</summary>
    public DateTime ValidDate { get { return dateDefault; } }
    /// <summary>Konstruktor. Alle echten mögliche Parameterkombinationen hinzufügen</summary>
    public VorgangPositionAdd2()
    {            
      SetMinMaxParameterCount(4, 6);
    }

    /// <summary>Führt die Funktion aus</summary>    
    public object Execute(object[] Parameter)
    {
      CheckParameterCount(Parameter);
      
      string belegNr = Parameter[0].ToString();
      string artNr = Parameter[1].ToString();
      decimal menge = Convert.ToDecimal(Parameter[2]);
      string einheit = string.Empty;
      string connectionName = string.Empty;
      if (Parameter.Length == 4)
      {
        connectionName = Parameter[3].ToString();
      }
      else if (Parameter.Length > 4)
      {
        einheit = Parameter[3].ToString();
        connectionName = Parameter[4].ToString();
      }
      XmlElement xmlPosition = Parameter.Length > 5 ? Parameter[5] as XmlElement : null;

      SaveRecords();

      return WorkflowEngineNS.WorkflowEngine.BpApplicationInstance.VorgangPositionAdd(connectionName, belegNr, artNr, menge, einheit, xmlPosition);
    }
    #endregion
  }
}
