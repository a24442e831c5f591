using BraroTro;
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.Dynamic;
using System.IO;


namespace WorkflowData
{
    /// <summary>
    /// Die Klasse enthï¿½lt die Daten zur Connection an die Source DB
    /// </summary>
    public class ConnectionSetting
    {
        #region public properties

        /// <summary>
        /// Connection Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// DB Connection int den Workflow
        /// </summary>
        public ConnectionType ConnectionType { get; set; }

        /// <summary>
        /// Connection Information
        /// </summary>
        /// <seealso cref="ConnectionStringDisp"/> 
        public string ConnectionString { get; set; }

        /// <summary>
        /// Connection String wird ohne Paswort Angezeigt
        /// </summary>
        public string ConnectionStringDisp
        {
            get
            {
                switch (this.ConnectionType)
                {
                    case ConnectionType.OLEDB:

                        if (!this.ConnectionString.ContainsIgnoreCase("Password="))
                        {
                            return this.ConnectionString;
                        }

                        string[] strings = this.ConnectionString.Split(";");
                        string ret = string.Empty;

                        foreach(string s in strings)
                        {
                            if (!s.ContainsIgnoreCase("Password="))
                            {
                                if (ret != string.Empty)
                                {
                                    ret += ";";
                                }
                                ret += s;
                            }
                        }

                        return ret;

                    default:

                        string server = string.Empty;

                        if (this.ConnectionString != string.Empty)
                        {
                            string[] parts = this.ConnectionString.Split('|');
                            if (parts.Length >= 4)
                            {
                                server = parts[0] + "/" + parts[3];
                            }
                        }
                        return server;
                }
            }
        }

        /// <summary>
        /// Zeit Info wann letzte ï¿½nderungen an der Tabellendefinition vorgenommen wurden (liest File-DatumÂ´s aus)
        /// </summary>
        public string TableDefInfo
        {
            get
            {
                string file = this.GetFilenameTableDef();

                if (File.Exists(file))
                {
                    return File.GetLastWriteTime(file).ToString("dd.MM.yyyy HH:mm");
                }
                else
                {
                    return "nicht vorhanden";
                }
            }
        }

        /// <summary>
        /// Anzeigename fï¿½r den DB Connection Typ
        /// </summary>
        public string ConnectionTypeDisp
        {
            get
            {
                switch (this.ConnectionType)
                {
                    case ConnectionType.OLEDB:
                        return "DB";
                    case ConnectionType.BueroPlus:
                        return "Büro+";
                }

                return "unknown";
            }
        }

        #endregion


        #region public functions


        /// <summary>
        /// String wird nur bei der UI Anzeige verwendet
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.Name;
        }


        /// <summary>
        /// Fï¿½hrt ein NonQuery durch
        /// ACHTUNG!!! Die Type der Db-Connection muss OLEDB sein, ansonsten wird eine Exception ausgelöst
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public int ExecuteNoneQuery(string sql)
        {
            if (this.ConnectionType != ConnectionType.OLEDB)
            {
                throw new NotImplementedException("ExecuteNoneQuery ist nur für OLEDB Connection möglich");
            }

            OleDbConnection conn = new OleDbConnection(this.ConnectionString);
            OleDbCommand cmd = new OleDbCommand(sql, conn);

            conn.Open();

            try
            {
                return cmd.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }
            finally
            {
                conn.Close();
            }
        }


        /// <summary>
        /// Fï¿½hrt ein ExecuteScalar durch
        /// ACHTUNG!!! Die Type der Db-Connection muss OLEDB sein, ansonsten wird eine Exception ausgelöst
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public object ExecuteScalar(string sql)
        {
            if (this.ConnectionType != ConnectionType.OLEDB)
            {
                throw new NotImplementedException("ExecuteScalar ist nur für OLEDB Connection möglich");
            }

            OleDbConnection conn = new OleDbConnection(this.ConnectionString);
            OleDbCommand cmd = new OleDbCommand(sql, conn);

            conn.Open();

            try
            {
                return cmd.ExecuteScalar();
            }
            catch
            {
                throw;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Gibt den Dataeinamen fï¿½r das Tabellendefinition zurï¿½ck
        /// -- Tables_{Name}.xml
        /// </summary>
        /// <returns>Leerstring wenn keine Process oder Connection Name vorhanden ist</returns>
        public string GetFilenameTableDef()
        {
            if (this.Name == string.Empty)
            {
                return string.Empty;
            }

            string strFile = string.Format("tables_{0}.xml", this.Name);
            strFile = Path.Combine(Settings.WorkingDirectory, strFile);

            return strFile;
        } //EndFunc GetFilenameTableDef()

        /// <summary>
        /// Gibt die Tabellen aus der DB zurï¿½ck, wenn die Datei nicht existiert wird null zurï¿½ck gegeben
        /// </summary>
        /// <returns></returns>
        public NextTableList GetTables()
        {
            string file =  this.GetFilenameTableDef();

            if (!File.Exists(file))
            {
                return null;
            }

            return new NextTableList(file);

        } //EndFunc GetTables()

        #endregion
    } // EndClss ConnectionSetting


}
