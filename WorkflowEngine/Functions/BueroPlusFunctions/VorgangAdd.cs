using System;
using System.Xml;

using BraroTro;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
  /// <summary>Erstellt einen neuen Vorgang</summary>
  public class VorgangAdd : BaseFunction, IWorkflowFunction
  {
    #region IFunction Member

    /// <summary>Gibt den Funktionsname zurück</summary>
    public string FunctionName { get { return "VorgangAdd"; } }
    /// <summary>Gibt den Datentyp des Return Wertes zurück</summary>
    public VarType ReturnType { get { return VarType.String; } }
    /// <summary>Gibt die möglichen Parameter Kombinationen zurück</summary>
    public string[] Overloads { get { return new string[] { "VorgangAdd(AdressNr, VorgangsArt)", "VorgangAdd(AdressNr, VorgangsArt, xmlData)" }; } }
    /// <summary>Gibt die Beschreibung der Funktion zurück</summary>
    public string Description { get { return "Erstellt einen neuen Vorgang"; } }
    /// <summary>Gültig von - Datum um rauszufinden ab wann die Funktion erstmals in WorkflowEngine enthalten ist</summary>
    public DateTime ValidDate { get { return dateDefault; } }
    /// <summary>Konstruktor. Alle echten mögliche Parameterkombinationen hinzufügen</summary>
    public VorgangAdd()
    {            
      SetMinMaxParameterCount(2, 3);
    }

    /// <summary>Führt die Funktion aus</summary>    
    public object Execute(object[] Parameter)
    {
      string adressNr = Parameter[0].ToString();
      int vorgangsart = Convert.ToInt32(Parameter[1]);
      XmlElement xmlVorgang = Parameter.Length > 2 ? Parameter[2] as XmlElement : null;
      SaveRecords();
      return WorkflowEngineNS.WorkflowEngine.BpApplicationInstance.VorgangAdd(string.Empty, adressNr, vorgangsart, xmlVorgang);
    }
    #endregion
  }
}
