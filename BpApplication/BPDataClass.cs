using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Xml;
using BraroTro;
using WorkflowData;

namespace BpApplication
{
    public class BPDataClass : IDataClass
    {

        /// <summary>
        /// Der letzte Bookmark für den Record, falls verschoben wird
        /// </summary>

        private string _aktBookmark;
        private int _aktId;

        /// <summary>
        /// Die BP-Tabelle
        /// </summary>
        protected BPDataset _dataset;


        /// <summary>
        /// Konstrukor der VP-Datenklasse
        /// </summary>
        /// <param name="Item">BP Datensatz</param>
        public BPDataClass(BPDataset Item)
        {
            _dataset = Item;
            _dataset.CurrentDataClass = this;

            ConnectionName = Item.ConnectionName;
            IsEdited = false;
            IsUpdated = false;

            _aktBookmark = _dataset.GetBookmark();      // aktuelle Position sichern
            _aktId = _dataset.GetId();
        }


        /// <summary>
        /// Den aktuellen BPDataSet-Record zurückgeben.
        /// </summary>
        public BPDataset Dataset
        {
            get => _dataset;
            set
            {
                _dataset = value;
            }
        }


        public string ConnectionName { get; set; }

        /// <summary>
        /// Liest den Inhalt des Feldes mit dem Namen FieldName als String.
        /// </summary>
        /// <param name="FieldName">Feldname in TableName</param>
        public string GetValueString(string FieldName)
        {
            return _dataset.GetValueString(FieldName);
        }

        /// <summary>
        /// Liest den Inhalt des Feldes mit dem Namen FieldName als Float.
        /// </summary>
        /// <param name="FieldName">Feldname in TableName</param>
        public double GetValueFloat(string FieldName)
        {
            return _dataset.GetValueFloat(FieldName);
        }

        /// <summary>
        /// Liest den Inhalt des Feldes mit dem Namen FieldName als Boolean.
        /// </summary>
        /// <param name="FieldName">Feldname in TableName</param>
        public bool GetValueBoolean(string FieldName)
        {
            return _dataset.GetValueBoolean(FieldName);
        }

        public decimal GetValueDecimal(string FieldName)
        {
            return _dataset.GetValueDecimal(FieldName);
        }
        /// <summary>
        /// Liest den Inhalt des Feldes mit dem Namen FieldName als Datum.
        /// </summary>
        /// <param name="FieldName">Feldname in TableName</param>
        public DateTime GetValueDateTime(string FieldName)
        {
            return _dataset.GetValueDateTime(FieldName);
        }

        /// <summary>
        /// Liest den Inhalt des Feldes mit dem Namen FieldName als Integer.
        /// </summary>
        /// <param name="FieldName">Feldname in TableName</param>
        public int GetValueInt(string FieldName)
        {
            return _dataset.GetValueInteger(FieldName);
        }


        public int GetValueInteger(string FieldName)
        {
            return _dataset.GetValueInteger(FieldName);
        }

        /// <summary>
        /// Liest den Inhalt des Feldes mit dem Namen FieldName als Variant.
        /// </summary>
        /// <param name="FieldName">Feldname in TableName</param>
        public object GetValueAsVariant(string FieldName)
        {
            return _dataset.GetValueObject(FieldName);
        }

        public object GetValue(string FieldName)
        {
            return _dataset.GetValue(FieldName);
        }


        public string GetFieldType(string FieldName)
        {
            if (FieldName.ToLower() == "globalinfo") return "String";

            if (_dataset.GetFieldInfo(FieldName).Art == BpNT.FeldDefArt.fdaBild)
            {
                return _dataset.GetFieldInfo(FieldName).FieldType;
            }

            //
            // Hack to return "Array" as field type
            //
            if (_dataset.GetFieldInfo(FieldName).FieldType == "Array")
            {
                return _dataset.GetFieldInfo(FieldName).FieldType;
            }

            return _dataset.GetFieldType(FieldName);
        }

        public bool IsNull(string FieldName)
        {
            return _dataset.IsNull(FieldName);
        }


        /// <summary>
        /// Setzt den Wert des Feldes FieldName auf Value.
        /// </summary>
        /// <param name="FieldName">Feldname in TableName</param>
        /// <param name="Value">Zu setzender Wert</param>
        public void SetValue(string FieldName, object Value)
        {
            SetValue(FieldName, Value, false);
        }


        public void SetValue(string FieldName, object Value, bool isXmlData)
        {
            string dbgTypeString = string.Empty;
            object oldBPValue = GetValue(FieldName);
            try
            {
                if (Value == null || Value == DBNull.Value)
                {
                    if (IsNull(FieldName)) return;

                    if (GetFieldType(FieldName).ContainsIgnoreCase("String"))
                        SetText(FieldName, string.Empty);
                    else
                    {
                        SetValueAsVariant(FieldName, null);
                    }

                }
                else if (!GetFieldType(FieldName).ContainsIgnoreCase("String") && Value.ToString().ToLower() == "")
                {
                    if (Value == null || Value == DBNull.Value || Value.ToString() == "")
                        if (oldBPValue == null || oldBPValue == DBNull.Value) return;

                    SetValueAsVariant(FieldName, null);
                }
                else
                {
                    dbgTypeString = _dataset.GetFieldType(FieldName);

                    switch (dbgTypeString.ToLower())
                    {
                        case "widestring":
                        case "unicodestring":
                        case "string":
                            string actValueStr = Value.ToString();
                            if (GetFieldLength(FieldName) < actValueStr.Length)
                            {
                                actValueStr = actValueStr.Substring(0, GetFieldLength(FieldName));
                            }
                            if (actValueStr == string.Empty && IsNull(FieldName)) return;
                            if (!IsNull(FieldName) && actValueStr == GetValueString(FieldName))
                            {
                                return;
                            }

                            SetValueAsString(FieldName, actValueStr);
                            break;

                        case "float":
                        case "single":
                        case "double":
                            double actValueFloat = 0;

                            if (Value.GetType() == typeof(string))
                                actValueFloat = (double)Value.ToString().GetDecimal();
                            else
                                actValueFloat = (double)Convert.ToDouble(Value);

                            if (!IsNull(FieldName) && actValueFloat == GetValueFloat(FieldName)) return;
                            SetValueAsFloat(FieldName, actValueFloat);
                            break;

                        case "word":
                        case "integer":
                            var actValueInt = Convert.ToInt32(Value);
                            if (!IsNull(FieldName) && actValueInt == GetValueInteger(FieldName)) return;

                            SetValueAsInteger(FieldName, actValueInt);
                            break;

                        case "boolean":
                            var actValueBool = true;
                            if (Value.GetType() == typeof(bool))
                                actValueBool = (bool)Value;
                            else if (Value.GetType() == typeof(string))
                                actValueBool = ((string)Value == "1" || ((string)Value).ToLower() == "true");
                            else
                                actValueBool = Convert.ToBoolean(Value);

                            if (!IsNull(FieldName) && actValueBool == GetValueBoolean(FieldName)) return;

                            SetValueAsBoolean(FieldName, actValueBool);
                            break;

                        case "currency":

                            decimal actValueDecimal = Value.ToString().GetDecimal();

                            if (!IsNull(FieldName) && actValueDecimal == GetValueDecimal(FieldName)) return;

                            SetValueAsCurrency(FieldName, actValueDecimal);
                            break;

                        case "date":
                            DateTime actValueDateTimeD = DateTime.MinValue;
                            if (isXmlData && Value.GetType() == typeof(string) && Value.ToString().Contains("-"))
                            {
                                DateTime xmlValue = XmlConvert.ToDateTime(Value.ToString(), XmlDateTimeSerializationMode.Unspecified);
                                actValueDateTimeD = xmlValue.Date;
                            }
                            else
                            {
                                DateTime actValue = Convert.ToDateTime(Value);
                                actValueDateTimeD = actValue.Date;
                            }

                            if (!IsNull(FieldName) && actValueDateTimeD == GetValueDateTime(FieldName)) return;
                            SetValueAsDateTime(FieldName, actValueDateTimeD);
                            break;

                        case "datetime":
                            DateTime actValueDateTime = DateTime.MinValue;
                            if (isXmlData && Value.GetType() == typeof(string) && Value.ToString().Contains("-"))
                            {
                                actValueDateTime = XmlConvert.ToDateTime(Value.ToString(), XmlDateTimeSerializationMode.Unspecified);
                            }
                            else
                                actValueDateTime = Convert.ToDateTime(Value);

                            if (!IsNull(FieldName) && actValueDateTime == GetValueDateTime(FieldName)) return;

                            SetValueAsDateTime(FieldName, actValueDateTime);

                            break;

                        case "blob":
                        case "info":

                            if (IsImage(FieldName))
                            {
                                if (Value == null && GetValue(FieldName) == null) return;       // nix tun

                                var valueData = Value as byte[];
                                var blobData = GetValue(FieldName) as byte[];

                                if (valueData != null && blobData != null)
                                {
                                    if (valueData.IsIdentical(blobData)) return;
                                }

                                SetValueAsVariant(FieldName, Value);


                            }
                            else
                            {
                                string actValueStrBlob = Value.ToString();

                                if (actValueStrBlob == string.Empty && IsNull(FieldName)) return;

                                if (!IsNull(FieldName) && actValueStrBlob == GetValue(FieldName).ToString()) return;

                                if (_dataset.GetFieldInfo(FieldName).FieldType == "StringList")
                                {
                                    SetText(FieldName, actValueStrBlob);
                                }
                                else
                                {
                                    SetValueAsString(FieldName, actValueStrBlob);
                                }
                            }
                            break;

                        case "variant":
                        default:

                            if ((!IsNull(FieldName) && Value == GetValue(FieldName)) || Value.Equals(GetValue(FieldName))) return;
                            // Speziallösung für Arrays
                            if (_dataset.GetFieldInfoType(FieldName) == "Array")
                            {
                                List<string> values = (List<string>)Value;
                                byte[] data = new byte[values.Count];
                                for (int i = 0; i < values.Count; i++)
                                    data[i] = Convert.ToByte(values[i]);
                                SetValueAsVariant(FieldName, data);
                            }
                            else
                            {
                                SetValueAsVariant(FieldName, Value);
                            }                            
                            
                            break;

                    }

                    // we have real changed data, so it's ok, to update
                }

                IsEdited = true;
            }
            catch (Exception e)
            {
                Utility.LogError(e, string.Format("Error in SetValue Methode: Field = {0} / Value = {1} / DataType = {2}", FieldName, Value, dbgTypeString), Utility.EventIdEnum.SetValueMethod);
                throw;
            }
        }

        /// <summary>
        /// Setzt den Wert für die Spalte TText in der dessen Inhalt in Value übergeben wird.
        /// </summary>
        /// <param name="FieldName">Feldname in TableName</param>
        /// <param name="Value">Zu setzender Wert</param>
        public void SetText(string FieldName, string Value)
        {
            if (_dataset.State != BpNT.DataSetState.dsEdit) _dataset.Edit();

            _dataset.SetText(FieldName, Value);

            IsEdited = true;
        }


        /// <summary>
        /// <para>Schreibt alle geänderten Felder in die Datenbank.</para>
        /// <para>Bitte beachten: Das aktuelle Programmdatum/userid wird eingetragen</para>
        /// </summary>
        /// <returns></returns>
        public bool Update()
        {
            return Update(string.Empty, null);
        }

        /// <summary>
        /// <para>Schreibt alle geänderten Felder in die Datenbank</para>
        /// <para>Das Problem ist, dass im Setup der Datenlayers nicht alle Programm-Info-Felder dabei sind. Deshalb ist 
        /// es sinnvoll mit den folgenden Werten zu arbeiten.</para>
        /// </summary>
        /// <param name="UserName">die ERSTBZR (für bearbeiten)</param>
        /// <param name="EditedDate">das EDIT2DAT (aktualisieren des letzten änderungsdatum auf z.B. das letzten philographie import-datum)</param>

        public bool Update(string UserName, DateTime? EditedDate = null)
        {

            if (_dataset.State == BpNT.DataSetState.dsEdit || _dataset.State == BpNT.DataSetState.dsInsert)
            {
                if (IsEdited)
                {
                    SetEditedDate(IsNew, UserName, EditedDate);

                    _dataset.Post();

                    IsEdited = false;
                    IsUpdated = true;
                    return true;
                }

                // hack: Dataset close, edit, update may have changed fields
                _dataset.Cancel();
            }

            return false;
        }


        /// <summary>
        /// <para>Setzt das Datum für den Eintrag.</para>
        /// <para>Es wird in ERSTDAT geschrieben falls IsNew TRUE ist.</para>
        /// <para>Das letzte Änderungsdatum wird auf das aktuelle Sysdatum gesetzt</para>
        /// <para>ACHTUNG, der Datensatz bleibt im EDIT-Modus und muss ggf. gepostet werden. IsEdited wird auf TRUE gesetzt.</para>
        /// </summary>
        /// <param name="IsNew">TRUE: Es ist ein neuer Eintrag in die DB</param>
        /// <param name="UserName">Wenn leer wird von der Login-Anmeldung "bpaktiv" geholt, sonst der angegebene Name</param>

        public void SetEditedDate(bool IsNew, string UserName, DateTime? EditedDate = null)
        {
            try
            {
                if (UserName == string.Empty) UserName = WorkflowData.Settings.BPLoginName;

                if (EditedDate == null) EditedDate = DateTime.Now;
                if (IsNew)
                {
                    _dataset.SetSatzDatum(EditedDate.Value, UserName, EditedDate.Value, UserName);
                }
                else
                {
                    _dataset.SetSatzDatum(_dataset.GetValueDateTime("ErstDat"), _dataset.GetValueString("ErstBzr"), EditedDate.Value, UserName);
                }
                IsEdited = true;
            }
            catch { }
        }


        /// <summary>
        /// Trägt das aktuelle Datum als Änderungsdatum ein, ohne den Datensatz auf IsEdited zu setzen.
        /// </summary>
        public void SetEditedDateWithUpdate()
        {
            Edit();
            _dataset.SetSatzDatum(_dataset.GetValueDateTime("ErstDat"), _dataset.GetValueString("ErstBzr"), DateTime.Now, WorkflowData.Settings.BPLoginName);
            _dataset.Post();
            IsEdited = false;
        }


        /// <summary>
        /// Gibt an falls der Datensatz geändert wurde.
        /// </summary>
        public bool IsEdited { get; set; }

        /// <summary>
        /// Gibt an falls der Datensatz geändert bzw. neu aufgenommen wurde.
        /// </summary>
        public bool IsUpdated { get; set; }


        /// <summary>
        /// Gibt TRUE zurück falls es sich um einen neu in die Datenbank aufzunehmenden Datensatz handelt.
        /// </summary>
        public bool IsNew
        {
            get => _dataset.State == BpNT.DataSetState.dsInsert;
        }


        /// <summary>
        /// Setzt den Modus auf dsEdit falls dieser ein anderer war.
        /// <para>WICHTIG: Die Funktion kann nicht vorzeitig wieder abgebrochen werden.</para>
        /// </summary>
        public void Edit()
        {
            _dataset.Edit();
        }


        /// <summary>
        /// <para>Sperrt den aktuellen Datensatz zum editieren.</para>
        /// <para>ACHTUNG: Bestehende Sperren auf dem Datensatz werden ignoriert, und als gesperrbar gemeldet.</para>
        /// </summary>
        /// <param name="WaitSeconds">Wie lange soll auf eine mögliche Sperre gewartet werden</param>
        /// <param name="ThrowException">TRUE: Falls Datensatz nicht gesperrt werden kann, wird eine Exception geworfen</param>
        /// <returns></returns>

        public bool Edit(int WaitSeconds, bool ThrowException)
        {
            Stopwatch x = new Stopwatch();
            x.Start();

            while (true)
            {
                try
                {
                    _dataset.EditRecord();
                    x.Stop();
                    return true;
                }
                catch (Exception e)
                {
                    if (x.Elapsed.TotalSeconds >= WaitSeconds)
                    {
                        x.Stop();
                        if (ThrowException)
                        {
                            throw (e);
                        }
                        return false;
                    }
                }
            }
        }


        /// <summary>
        /// <para>Sperrt die Tabelle dieses Datensatzes zum editieren.</para>
        /// <para>Wenn die gesamte Tabelle gesperrt ist, kann der Datensatz auch ohne
        /// Datensatzsperre editiert werden.</para> 
        /// </summary>
        /// <param name="WaitSeconds">Wie lange soll auf eine mögliche Sperre gewartet werden</param>
        /// <param name="ThrowException">Soll im Fehlerfall eine Exception geworfen werden</param>
        /// <returns></returns>

        public bool LockTable(int WaitSeconds, bool ThrowException)
        {
            Stopwatch x = new Stopwatch();
            x.Start();

            while (true)
            {
                try
                {
                    _dataset.LockTable();
                    x.Stop();
                    return true;
                }
                catch (Exception e)
                {
                    if (x.Elapsed.TotalSeconds >= WaitSeconds)
                    {
                        x.Stop();
                        if (ThrowException)
                        {
                            throw (e);
                        }
                        return false;
                    }
                }
            }
        }


        /// <summary>
        /// <para>Entsperrt die Tabelle dieses Datensatzes.</para>
        /// <para>Falls dieses Dataset ein nested Dataset ist, passiert nix.</para>
        /// </summary>

        public void UnlockTable()
        {
            if (_dataset != null && !_dataset.IsNested)
            {
                _dataset.UnlockTable();
            }
        }


        /// <summary>
        /// Gibt für das Feld FieldName den MD5-Hash-String zurück.
        /// Der MD5-Hash wird unabhängig vom in der BP-Datenbank definiertem Feldtyp UNICODESTRING als VariantType abgelegt.
        /// </summary>
        /// <param name="FieldName">Feldname in TableName</param>
        public string GetImageHash(string FieldName)
        {
            return _dataset.GetImageHash(FieldName);
        }


        /// <summary>
        /// Prüft ob es sich um ein Bild handelt
        /// </summary>
        /// <param name="FieldName">Feldname</param>
        public bool IsImage(string FieldName)
        {
            return _dataset.IsImage(FieldName);
        }

        /// <summary>
        /// Gibt TRUE zurück falls sich der Datensatz im Änderungsmodus befindet.
        /// </summary>
        public bool IsInEditMode
        {
            get => _dataset.State == BpNT.DataSetState.dsEdit || _dataset.State == BpNT.DataSetState.dsInsert;
        }

        /// <summary>
        /// Der Name der Datenstruktur
        /// </summary>
        public string TableName => _dataset.Name;

        /// <summary>
        /// Testet ob am Ende des Datensatzreihe erreicht wird
        /// </summary>
        public bool EOF => _dataset.EOF;


        /// <summary>
        /// <para>Speichert Inhalt des Feldes mit dem Namen FieldName im RichText-Format.</para>
        /// WICHTIG: Die Datensatztabelle muß im Änderungsmodus (dsEdit) sein.
        /// </summary>
        /// <param name="FieldName">Feldname in TableName</param>
        /// <param name="FileName">Dateiname mit Pfad</param>
        public void SaveRichText(string FieldName, string FileName)
        {
            BpNT.AutoRichText rtf = _dataset.GetRichText(FieldName);

            rtf.LoadFromFile(FileName, BpNT.RichTextInputFormat.rtifRTF, false, false);
            rtf.Save();
        }


        /// <summary>
        /// <para>Speichert Inhalt des Feldes mit dem Namen FieldName im Bildformat.</para>
        /// WICHTIG: Die Datensatztabelle muß im Änderungsmodus (dsEdit) sein.
        /// </summary>
        /// <param name="FieldName">Feldname in TableName</param>
        /// <param name="Pfad">Pfad der Datei (ohne '\' am Ende</param>
        /// <param name="Bildname">Name der Datei (ohne Nummern)</param>
        /// <returns></returns>
        public string SaveImage(string FieldName, string Pfad, string Bildname)
        {
            try
            {
                string Name = Pfad + "\\" + Bildname;

                BpNT.AutoImage x = _dataset.GetImage(FieldName);

                switch (x.ImageType)
                {
                    case BpNT.ImageType.itBitmap:
                        Name += ".bmp";
                        break;
                    case BpNT.ImageType.itIcon:
                        Name += ".ico";
                        break;
                    case BpNT.ImageType.itJPEG:
                        Name += ".jpg";
                        break;
                    case BpNT.ImageType.itPNG:
                        Name += ".png";
                        break;

                    case BpNT.ImageType.itLink:
                        Name = Name + Path.GetExtension(x.LinkFileName);
                        x.SaveToFile(Name);
                        return Name;

                    case BpNT.ImageType.itUnknown:
                        Name += ".jpg";
                        break;

                    default:
                        Name = string.Empty;
                        break;
                }

                if (Name.Length > 0)
                    x.SaveToFileEx(Name, x.ImageType);

                return Name;
            }
            catch (Exception e)
            {
                Utility.LogError(e, string.Format("Fehler beim Speichern des Bildes: {0}", FieldName), Utility.EventIdEnum.SaveImage);
                return string.Empty;
            }
        }


        /// <summary>
        /// <para>Lädt die Bilddatei PicFile in das Feld mit dem Namen FieldName.</para>
        /// WICHTIG: Die Datensatztabelle muß im Änderungsmodus (dsEdit) sein.
        /// </summary>
        /// <param name="FieldName">Feldname in TableName</param>
        /// <param name="PicFile">Dateiname mit Pfad</param>
        public void LoadImage(string FieldName, string PicFile)
        {
            LoadImage(FieldName, PicFile, false);
        }


        /// <summary>
        /// <para>Lädt die Bilddatei PicFile in das Feld mit dem Namen FieldName.</para>
        /// WICHTIG: Die Datensatztabelle muß im Änderungsmodus (dsEdit) sein.
        /// </summary>
        /// <param name="FieldName">Feldname in TableName</param>
        /// <param name="PicFile">Dateiname mit Pfad</param>
        public void LoadImage(string FieldName, string PicFile, bool AsLink)
        {
            if (AsLink)
            {
                _dataset.LoadImageAsLink(FieldName, PicFile);
            }
            else
            {
                _dataset.LoadImage(FieldName, PicFile);
            }
            IsEdited = true;
        }


        /// <summary>
        /// Gibt den Linknamen eines als Link geladenen Bildes zurück.
        /// </summary>
        /// <param name="FieldName">Bildfeldname</param>
        /// <returns>Lirkname als string.</returns>
        public string GetImageLink(string FieldName)
        {
            return _dataset.GetImageLink(FieldName);
        }

        /// <summary>
        /// <para>Löscht den Bildinhalt des Feldes mit dem Namen FieldName.</para>
        /// WICHTIG: Die Datensatztabelle muß im Änderungsmodus (dsEdit) sein.
        /// </summary>
        /// <param name="FieldName">Feldname in TableName</param>
        public void RemovePicture(string FieldName)
        {
            _dataset.RemovePicture(FieldName);
            IsEdited = true;
        }


        /// <summary>
        /// <para>Gibt eine Klasse vom Typ Image für das im BP-Datensatz enthaltene Bild als Feldtype Blob zurück.</para>
        /// </summary>
        /// <param name="FieldName">Feldname</param>
        /// <returns>Bild-Klasse</returns>

        public Image GetImage(string FieldName)
        {
            string imageFile = GetImageFile(FieldName);

            Image blobImage = null;

            if (imageFile != string.Empty)
            {
                MemoryStream imageStream = new MemoryStream();
                using (FileStream imageFileStream = new FileStream(imageFile, FileMode.Open, FileAccess.Read))
                {
                    imageFileStream.CopyTo(imageStream);
                }
                imageStream.Position = 0;
                blobImage = Image.FromStream(imageStream);
            }
            if (blobImage == null)
                blobImage = new Bitmap(16, 16);

            return blobImage;
        }


        /// <summary>
        /// Bilddatei aus dem BP-Datensatz holen.
        /// </summary>
        /// <param name="FieldName">Feldname</param>
        /// <returns>Dateiname mit Pfad</returns>

        public string GetImageFile(string FieldName)
        {
            Utility.DeleteTempFiles(1);

            string FileName = Path.Combine(Utility.GetTempFolder(), "PXWF_" + Guid.NewGuid().ToString("N"));

            BpNT.AutoImage x = _dataset.GetImage(FieldName);

            BpNT.ImageType imgType = x.ImageType;
            switch (x.ImageType)
            {
                case BpNT.ImageType.itBitmap:
                    FileName += ".bmp";
                    break;
                case BpNT.ImageType.itIcon:
                    FileName += ".ico";
                    break;
                case BpNT.ImageType.itJPEG:
                    FileName += ".jpg";
                    break;
                case BpNT.ImageType.itPNG:
                    FileName += ".png";
                    break;
                case BpNT.ImageType.itLink:
                    FileName += Path.GetExtension(x.LinkFileName);
                    File.Copy(x.LinkFileName, FileName);
                    break;
                case BpNT.ImageType.itUnknown:
                    FileName += ".jpg";
                    imgType = BpNT.ImageType.itJPEG;
                    break;
                default:
                    FileName = string.Empty;
                    break;
            }

            try
            {
                if (FileName != string.Empty && x.ImageType != 0)
                {
                    x.SaveToFileEx(FileName, imgType);
                }
            }
            catch (Exception e)
            {
                string msg = string.Format("Fehler beim Speichern von Bild {0} / Typ: {1}", FieldName, x.ImageType);
                Utility.LogError(e, msg, Utility.EventIdEnum.SaveImage);
                FileName = string.Empty;
            }

            // Alle alten Dateien im Format PXWF_*.* im ApplicationData-Verzeichnis löschen
            Utility.DeleteOldFiles(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + "PXWF_*.*", 120); // 120 min

            return FileName;
        }


        /// <summary>
        /// <para>Gibt einen String mit allen Feldnamen und ihren Inhalten im Format: Feldname1=Feldinhalt1;Feldname2=Feldinhalt2;...Feldnamen=Feldinhalt</para>
        /// </summary>
        public string GetInfoString()
        {
            return _dataset.GetInfoString();
        }

        public int GetId()
        {
            return _dataset.GetId();
        }

        /// <summary>
        /// Die Länge des Feld-Inhalts zurückgegeben.
        /// </summary>
        /// <param name="FieldName">Feldname in TableName</param>
        public int GetFieldLength(string FieldName)
        {
            return _dataset.GetFieldLength(FieldName);
        }


        /// <summary>
        /// Liefert bei einem Feld vom Typ IRichText den Text mit RichText-Formatierungscode.
        /// </summary>
        /// <param name="fieldName">Name des Elements aus dem der Wert gelesen werden soll.</param>
        public string GetRtfText(string fieldName)
        {
            return _dataset.GetValueRtf(fieldName);
        }


        /// <summary>
        /// Setzt einen String-Wert im BP-Dataset.
        /// </summary>
        /// <param name="FieldName">Feldname in TableName</param>
        /// <param name="Value">Zu setzender Wert</param>
        public void SetValueAsString(string FieldName, string Value)
        {
            _dataset.SetValueAsString(FieldName, Value);
        }

        /// <summary>
        /// Setzt einen Float-Wert im BP-Dataset.
        /// </summary>
        /// <param name="FieldName">Feldname in TableName</param>
        /// <param name="Value">Zu setzender Wert</param>
        public void SetValueAsFloat(string FieldName, double Value)
        {
            _dataset.SetValueAsFloat(FieldName, Value);
        }


        /// <summary>
        /// Setzt einen integer-Wert im BP-Dataset.
        /// </summary>
        /// <param name="FieldName">Feldname in TableName</param>
        /// <param name="Value">Zu setzender Wert</param>
        public void SetValueAsInteger(string FieldName, int Value)
        {
            _dataset.SetValueAsInteger(FieldName, Value);
        }

        /// <summary>
        /// Setzt einen Boolean-Wert im BP-Dataset.
        /// </summary>
        /// <param name="FieldName">Feldname in TableName</param>
        /// <param name="Value">Zu setzender Wert</param>
        public void SetValueAsBoolean(string FieldName, bool Value)
        {
            _dataset.SetValueAsBoolean(FieldName, Value);
        }

        /// <summary>
        /// Setzt einen Währungs-Wert im BP-Dataset.
        /// </summary>
        /// <param name="FieldName">Feldname in TableName</param>
        /// <param name="Value">Zu setzender Wert</param>
        public void SetValueAsCurrency(string FieldName, decimal Value)
        {
            _dataset.SetValueAsCurrency(FieldName, Value);
        }

        /// <summary>
        /// Setzt einen DateTime-Wert im BP-Dataset.
        /// </summary>
        /// <param name="FieldName">Feldname in TableName</param>
        /// <param name="Value">Zu setzender Wert</param>
        public void SetValueAsDateTime(string FieldName, DateTime Value)
        {
            _dataset.SetValueAsDateTime(FieldName, Value);
        }

        /// <summary>
        /// Setzt einen Variant-Wert im BP-Dataset.
        /// </summary>
        /// <param name="FieldName">Feldname in TableName</param>
        /// <param name="Value">Zu setzender Wert</param>
        public void SetValueAsVariant(string FieldName, object Value)
        {
            _dataset.SetValueAsVariant(FieldName, Value);
        }

        /// <summary>
        /// Setzt den Modus vom Datensatz auf Nur-Lesen falls dieser in einem anderen war.
        /// </summary>
        public void CancelEditMode()
        {
            if (IsInEditMode)
            {
                _dataset.Cancel();
            }
        }

        /// <summary>
        /// Löscht das Element aus der Datenbank
        /// </summary>
        public void Delete()
        {
            if (_dataset.IsNested)
            {
                _dataset.ParentDataset.Edit();
            }

            _dataset.Delete();

            if (_dataset.IsNested)
            {
                _dataset.ParentDataset.Post();
            }
        }


        /// <summary>
        /// Neuen Datensatz anlegen und auf das Basis-Programmfeld als IsNew TRUE setzen.
        /// WICHTIG: 1. Der Datensatz bleibt im EDIT-Modus und muss per Update beendet werden.
        /// </summary>

        public void CreateNew()
        {
            _dataset.CreateNew();
        }

        /// <summary>
        /// Setzt den aktuellen Datensatzstatus auf das über GetBookmark gespeicherte Bookmark falls dieses gesetzt wurde.
        /// </summary>
        /// <returns>TRUE: Der interne Status des Datensätze wurde erfolgreich gesetzt</returns>
        public bool SetAktRecord()
        {
            if (_aktId > -1)
            {
                return _dataset.SetPositionById(_aktId);
            }
            return _dataset.SetPositionByBookmark(_aktBookmark);
        }

    }
}
