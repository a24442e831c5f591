using System.Windows.Forms;

namespace WorkflowCommon.Controls
{
	/// <summary>
	/// Auswahlliste der Einstellungsseiten: enthält FlatButtons, der angeklickte wird markiert und gemeldet
	/// </summary>
	public class SelectionList : FlowLayoutPanel
	{
		public delegate void SelectionChangedHandler(string CommandName);
		public event SelectionChangedHandler SelectionChanged;

		internal void SelectButton(FlatButton button)
		{
			foreach (Control control in Controls)
			{
				if (control is FlatButton flatButton)
				{
					flatButton.CheckedState = flatButton == button;
				}
			}
			SelectionChanged?.Invoke(button.CommandName);
		}
	}
}
