namespace WorkflowCommon.SettingsForm
{
	/// <summary>
	/// Panel contract for the main form, which subscribes to its events and calls LoadSettings and
	/// WriteSettings.
	/// </summary>
	public interface ISettingsPanel
	{
		/// <summary>
		/// Enable / Disables Buttons on main form
		/// </summary>
		event SettingsPanel.EnableDisableMainButtonsHandler EnableDisableMainButtons;
		/// <summary>
		/// callback to main form, to execute actual settings
		/// </summary>
		event SettingsPanel.GetActualBueroPlusSettingsHandler GetActualBueroPlusSettings;
		event SettingsPanel.RestartHandler Restart;
		event SettingsPanel.SaveSettingsHandler SaveAllSettings;

		bool PerformRestart { get; set; }

		void LoadSettings();
		void WriteSettings();
	}
}
