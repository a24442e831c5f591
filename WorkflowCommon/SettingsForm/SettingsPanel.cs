/*
 * Base user control for settings panels. It supplies default property values read from the static
 * Settings class and the delegate types that derived panels use for their events.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WorkflowData;

namespace WorkflowCommon.SettingsForm
{
	public class SettingsPanel : System.Windows.Forms.UserControl
	{
		#region Konstruktoren
		public SettingsPanel()
		{
			InitializeComponent();
		}
		#endregion

		#region Abstrakte Eigenschaften
		/// <summary>
		/// Derived panels can override these. By default no main settings are claimed, and the
		/// login, company, client, password and working directory are read from Settings on every
		/// get.
		/// </summary>
		public virtual bool HasMainSettings{ get { return false; } }
		public virtual string BPLoginName { get { return Settings.BPLoginName; } }
		public virtual string BPCompanyName { get { return Settings.BPCompanyName; } }
		public virtual string BPClientName { get { return Settings.BPClientName; } }
		public virtual string BPPassword { get { return Settings.BPPassword; } }
		public virtual string WorkingDirectory { get { return Settings.WorkingDirectory; } }
		#endregion

		#region Eventhandler
		/// <summary>
		/// ServiceSettingsPanel declares its four events with these delegate types.
		/// </summary>
		public delegate void EnableDisableMainButtonsHandler(object sender, bool Enabled);
		public delegate void GetActualBueroPlusSettingsHandler(object sender, BueroPlusSettingsEventArgs e);
		public delegate void RestartHandler(object sender);
		public delegate void SaveSettingsHandler(object sender);
		#endregion


		#region Vom Windows Form Designer generierter Code
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is released only on a managed dispose; the base call runs in
			// both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// SettingsPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "SettingsPanel";
			this.Size = new System.Drawing.Size(508, 263);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
