using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;
using BraroTro;

namespace WorkflowData
{
  public class OleDbDataClass : IDisposable, IDataClass
  {

    public const string LastExecutionDateParameter = "@LastExecutionDate";

    // member variables
    private DbCommand _cmd = null;
    private DbConnection _connection = null;
    private bool _connectionDispose = false;
    private DataTable _dataTable = null; // dataset with a single datatable 
    private DbDataAdapter _dataAdapter = null;
    private DbCommandBuilder _cmdBuilder = null;

    /// <summary>
    /// Record position. Default ist 0.
    /// </summary>
    private int _position;

    // member attributes
    /// <summary>
    /// True, if at least one update operation has occurred.
    /// </summary>
    public bool IsUpdated { get; set; }

    /// <summary>
    /// Table name the data class is using.
    /// </summary>
    public string TableName { get; set; }

    public DbCommand Cmd
    {
      get { return _cmd; }
    }

    /// <summary>
    /// Initialize a new data class
    /// </summary>
    /// <param name="ConSettings">Connection setting</param>
    /// <param name="TableName">Table name</param>
    public OleDbDataClass(ConnectionSetting ConSettings, string TableName)
    {
      _connection = GetConnectionObject(ConSettings.ConnectionString);
      _connectionDispose = true;
      this.TableName = TableName;
      IsUpdated = false;
    }

    public OleDbDataClass(DbConnection ConnectionObject, string TableName)
    {
      _connection = ConnectionObject;
      _connectionDispose = false;
      this.TableName = TableName;
    }

    public OleDbDataClass(DbConnection ConnectionObject) : this(ConnectionObject, string.Empty)
    {
    }

    /// <summary>
    /// Create connection object for given connection string.
    /// Odbc if connection string starts with "Provider=MSDASQL".
    /// SqlClient if connection string starts with "Provider=SQLOLEDB".
    /// Default OleDb for all other ones.
    /// </summary>
    /// <param name="ConnectionString"></param>
    /// <returns></returns>
    public static DbConnection GetConnectionObject(string ConnectionString)
    {

      if (ConnectionString.StartsWithIgnoreCase("Provider=MSDASQL"))
      {
        string DataSource = OleDbHelper.GetPartFromConnectionString(ConnectionString, "Data Source");
        return new System.Data.Odbc.OdbcConnection(string.Format("DSN={0}", DataSource ));
      }
      else if (ConnectionString.StartsWithIgnoreCase("Provider=SQLOLEDB"))
      {
        //remove the Provider=SQLOLEDB.1; from ConnectionString
        return new System.Data.SqlClient.SqlConnection( ConnectionString.Replace("Provider=SQLOLEDB.1;",string.Empty).Replace("Provider=SQLOLEDB;",string.Empty));
      }

      else
        return new OleDbConnection(ConnectionString);
    }

    /// <summary>
    /// Get connection object
    /// </summary>
    /// <returns></returns>
    public DbConnection GetConnection()
    {
      return _connection;
    }

    /// <summary>
    /// Free all ressrouces.
    /// </summary>
    public void Dispose()
    {
      // dispose old connection 
      if (_connection != null)
      {
        if (_connection.State == ConnectionState.Open)
        {
          _connection.Close();
        }
       
        if (_connectionDispose)
        {
          _connection.Dispose();
        }
      }

      // dispose datatable
      if (_dataTable != null)
      {
        _dataTable.Dispose();
      }

      // dispose dataadapter
      if (_dataAdapter != null)
      {
        _dataAdapter.Dispose();
      }

      // dispose command builder
      if (_cmdBuilder != null)
      {
        _cmdBuilder.Dispose();
      }

      // dispose command object
      if (_cmd != null)
      {
        _cmd.Parameters.Clear();
        _cmd.Dispose();
      }

    }

    /// <summary>
    /// Load dataset from given sql string.
    /// </summary>
    /// <param name="sql">SQL statement</param>
    public void LoadDataset(string sql, int commandTimeout = 600)
    {
      // Set Connection
      _connection.Open();

      try
      {
        // use existing cmd or create new one
        if (_cmd == null) _cmd = CreateNewCommand();

        // replace !Parameter to ?
        sql = ReplaceParameter(sql);

        // Set Command object
        _cmd.CommandText = sql;
        _cmd.Connection = _connection;
        _cmd.CommandTimeout = commandTimeout;
        switch (GetDataType())
        {
          case DataClassTypeEnum.OleDb:
            _dataAdapter = new OleDbDataAdapter((OleDbCommand)_cmd);
            _cmdBuilder = new OleDbCommandBuilder((OleDbDataAdapter)_dataAdapter);
            break;
          case DataClassTypeEnum.Odbc:
            _dataAdapter = new System.Data.Odbc.OdbcDataAdapter((System.Data.Odbc.OdbcCommand)_cmd);
            _cmdBuilder = new System.Data.Odbc.OdbcCommandBuilder((System.Data.Odbc.OdbcDataAdapter)_dataAdapter);
            break;
          case DataClassTypeEnum.SqlServer:
            _dataAdapter = new System.Data.SqlClient.SqlDataAdapter((System.Data.SqlClient.SqlCommand)_cmd);
            _cmdBuilder = new System.Data.SqlClient.SqlCommandBuilder((System.Data.SqlClient.SqlDataAdapter)_dataAdapter);
            break;
        }

        // Fill Dataset
        _dataTable = new DataTable();

        if (sql.StartsWithIgnoreCase("select"))
        {
          // Fill dataset with table defintion only for select statement
          _dataAdapter.FillSchema(_dataTable, SchemaType.Source);
        }

        _dataAdapter.Fill(_dataTable);

        // Set position
        if (_dataTable.Rows.Count > 0)
        {
          _position = 0;
        }
        else
        {
          _position = -1; // EOF
        }
      }
      catch
      {
        // throw it up 
        throw;
      }
      finally
      {
        _connection.Close();
      }
    }

    /// <summary>
    /// Execute an statement that does not return a dataset or a value.
    /// </summary>
    /// <param name="sql">sql command</param>
    /// <param name="commandTimeout">Optional timeout. Default 600 seconds.</param>
    /// <returns></returns>
    public int ExecuteNoneQuery(string sql, int commandTimeout = 600)
    {
      // Set Connection
      _connection.Open();

      try
      {
        // use existing cmd or create new one
        if (_cmd == null) _cmd = CreateNewCommand();

        // replace !Parameter to ?
        sql = ReplaceParameter(sql);

        // Set Command object
        _cmd.CommandText = sql;
        _cmd.Connection = _connection;
        _cmd.CommandTimeout = commandTimeout;

        // call ExecuteNoneQuery
        return _cmd.ExecuteNonQuery();
      }
      catch
      {
        // throw it up 
        throw;
      }
      finally
      {
        _connection.Close();
      }
    }

    /// <summary>
    /// Execute an statement which returns a single scalar value.
    /// </summary>
    /// <param name="sql">sql command</param>
    /// <param name="commandTimeout">Optional timeout. Default 600 seconds.</param>
    /// <returns></returns>
    public object ExecuteScalar(string sql, int commandTimeout = 600)
    {
      // Set Connection
      _connection.Open();

      try
      {
        // use existing cmd or create new one
        if (_cmd == null) _cmd = CreateNewCommand();

        // replace !Parameter to ?
        sql = ReplaceParameter(sql);

        // Set Command object
        _cmd.CommandText = sql;
        _cmd.Connection = _connection;
        _cmd.CommandTimeout = commandTimeout;

        // call ExecuteScalar
        return _cmd.ExecuteScalar();
      }
      catch
      {
        // throw it up 
        throw;
      }
      finally
      {
        _connection.Close();
      }
    }

    /// <summary>
    /// Create a new `DbCommand` object based on the connection type.
    /// Throws `NotSupportedException` if the connection type is not supported.
    /// </summary>
    /// <returns>`DbCommand`</returns>
    private DbCommand CreateNewCommand()
    {
      switch (GetDataType())
      {
        case DataClassTypeEnum.OleDb:
          return new OleDbCommand();
        case DataClassTypeEnum.Odbc:
          return new System.Data.Odbc.OdbcCommand();
        case DataClassTypeEnum.SqlServer:
          return new System.Data.SqlClient.SqlCommand();
      }
      throw new NotSupportedException();
    }

    /// <summary>
    /// Replaces the SQL parameters with the generic ODBC parameter "?".
    /// </summary>
    /// <param name="sql">`string`</param>
    /// <returns>`string`</returns>
    private string ReplaceParameter(string sql)
    {
      switch (GetDataType())
      {
        case DataClassTypeEnum.OleDb:
          foreach (System.Data.OleDb.OleDbParameter op in _cmd.Parameters)
          {
            sql = System.Text.RegularExpressions.Regex.Replace(sql, op.ParameterName + @"\b", "?");
          }
          break;
        case DataClassTypeEnum.Odbc:
          foreach (System.Data.Odbc.OdbcParameter op in _cmd.Parameters)
          {
            sql = System.Text.RegularExpressions.Regex.Replace(sql, op.ParameterName + @"\b", "?");
          }
          break;
      }
      return sql;
    }

    /// <summary>
    /// Get the data type from the connection.
    /// Throws `NotSupportedException` if the connection type is not supported.
    /// </summary>
    /// <returns>`DataClassTypeEnum`</returns>
    private DataClassTypeEnum GetDataType()
    {
      if (_connection.GetType() == typeof(OleDbConnection))
        return DataClassTypeEnum.OleDb;

      if (_connection.GetType() == typeof(System.Data.SqlClient.SqlConnection))
        return DataClassTypeEnum.SqlServer;

      if (_connection.GetType() == typeof(System.Data.Odbc.OdbcConnection))
        return DataClassTypeEnum.Odbc;

      throw new NotSupportedException();
    }

    public bool Update()
    {
      _connection.Open();
      try
      {
        _dataAdapter.ContinueUpdateOnError = false;

        int rowsupdated = _dataAdapter.Update(_dataTable);

        if (rowsupdated > 0)
        {
          IsUpdated = true;
        }

        _dataTable.AcceptChanges();

        return IsUpdated;
      }
      catch
      {
        // throw it up 
        throw;
      }
      finally
      {
        _connection.Close();
      }
    }

    /// <summary>
    /// Cancel editing.
    /// </summary>
    public void CancelEditMode()
    {
      _dataTable.RejectChanges(); // undo changes
    }

    /// <summary>
    /// Delete the record at the current recordset position.
    /// </summary>
    public void Delete()
    {
      _dataTable.Rows[_position].Delete();
    }


    /// <summary>
    /// True, if at least one editing operation has occurred.
    /// </summary>
    public bool HasChanges
    {
      get
      {
        if (_dataTable.GetChanges(DataRowState.Modified) != null)
        {
          if (_dataTable.GetChanges(DataRowState.Modified).Rows.Count > 0) return true;
        }

        if (_dataTable.GetChanges(DataRowState.Added) != null)
        {
          if (_dataTable.GetChanges(DataRowState.Added).Rows.Count > 0) return true;
        }

        return false;
      }
    }

    /// <summary>
    /// Goes to the next record.
    /// </summary>
    public bool FetchNext()
    {
      if (_position < _dataTable.Rows.Count)
      {
        _position = _position + 1; // next position
      }

      return this.EOF;
    }

    /// <summary>
    /// Go to the previous record.
    /// </summary>
    /// <returns></returns>
    public bool FetchPrevious()
    {
      if (_position >= 0)
      {
        _position = _position - 1; // previous position
      }
      return this.EOF;
    }

    /// <summary>
    /// Goes to the first record.
    /// </summary>
    /// <returns>True, if the recordset has no current record.</returns>
    public bool FetchFirst()
    {
      if (_dataTable.Rows.Count > 0)
      {
        _position = 0; // first position
      }
      else
      {
        _position = -1; // EOF
      }

      return this.EOF;
    }

    /// <summary>
    /// Goes to the last record.
    /// </summary>
    /// <returns>True, if the recordset has no current record.</returns>
    public bool FetchLast()
    {
      if (_dataTable.Rows.Count > 0)
      {
        _position = _dataTable.Rows.Count - 1; // last position
      }
      else
      {
        _position = -1; // EOF
      }

      return this.EOF;
    }

    /// <summary>
    /// Pointer of the recordset at the end of the recordset.
    /// </summary>
    public bool EOF
    {
      get
      {
        if (_dataTable == null || _dataTable.Rows.Count == 0) return true;
        if (_position >= _dataTable.Rows.Count) return true;
        if (_position == -1) return true;
        return false;
      }
    }

    /// <summary>
    /// Number of records
    /// </summary>
    public int Count
    {
      get
      {
        if (_dataTable == null) return 0;

        return _dataTable.Rows.Count;
      }
    }

    /// <summary>
    /// Columns is an image
    /// </summary>
    /// <param name="FieldName"></param>
    /// <returns></returns>
    public bool IsImage(string FieldName)
    {
      return false;
    }

    /// <summary>
    /// Get Image of the field at the current recordset position
    /// </summary>
    /// <param name="FieldName">Name of the field</param>
    /// <returns></returns>
    public Image GetImage(string FieldName)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Create a image file of the field at the current recordset position.
    /// </summary>
    /// <param name="FieldName">Name of the field</param>
    /// <returns>Full path to the image file</returns>
    public string GetImageFile(string FieldName)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// calculate a hash of the field.
    /// Use this value to check quickly if the image is really different.
    /// </summary>
    /// <param name="FieldName">Name of the field.</param>
    /// <returns></returns>
    public string GetImageHash(string FieldName)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Get Value of the field at the current recordset position
    /// </summary>
    /// <param name="FieldName">Name of the field</param>
    /// <returns></returns>
    public object GetValue(string FieldName)
    {
      if (this.EOF) return null;

      object obj = _dataTable.Rows[_position][FieldName];
      if (obj == DBNull.Value)
      {
        return null;
      }
      else
      {
        return obj;
      }
    }

    /// <summary>
    /// Get Value of the field at the current recordset position
    /// </summary>
    /// <param name="FieldName">Name of the field</param>
    /// <returns></returns>
    public string GetValueString(string FieldName)
    {
      object obj = this.GetValue(FieldName);
      if (obj == null)
      {
        return string.Empty;
      }
      else
      {
        return obj.ToString();
      }
    }

    /// <summary>
    /// Get RTF Value of the field at the current recordset position
    /// </summary>
    /// <param name="FieldName">Name of the field</param>
    /// <returns></returns>
    public string GetRtfText(string FieldName)
    {
      return this.GetValueString(FieldName);
    }

    /// <summary>
    /// Get Value of the field at the current recordset position
    /// </summary>
    /// <param name="FieldName">Name of the field</param>
    /// <returns></returns> 
    public int GetValueInt(string FieldName)
    {
      object obj = this.GetValue(FieldName);
      if (obj == null)
      {
        return 0;
      }
      else
      {
        return Convert.ToInt32(obj);
      }
    }

    /// <summary>
    /// Get Value of the field at the current recordset position
    /// </summary>
    /// <param name="FieldName">Name of the field</param>
    /// <returns></returns>
    public decimal GetValueDecimal(string FieldName)
    {
      object obj = this.GetValue(FieldName);
      if (obj == null)
      {
        return 0M;
      }
      else
      {
        return obj.ToString().GetDecimal();
      }
    }

    /// <summary>
    /// Get Value of the field at the current recordset position
    /// </summary>
    /// <param name="FieldName">Name of the field</param>
    /// <returns></returns>
    public DateTime GetValueDateTime(string FieldName)
    {
      object obj = this.GetValue(FieldName);
      if (obj == null)
      {
        return DateTime.MinValue;
      }
      else
      {
        return Convert.ToDateTime(obj);
      }
    }

    /// <summary>
    /// Get Value of the field at the current recordset position
    /// </summary>
    /// <param name="FieldName">Name of the field</param>
    /// <returns></returns>
    public bool GetValueBoolean(string FieldName)
    {
      object obj = this.GetValue(FieldName);
      if (obj == null)
      {
        return false;
      }
      else
      {
        return (bool)obj;
      }
    }

    /// <summary>
    /// Check if the field contains null.
    /// </summary>
    /// <param name="FieldName">Name of the field</param>
    /// <returns></returns>
    public bool IsNull(string FieldName)
    {
      return (this.GetValue(FieldName) == null);
    }

    /// <summary>
    /// Set Value of the field at the current recordset position
    /// </summary>
    /// <param name="FieldName">Name of the field</param>
    /// <param name="Value">Value to set</param>
    public void SetValue(string FieldName, object Value)
    {
      if (this.GetValue(FieldName) == null && Value == null)
      {
        return;
      }

      if (this.GetValue(FieldName) == null || Value == null)
      {
        _dataTable.Rows[_position][FieldName] = Value;
        return;
      }

      if (!this.GetValue(FieldName).Equals(Value) &&
        !this.GetValue(FieldName).ToString().Equals(Value.ToString()))
      {
        _dataTable.Rows[_position][FieldName] = Value;
      }
    }

    /// <summary>
    /// Add a new record.<br/>
    /// This method locates always at the end of the recordset.
    /// </summary>
    public void AddNewRecord()
    {
      DataRow newRow;

      newRow = _dataTable.NewRow();

      // not allow dbnull
      foreach (DataColumn dc in _dataTable.Columns)
      {
        if (!dc.AllowDBNull)
        {
          switch (dc.DataType.Name.ToLower())
          {
            case "string":
              newRow[dc] = String.Empty; break;
            case "long":
            case "int16":
            case "int32":
            case "int64":
              newRow[dc] = (Int32)0; break;
            case "datetimeoffset":
              newRow[dc] = DateTimeOffset.Now; break;
            case "datetime":
              newRow[dc] = DateTime.Now; break;
            case "timespan":
              newRow[dc] = TimeSpan.FromHours(0); break;
            case "date":
              newRow[dc] = DateTime.Now.Date; break;
            case "guid":
              newRow[dc] = Guid.NewGuid(); break;
            case "decimal":
              newRow[dc] = (decimal)0; break;
            case "float":
              newRow[dc] = (float)0; break;
            case "single":
              newRow[dc] = (Single)0; break;
            case "double":
              newRow[dc] = (double)0; break;
            case "byte[]":
              newRow[dc] = new byte[0]; break;
            case "byte":
              newRow[dc] = 0; break;
            case "boolean":
              newRow[dc] = false; break;
            case "object":
              newRow[dc] = String.Empty; break;
            default:
              throw new Exception("Unknown Data Type " + dc.DataType.Name);
          }
        }
      }

      _dataTable.Rows.Add(newRow);
      _position = _dataTable.Rows.Count - 1; // last position
    }

    /// <summary>
    /// Get underlying dataset
    /// </summary>
    /// <returns></returns>
    public DataTable GetDataset()
    {
      return _dataTable;
    }

    /// <summary>
    /// Clear all SQL Parameters
    /// </summary>
    public void SqlParameterClear()
    {
      if (_cmd == null) _cmd = CreateNewCommand();

      _cmd.Parameters.Clear();
    }

    /// <summary>
    /// Add SQL Parameter
    /// </summary>
    /// <param name="ParameterName">Parametername without @</param>
    /// <param name="Value">Value to set</param>
    public void SqlParameterAdd(string ParameterName, object Value)
    {
      switch (GetDataType())
      {
        case DataClassTypeEnum.OleDb:
          SqlParameterAddOleDb(ParameterName, Value);
          break;
        case DataClassTypeEnum.Odbc:
          SqlParameterAddOdbc(ParameterName, Value);
          break;
        case DataClassTypeEnum.SqlServer:
          SqlParameterAddSqlServer(ParameterName, Value);
          break;
      }
    }

    private void SqlParameterAddSqlServer(string ParameterName, object Value)
    {
      if (_cmd == null) _cmd = CreateNewCommand();

      System.Data.SqlClient.SqlCommand mysqlCmd = (System.Data.SqlClient.SqlCommand)_cmd;
      if (Value != null)
      {
        mysqlCmd.Parameters.AddWithValue(ParameterName, Value);
      }
      else
      {
        mysqlCmd.Parameters.AddWithValue(ParameterName, DBNull.Value);
      }
    }

    private void SqlParameterAddOleDb(string ParameterName, object Value)
    {
      if (_cmd == null) _cmd = CreateNewCommand();

      OleDbCommand cmd = (OleDbCommand)_cmd;

      // DBNull Value
      if (Value == null || Value == DBNull.Value)
      {
        cmd.Parameters.AddWithValue(ParameterName, DBNull.Value);
        return;
      }

      // Set parameter datatype explicitly
      switch (Value.GetType().Name)
      {
        case "DateTime": // Datetime
          cmd.Parameters.Add(ParameterName, OleDbType.Date);
          cmd.Parameters[ParameterName].Value = Value;
          break;
        case "Int16": // Short
        case "Int32": // Integer
          cmd.Parameters.Add(ParameterName, OleDbType.Integer);
          cmd.Parameters[ParameterName].Value = Value;
          break;
        case "String": // String
          cmd.Parameters.Add(ParameterName, OleDbType.VarChar, Value.ToString().Length);
          cmd.Parameters[ParameterName].Value = Value;
          break;
        case "Decimal": // Decimal must specify the scale
          string txt = Value.ToString();
          txt = txt.Replace(',', '.');
          int posDec = txt.IndexOf('.');
          if (posDec < 0) posDec = txt.Length - 1;

          cmd.Parameters.Add(ParameterName, OleDbType.Decimal, txt.Length - 1);
          cmd.Parameters[ParameterName].Scale = (byte)(txt.Length - posDec - 1);
          cmd.Parameters[ParameterName].Value = Value;
          break;
        case "Guid": // GUID
          cmd.Parameters.Add(ParameterName, OleDbType.Guid);
          cmd.Parameters[ParameterName].Value = Value;
          break;
        case "Boolean":
          cmd.Parameters.Add(ParameterName, OleDbType.Boolean);
          cmd.Parameters[ParameterName].Value = Value;
          break;
        default:
          // others not yet supported
          cmd.Parameters.AddWithValue(ParameterName, Value);
          break;
      }
    }

    private void SqlParameterAddOdbc(string ParameterName, object Value)
    {
      if (_cmd == null) _cmd = new System.Data.Odbc.OdbcCommand();

      System.Data.Odbc.OdbcCommand cmd = (System.Data.Odbc.OdbcCommand)_cmd;

      // DBNull Value
      if (Value == null || Value == DBNull.Value)
      {
        cmd.Parameters.AddWithValue(ParameterName, DBNull.Value);
        return;
      }

      // Set parameter datatype explicitly
      switch (Value.GetType().Name)
      {
        case "DateTime": // Datetime
          cmd.Parameters.Add(ParameterName, System.Data.Odbc.OdbcType.DateTime);
          cmd.Parameters[ParameterName].Value = Value;
          break;
        case "Int16": // Short
        case "Int32": // Integer
          cmd.Parameters.Add(ParameterName, System.Data.Odbc.OdbcType.Int);
          cmd.Parameters[ParameterName].Value = Value;
          break;
        case "String": // String
          cmd.Parameters.Add(ParameterName, System.Data.Odbc.OdbcType.VarChar, Value.ToString().Length);
          cmd.Parameters[ParameterName].Value = Value;
          break;
        case "Decimal": // Decimal must specify the scale
          string txt = Value.ToString();
          txt = txt.Replace(',', '.');
          int posDec = txt.IndexOf('.');
          if (posDec < 0) posDec = txt.Length - 1;

          cmd.Parameters.Add(ParameterName, System.Data.Odbc.OdbcType.Decimal, txt.Length - 1);
          cmd.Parameters[ParameterName].Scale = (byte)(txt.Length - posDec - 1);
          cmd.Parameters[ParameterName].Value = Value;
          break;
        case "Guid": // GUID
          cmd.Parameters.Add(ParameterName, System.Data.Odbc.OdbcType.UniqueIdentifier);
          cmd.Parameters[ParameterName].Value = Value;
          break;
        case "Boolean":
          cmd.Parameters.Add(ParameterName, System.Data.Odbc.OdbcType.Bit);
          cmd.Parameters[ParameterName].Value = Value;
          break;
        default:
          // others not yet supported
          cmd.Parameters.AddWithValue(ParameterName, Value);
          break;
      }
    }

    /// <summary>
    /// Get record info
    /// </summary>
    /// <returns></returns>
    public string GetRecordInfo()
    {
      if (EOF || _dataTable.Columns.Count == 0) return "no record";

      return $"{_dataTable.Columns[0]} = {_dataTable.Rows[_position][0]}";
    }

    /// <summary>
    /// Get field datatype
    /// </summary>
    /// <param name="field"></param>
    /// <returns></returns>
    public string GetFieldType(string field)
    {
      return _dataTable.Columns[field].DataType.Name;
    }

    /// <summary>
    /// Get underlying datatable
    /// </summary>
    /// <returns></returns>
    public DataTable GetDataTable()
    {
      return this._dataTable;
    }

    /// <summary>
    /// Get underlying datatable with specific fieldlist.
    /// Returns a copy of a datatable with all rows but only specific column.<br/>
    /// As a note: the primary key fields are always added.
    /// </summary>
    /// <returns></returns>
    public DataTable GetDataTable(string[] fieldList)
    {
      if (fieldList == null || fieldList.Length == 0) return this._dataTable;

      var DT = this._dataTable.Copy(); // make a copy

      // remove column what is not on fieldlist
      foreach (DataColumn col in this._dataTable.Columns)
      {
        if (!fieldList.Contains(col.ColumnName, StringComparer.InvariantCultureIgnoreCase))
        {
          if (DT.PrimaryKey.FirstOrDefault(x => x.ColumnName == col.ColumnName) == null)
          {
            // Primary not contain -> remove
            DT.Columns.Remove(col.ColumnName);
          }
        }
      }

      // order column
      int i = 0;
      foreach (string fld in fieldList)
      {
        if (DT.Columns.Contains(fld))
        {
          DT.Columns[fld].SetOrdinal(i);
          i++;
        }
      }

      return DT;
    }

    /// <summary>
    /// Type of the underlying connection.
    /// </summary>
    private enum DataClassTypeEnum
    {
      Odbc = 0,
      OleDb = 1,
      SqlServer = 2
    }
  }
}
