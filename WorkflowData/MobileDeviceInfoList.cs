/*
 * Keeps the device list in an XML file whose path comes from Settings. Each public method holds
 * Settings.mobileDeviceListLock while it reads the file, changes the freshly loaded list and
 * writes it back. The Intern methods do the file work without locking, and in this class they are
 * called only inside that lock. A missing file or an empty filename gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using BraroTro;

namespace WorkflowData
{
	[Serializable]
	public class MobileDeviceInfoList : List<MobileDeviceInfo>
	{

		private static MobileDeviceInfoList LoadDeviceListIntern()
		{

			MobileDeviceInfoList d;

			string filename = Settings.GetMobileDeviceListFilename();

			if (filename != String.Empty 
				&& File.Exists(filename))
			{
                d = (MobileDeviceInfoList)Utility.LoadXML(filename, typeof(MobileDeviceInfoList));
            }
			else
			{
				d = new MobileDeviceInfoList();
			}

			return d;
		}

		private static void SaveDeviceListIntern(MobileDeviceInfoList deviceList)
		{
			string filename = Settings.GetMobileDeviceListFilename();

			if (filename != String.Empty)
			{
				Utility.SaveXML(filename, deviceList);
			}
		}


		/// <summary>
		/// Creates an entry if the id is new. It then records the version and the current time as
		/// the last call for the device, whether new or known, and saves the list.
		/// </summary>
		public static void AddDeviceId(string deviceId, string version)
		{
			lock (Settings.mobileDeviceListLock)
			{
				MobileDeviceInfoList deviceList = LoadDeviceListIntern();

				MobileDeviceInfo device = deviceList.FirstOrDefault(x => x.DeviceId == deviceId);

				if (device == null)
				{
					device = new MobileDeviceInfo(deviceId);
					deviceList.Add(device);
				}

				device.Version = version;
				device.DateLastCall = DateTime.Now;

				MobileDeviceInfoList.SaveDeviceListIntern(deviceList);
			}
		}


		public static MobileDeviceInfoList LoadDeviceList()
		{
			lock (Settings.mobileDeviceListLock)
			{
				return MobileDeviceInfoList.LoadDeviceListIntern();
			}
		}


		/// <summary>
		/// Merges rather than replaces. Devices absent from deviceList stay in the file, known ids
		/// are updated through Refresh, and unknown ids are appended. The file is written only if
		/// something changed.
		/// </summary>
		public static void SaveDeviceList(MobileDeviceInfoList deviceList)
		{
			lock (Settings.mobileDeviceListLock)
			{
				MobileDeviceInfoList oldList = MobileDeviceInfoList.LoadDeviceListIntern();
				bool refreshFile = false;

				foreach (MobileDeviceInfo device in deviceList)
				{
					MobileDeviceInfo oldDevice = oldList.FirstOrDefault(x => x.DeviceId == device.DeviceId);

					if (oldDevice != null)
					{
						if (oldDevice.Refresh(device))
						{
							refreshFile = true;
						}
					}
					else
					{
						oldList.Add(device);
						refreshFile = true;
					}

				}

				if (refreshFile)
				{
					MobileDeviceInfoList.SaveDeviceListIntern(oldList);
				}
			}
		}


		public static void DeleteDevice(MobileDeviceInfo device)
		{
			lock (Settings.mobileDeviceListLock)
			{
				MobileDeviceInfoList oldList = MobileDeviceInfoList.LoadDeviceListIntern();

				MobileDeviceInfo oldDevice = oldList.FirstOrDefault(x => x.DeviceId == device.DeviceId);


				// If the id is not found, oldDevice is null, Remove returns false, and the
				// unchanged list is still written.
				oldList.Remove(oldDevice);

				MobileDeviceInfoList.SaveDeviceListIntern(oldList);
			}
		}
	}
}
