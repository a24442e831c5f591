/*
 * Describes one registered mobile device with its credentials, version, dates, lock flag and
 * group. Password holds the encrypted text, and that is what XML serialization writes. PasswordEnc
 * is the plain-text view: it encrypts on set and decrypts on get. Refresh copies edited fields
 * from another instance and reports whether anything differed.
 */
using System;
using System.Xml.Serialization;
using BraroTro;
namespace WorkflowData
{
	[Serializable]
	public class MobileDeviceInfo
	{
		public string DeviceId { get; set; }
		public string Username { get; set; }
		public string Password { get; set; }
		[XmlIgnore]
		public string PasswordEnc
		{
			get
			{
				// An empty password passes through unchanged in both directions, so an empty value
				// is never handed to EasyDecrypt or EasyEncrypt.
				if (this.Password != string.Empty)
				{
                    return Utility.EasyDecrypt(this.Password);
				}

				return this.Password;

			}
			set
			{
				if (value != string.Empty)
				{
                    this.Password = Utility.EasyEncrypt(value);
				}
				else
				{
					this.Password = value;
				}
			}
		}
		public string Version { get; set; }
		public DateTime DateCreated { get; set; }
		public DateTime DateUpdated { get; set; }
		public DateTime? DateLastCall { get; set; }
		public string Description { get; set; }
		public bool LockedOut { get; set; }
		public string Group { get; set; }
		public MobileDeviceInfo()
		{
			this.DeviceId = string.Empty;
			this.Username = string.Empty;
			this.Password = string.Empty;
			this.Version = string.Empty;
			this.Description = string.Empty;
			this.DateCreated = DateTime.Now;
			this.DateUpdated = DateTime.Now;
			this.LockedOut = false;
			this.Group = string.Empty;

		}
		public MobileDeviceInfo(string deviceId)
		 : this()
		{
			this.DeviceId = deviceId;
		}

		/// <summary>
		/// Only the editable fields are compared and copied. DeviceId, Version, DateCreated and
		/// DateLastCall stay as they are, and DateUpdated is set only when at least one field
		/// differed.
		/// </summary>
		internal bool Refresh(MobileDeviceInfo device)
		{

			if (this.Description != device.Description
				|| this.LockedOut != device.LockedOut
				|| this.Password != device.Password
				|| this.Username != device.Username
				|| this.Group != device.Group)
			{
				this.Description = device.Description;
				this.LockedOut = device.LockedOut;
				this.Password = device.Password;
				this.Username = device.Username;
				this.Group = device.Group;
				this.DateUpdated = DateTime.Now;

				return true;
			}

			return false;
		}

	}
}
