using System;
using System.Xml;

using BraroTro;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
  /// <summary>Erstellt einen neuen Vorgang über die angegebene Verbindung</summary>
  public class VorgangAdd2 : BaseFunction, IWorkflowFunction
  {
    #region IFunction Member

    /// <summary>Gibt den Funktionsname zurück</summary>
    public string FunctionName { get { return "VorgangAdd2"; } }
    /// <summary>Gibt den Datentyp des Return Wertes zurück</summary>
    public VarType ReturnType { get { return VarType.String; } }
    /// <summary>Gibt die möglichen Parameter Kombinationen zurück</summary>
    public string[] Overloads { get { return new string[] { "VorgangAdd2(AdressNr, VorgangsArt, Verbindung)", "VorgangAdd2(AdressNr, VorgangsArt, Verbindung, xmlData)" }; } }
    /// <summary>Gibt die Beschreibung der Funktion zurück</summary>
    public string Description { get { return "Erstellt einen neuen Vorgang"; } }
    /// <summary>Gültig von - Datum um rauszufinden ab wann die Funktion erstmals in WorkflowEngine enthalten ist</summary>
    public DateTime ValidDate { get { return dateDefault; } }

    /// <summary>Führt die Funktion aus</summary>    
    public object Execute(object[] Parameter)
    {
      string adressNr = Parameter[0].ToString();
      int vorgangsart = Convert.ToInt32(Parameter[1]);
      string connectionName = Parameter[2].ToString();
      XmlElement xmlVorgang = Parameter.Length > 3 ? Parameter[3] as XmlElement : null;
      SaveRecords();
      return WorkflowEngineNS.WorkflowEngine.BpApplicationInstance.VorgangAdd(connectionName, adressNr, vorgangsart, xmlVorgang);
    }
    #endregion
  }
}
