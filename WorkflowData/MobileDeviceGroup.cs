/*
 * Holds one mobile device group: a name, a directory, a default form and a form-selection flag,
 * with strings starting empty and selection off.
 */
using System;
using System.Xml.Serialization;


namespace WorkflowData
{
    [Serializable]
	public class MobileDeviceGroup
	{
		public string Name { get; set; }
		public string Directory { get; set; }
		public string DefaultForm { get; set; }
		public bool AllowFormSelection { get; set; }


		public MobileDeviceGroup()
		{
			this.Name = string.Empty;
			this.Directory = string.Empty;
			this.DefaultForm = string.Empty;
			this.AllowFormSelection = false;
		}
	}
}
