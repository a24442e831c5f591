/*
 * Loads rows of a Büro+ table into a DataTable, optionally narrowed by one to four index
 * field/value pairs on a named index. The parameter count decides the layout, and the last
 * parameter is always the comma-separated field list. When an index name is given, a filter is set
 * on the dataset first, LoadBookmarks then receives the same pairs, and finally the table is
 * converted using the trimmed field names.
 */
using System;

using BpApplication;
using System.Data;
using BraroTro;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
  /// <summary>Laded Daten aus einer Büro+ Tabelle und gibt diese als DataTable zurück.</summary>
  public class GetTableAsDataTable : BaseFunction, IWorkflowFunction
  {
    #region IFunction Member

    /// <summary>Gibt den Funktionsname zurück</summary>
    public string FunctionName { get { return "GetTableAsDataTable"; } }
    /// <summary>Gibt den Datentyp des Return Wertes zurück</summary>
    public VarType ReturnType { get { return VarType.DataTable; } }
    /// <summary>Gibt die möglichen Parameter Kombinationen zurück</summary>
    public string[] Overloads
    {
      get
      {
        return new string[] { 
          "GetTableAsDataTable(\"Tabelle\", \"Fields\")",
          "GetTableAsDataTable(\"Tabelle\", \"IndexName\", \"IndexFeld\", IndexWert, \"Fields\")", 
          "GetTableAsDataTable(\"Tabelle\", \"IndexName\", \"IndexFeld1\", IndexWert1, \"IndexFeld2\", IndexWert2, \"Fields\")", 
          "GetTableAsDataTable(\"Tabelle\", \"IndexName\", \"IndexFeld1\", IndexWert1, \"IndexFeld2\", IndexWert2, \"IndexFeld3\", IndexWert3, \"Fields\")", 
          "GetTableAsDataTable(\"Tabelle\", \"IndexName\", \"IndexFeld1\", IndexWert1, \"IndexFeld2\", IndexWert2, \"IndexFeld3\", IndexWert3, \"IndexFeld4\", IndexWert4, \"Fields\")" 
        };
      }
    }
    /// <summary>Gibt die Beschreibung der Funktion zurück</summary>
    public string Description { get { return "Ladet Daten aus einer Büro+ Tabelle und gibt diese als DataTable zurück."; } }
    /// <summary>Gültig von - Datum um rauszufinden ab wann die Funktion erstmals in WorkflowEngine enthalten ist</summary>
    public DateTime ValidDate { get { return dateV0175; } }
    /// <summary>Konstruktor. Alle echten mögliche Parameterkombinationen hinzufügen</summary>
    public GetTableAsDataTable()
    {
      // Only these exact counts pass CheckParameterCount: table and fields, then three more for
      // the index name and first pair, then two more for each further pair.
      AddPossibleParameterCount(2);
      AddPossibleParameterCount(5);
      AddPossibleParameterCount(7);
      AddPossibleParameterCount(9);
      AddPossibleParameterCount(11);
    }

    /// <summary>Führt die Funktion aus</summary>    
    public object Execute(object[] Parameter)
    {
      CheckParameterCount(Parameter);
      BpTable table = new BpTable(BpApplication.BPApplication.GetDataset(Parameter[0].ToString()));

      string fields = string.Empty;
      if(Parameter.Length == 2)
        fields = Parameter[1].ToString();

      string Index = string.Empty;
      string IndexName = string.Empty;
      string IndexName2 = string.Empty;
      string IndexName3 = string.Empty;
      string IndexName4 = string.Empty;
      object Value = null;
      object Value2 = null;
      object Value3 = null;
      object Value4 = null;

      // Each block reuses the slot that the previous block took as the field list as its next
      // index field, and moves the field list two slots further. Example with 7 parameters: the
      // index name is at 1, the pairs are at 2/3 and 4/5, and the fields are at 6.
      if (Parameter.Length > 2)
      {
        Index = Parameter[1].ToString();
        IndexName = Parameter[2].ToString();
        Value = Parameter[3];
        fields = Parameter[4].ToString();
      }

      if (Parameter.Length > 5)
      {
        IndexName2 = Parameter[4].ToString();
        Value2 = Parameter[5];
        fields = Parameter[6].ToString();
      }

      if (Parameter.Length > 7)
      {
        IndexName3 = Parameter[6].ToString();
        Value3 = Parameter[7];
        fields = Parameter[8].ToString();
      }

      if (Parameter.Length > 9)
      {
        IndexName4 = Parameter[8].ToString();
        Value4 = Parameter[9];
        fields = Parameter[10].ToString();
      }

      // Without an index name no filter is set and success stays true, so LoadBookmarks is still
      // called, with empty field names and null values.
      bool success = true;
      if (Index != string.Empty)
        success = ((BPBaseDataset)table.Dataset).SetFilter(Index, IndexName, Value, IndexName2, Value2, IndexName3, Value3, IndexName4, Value4);

      // If SetFilter reports failure, the bookmark step is skipped, but the DataTable is still
      // built from the table below.
      if (success)
        table.LoadBookmarks(IndexName, Value, IndexName2, Value2, IndexName3, Value3, IndexName4, Value4);

      // Spaces around the names are removed, so "Nr, Name" becomes "Nr" and "Name"; an empty field
      // list yields a single empty name.
      string[] Felder = fields.Split(",");
      for (int i = 0; i < Felder.Length; i++)
        Felder[i] = Felder[i].Trim();

      return table.GetDataTable(Felder);
    }
    #endregion
  }
}
