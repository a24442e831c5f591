using BraroTro;
using System.Xml.Serialization;

namespace WorkflowData
{
    /// <summary>
    /// Basisklasse fï¿½r Daten-Objekte
    /// </summary>
    public abstract class BaseData
    {
        /// <summary>
        /// Snapshot from the last MakeCopy. XmlIgnore keeps it out of the saved XML, so a freshly
        /// deserialized object has no snapshot and counts as changed.
        /// </summary>
        [XmlIgnore]
        internal object _originalData;

        #region public functions

        /// <summary>
        /// Prï¿½ft ob gegenï¿½ber der letzten Speicherung des Datenobjektes ï¿½nderungen am Objekt vorgenommen wurden
        /// </summary>
        /// <returns></returns>
        public virtual bool HasChanges()
        {
            // Wenn keine OriginalDaten vorhanden sind, dann gilt das Objekt als geändert
            if (_originalData == null)
            {
                return true;
            }

            // Prï¿½ft ob die ursprï¿½nglichen Daten mit den neuen Daten identisch sind, wenn nicht dann wurden ï¿½nderungen vorgenommen
            return !_originalData.IsIdentic(this);
        }

        /// <summary>
        /// Erstellt eine Kopie des Objektes. Damit wird das Objekt anschliessend
        /// als Unverändert angesehen
        /// </summary>
        internal void MakeCopy()
        {
            // Replaces the snapshot with a clone of the current state. HasChanges compares against
            // it until the next call.
            _originalData = this.Clone();
        }

        #endregion

    } // end of class BaseData


}
