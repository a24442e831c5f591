/*
 * Copies one record of a Büro+ table, identified by its numeric ID, through the shared application
 * instance and returns that call's integer result. Execute only maps positional parameters onto
 * the arguments of DatasetRecordCopy: the target client, the fields to exclude, the XML values,
 * whether nested datasets are copied, and a target filter index with up to two field/value pairs.
 * Every parameter after the ID is optional, and any missing one keeps the empty, null or false
 * default set here.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using BraroTro;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
  /// <summary>Kopiert einen kompletten Datensatz einer beliebigen Büro+ Tabelle</summary>
  public class RecordCopy : BaseFunction, IWorkflowFunction
  {
    #region IFunction Member

    /// <summary>Gibt die Beschreibung der Funktion zurück</summary>
    public string Description { get { return "Kopiert einen kompletten Datensatz einer beliebigen Büro+ Tabelle"; } }
    /// <summary>Gibt den Funktionsname zurück</summary>
    public string FunctionName { get { return "RecordCopy"; } }
    /// <summary>Gibt die möglichen Parameter Kombinationen zurück</summary>
    public string[] Overloads
    {
      get
      {
        return new string[] {
          "RecordCopy(\"Tabelle\", ID)",
          "RecordCopy(\"Tabelle\", ID, \"Zielmandant\")",
          "RecordCopy(\"Tabelle\", ID, \"Zielmandant\", ExcludeFields)",
          "RecordCopy(\"Tabelle\", ID, \"Zielmandant\", ExcludeFields, ValuesXml)",
          "RecordCopy(\"Tabelle\", ID, \"Zielmandant\", ExcludeFields, ValuesXml, CopyNestedDatasets)",
          "RecordCopy(\"Tabelle\", ID, \"Zielmandant\", ExcludeFields, ValuesXml, CopyNestedDatasets, \"TargetFilterIndex\", \"FilterField1\", Value1)",
          "RecordCopy(\"Tabelle\", ID, \"Zielmandant\", ExcludeFields, ValuesXml, CopyNestedDatasets, \"TargetFilterIndex\", \"FilterField1\", Value1, \"FilterField2\", Value2)",
        };
      }
    }
    /// <summary>Gibt den Datentyp des Return Wertes zurück</summary>
    public VarType ReturnType { get { return VarType.Integer; } }
    /// <summary>Gültig von - Datum um rauszufinden ab wann die Funktion erstmals in WorkflowEngine enthalten ist</summary>
    public DateTime ValidDate { get { return dateV0148; } }
    /// <summary>Konstruktor. Alle echten mögliche Parameterkombinationen hinzufügen</summary>
    public RecordCopy()
    {
      // Any count from 2 to 11 passes the check, so each trailing parameter is read only when the
      // array is long enough.
      SetMinMaxParameterCount(2, 11);
    }

    /// <summary>Führt die Funktion aus</summary>    
    public object Execute(object[] Parameter)
    {
      CheckParameterCount(Parameter);

      string connectionName = string.Empty;
      string tableName = Parameter[0].ToString();
      // A "connection:table" prefix is split off, e.g. "M2:Artikel" gives connection "M2" and
      // table "Artikel"; without a colon the connection stays empty.
      if (tableName.Contains(":"))
      {
        string[] split = tableName.Split(":");
        connectionName = split[0];
        tableName = split[1];
      }

      // Convert.ToInt32 turns a null ID into 0 and throws on text that isn't a number.
      int recordID = Convert.ToInt32(Parameter[1]);

      string targetClient = string.Empty;
      if (Parameter.Length > 2)
        targetClient = Parameter[2].ToString();

      List<string> excludeFields = null;
      // The as casts yield null for a value of any other type, so a wrongly typed exclude list or
      // XML value is passed on as null instead of raising an error.
      if (Parameter.Length > 3)
        excludeFields = Parameter[3] as List<string>;

      XmlElement recordValues = null;
      if (Parameter.Length > 4)
        recordValues = Parameter[4] as XmlElement;

      bool copyNestedDatasets = false;
      // Null or empty leaves the flag false; any other value must already be a boxed bool, because
      // the cast throws for a value such as the string "true".
      if (Parameter.Length > 5 && Parameter[5] != null && Parameter[5].ToString() != string.Empty)
        copyNestedDatasets = (bool)Parameter[5];

      string targetIndex = string.Empty;
      string targetFilterField = string.Empty;
      string targetFilterField2 = string.Empty;
      object targetFilterValue = null;
      object targetFilterValue2 = null;

      // Null filter entries are skipped, so a caller can pass null to keep the empty index or
      // field name and the null value.
      if (Parameter.Length > 6 && Parameter[6] != null)
        targetIndex = Parameter[6].ToString();

      if (Parameter.Length > 7 && Parameter[7] != null)
        targetFilterField = Parameter[7].ToString();

      if (Parameter.Length > 8 && Parameter[8] != null)
        targetFilterValue = Parameter[8];

      if (Parameter.Length > 9 && Parameter[9] != null)
        targetFilterField2 = Parameter[9].ToString();

      if (Parameter.Length > 10 && Parameter[10] != null)
        targetFilterValue2 = Parameter[10];

      return WorkflowEngineNS.WorkflowEngine.BpApplicationInstance.DatasetRecordCopy(connectionName, tableName, recordID, targetClient, excludeFields, recordValues, copyNestedDatasets, targetIndex, targetFilterField, targetFilterValue, targetFilterField2, targetFilterValue2);
    }
    #endregion
  }
}
