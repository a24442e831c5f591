/*
 * Loads and saves the list of mobile device groups as XML at the path from Settings, and makes
 * sure the loaded list contains a group named "Default". A missing file or an empty filename gives
 * an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using BraroTro;

namespace WorkflowData
{
	public class MobileDeviceGroupList : List<MobileDeviceGroup>
	{
		public static MobileDeviceGroupList LoadData()
		{
			MobileDeviceGroupList g;

			string filename = Settings.GetMobileDeviceGroupListFilename();

			if (filename != String.Empty
				&& File.Exists(filename))
			{
                g = (MobileDeviceGroupList)Utility.LoadXML(filename, typeof(MobileDeviceGroupList));
            }
			else
			{
				g = new MobileDeviceGroupList();
			}

			// Default-Group automatisch hinzufügen
			if (g.FirstOrDefault(x => x.Name == "Default") == null)
			{
				// The Default group is added only to the list in memory; it reaches the file on a
				// later SaveDeviceList call with this list.
				g.Add(new MobileDeviceGroup { Name = "Default", Directory = string.Empty });
			}

			return g;
		}


		public static void SaveDeviceList(MobileDeviceGroupList groups)
		{
			string filename = Settings.GetMobileDeviceGroupListFilename();

			if (filename != String.Empty)
			{
                Utility.SaveXML(filename, groups);
			}
		}
	}
}
