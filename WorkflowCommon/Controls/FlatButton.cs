using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WorkflowCommon.Controls
{
	/// <summary>
	/// Schaltfläche der SelectionList: ein Klick wählt sie aus (CheckedState) und meldet ihren CommandName
	/// </summary>
	public class FlatButton : Button
	{
		private bool _checkedState;

		public FlatButton(IContainer container)
		{
			container.Add(this);
		}

		public string CommandName { get; set; }

		public bool CheckedState
		{
			get { return _checkedState; }
			set
			{
				_checkedState = value;
				BackColor = value ? SystemColors.ControlLight : SystemColors.ControlLightLight;
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (Parent is SelectionList selectionList)
			{
				selectionList.SelectButton(this);
			}
		}
	}
}
