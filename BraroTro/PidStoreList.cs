using System;
using System.Collections.Generic;

namespace BraroTro
{
    [Serializable]
    public class PidStoreList : List<PidStore>
    {
        public void Save()
        {
            string filename = PidStore.GetFilename();

            // Alle Einträge löschen, die über 1 Tag alt sind
            for (int index = Count - 1; index >= 0; index--)
            {
                if (this[index].CreationTime.GetAge().TotalDays  > 1)
                {
                    RemoveAt(index);
                }
            }

            try
            {

                Utility.SaveXML(filename, this);
                string s = $"PID Liste gespeichert: {filename}";
                foreach (PidStore pid in this)
                {
                    s += $"\r\n {pid.PID}, {pid.CreationTime}";
                }
                Utility.LogMessage(null, s, Utility.LogTypeEnum.Message, Utility.EventIdEnum.Info_Standard);
                
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, $"Fehler beim Speichern der PID Liste: {filename}", Utility.EventIdEnum.Error_Standard);
            }
        }
    }
}
