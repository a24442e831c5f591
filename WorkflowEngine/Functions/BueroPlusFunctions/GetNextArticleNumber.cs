using System;

using BraroTro;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
  public class GetNextArticleNumber : BaseFunction, IWorkflowFunction
  {
    #region IFunction Member

    /// <summary>Gibt den Funktionsname zurück</summary>
    public string FunctionName { get { return "GetNextArticleNumber"; } }
    /// <summary>Gibt den Datentyp des Return Wertes zurück</summary>
    public VarType ReturnType { get { return VarType.String; } }
    /// <summary>Gibt die möglichen Parameter Kombinationen zurück</summary>
    public string[] Overloads { get { return new string[] { "GetNextArticleNumber(Verbindung, Startwert)" }; } }
    /// <summary>Gibt die Beschreibung der Funktion zurück</summary>
    public string Description { get { return "Sucht die nächste freie Artikelnummer und gibt diese zurück. Ein alphanumerisches Präfix wird berücksichtigt."; } }
    /// <summary>Gültig von - Datum um rauszufinden ab wann die Funktion erstmals in WorkflowEngine enthalten ist</summary>
    public DateTime ValidDate { get { return dateV0143b; } }
    /// <summary>Konstruktor. Alle echten mögliche Parameterkombinationen hinzufügen</summary>
    public GetNextArticleNumber()
    {
      AddPossibleParameterCount(2);
    }

    /// <summary>Führt die Funktion aus</summary>    
    public object Execute(object[] Parameter)
    {
      CheckParameterCount(Parameter);

      string connectionName = GetString(Parameter[0]).ToLower();      

      string startvalue = GetString(Parameter[1]);

      return BpApplication.BPApplication.GetNextArticleNumber(connectionName, startvalue);
    }
    #endregion
  }
}
