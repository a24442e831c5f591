using System;
using System.Xml;

using BraroTro;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
  /// <summary>Fügt einen BÜro+ Vorgang eine Position hinzu</summary>
  public class VorgangPositionAdd : BaseFunction, IWorkflowFunction
  {
    #region IFunction Member

    /// <summary>Gibt den Funktionsname zurück</summary>
    public string FunctionName { get { return "VorgangPositionAdd"; } }
    /// <summary>Gibt den Datentyp des Return Wertes zurück</summary>
    public VarType ReturnType { get { return VarType.Boolean; } }
    /// <summary>Gibt die möglichen Parameter Kombinationen zurück</summary>
    public string[] Overloads { get { return new string[] { "VorgangPositionAdd(BelegNr, ArtikelNr, Menge)", "VorgangPositionAdd(BelegNr, ArtikelNr, Menge, Einheit)", "VorgangPositionAdd(BelegNr, ArtikelNr, Menge, Einheit, xmlData)" }; } }
    /// <summary>Gibt die Beschreibung der Funktion zurück</summary>
    public string Description { get { return "Erstellt eine neue Vorgangsposition"; } }
    /// <summary>Gültig von - Datum um rauszufinden ab wann die Funktion erstmals in WorkflowEngine enthalten ist</summary>
    public DateTime ValidDate { get { return dateDefault; } }
    /// <summary>Konstruktor. Alle echten mögliche Parameterkombinationen hinzufügen</summary>
    public VorgangPositionAdd()
    {            
      SetMinMaxParameterCount(3, 5);
    }

    /// <summary>Führt die Funktion aus</summary>    
    public object Execute(object[] Parameter)
    {
      CheckParameterCount(Parameter);
      string connectionName = string.Empty;
      string belegNr = Parameter[0].ToString();
      string artNr = Parameter[1].ToString();
      decimal menge = Convert.ToDecimal(Parameter[2]);
      string einheit = Parameter.Length > 3 ? Parameter[3].ToString() : string.Empty;
      XmlElement xmlPosition = Parameter.Length > 4 ? Parameter[4] as XmlElement : null;

      SaveRecords();

      return WorkflowEngineNS.WorkflowEngine.BpApplicationInstance.VorgangPositionAdd(connectionName, belegNr, artNr, menge, einheit, xmlPosition);
    }
    #endregion
  }
}
