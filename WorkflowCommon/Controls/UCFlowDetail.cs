/*
 * Builds a scrollable, top-down list of title/value rows inside flowLayoutPanel1. Each row is a
 * FlowLayoutPanel tagged with an id, and calling AddDetail again with the same id empties that row
 * and refills it. Checkbox rows act like radio buttons through CheckBox_CheckedChanged, and
 * GetCheckedOption reads back the checked caption. AddCombo places a label and drop-down straight
 * into the outer panel and passes selections on through ComboSelectionChanged. LoadPluginDetails
 * fills the control from a plugin record, showing either the current license or the free and
 * priced options.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using BraroTro;
using WorkflowEngineNS.LicenseRestService;
using WorkflowEngineNS.LicenseRestService.Model;

namespace WorkflowCommon.Controls {
	public partial class UCFlowDetail : UserControl {
	  public delegate void ComboSelectionChangedHandler(string id);

	  public event ComboSelectionChangedHandler ComboSelectionChanged;

	  public UCFlowDetail() {
		  InitializeComponent();
		  flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
	  }

	  public void Clear() {
		  flowLayoutPanel1.Controls.Clear();
	  }

	  public void AddDetail(string Title, string Text, bool SingleLine, bool AllowCopy) {
		  // The id is the title with colons removed, so "Name:" becomes "Name".
		  AddDetail(Title, Text, SingleLine, AllowCopy, Title.Replace(":", string.Empty));
	  }

	  public void AddDetail(string Title, string Text, bool SingleLine, bool AllowCopy, string id, bool checkBox = false) {
		  // A row already tagged with this id is reused and emptied. Otherwise a new row is made
		  // 25 pixels narrower than the outer panel, and a MaximumSize height of 0 leaves its
		  // height unlimited.
		  FlowLayoutPanel panel = SearchPanel(id);
		  if (panel == null) {
			  panel = new FlowLayoutPanel();
			  panel.FlowDirection = FlowDirection.LeftToRight;
			  panel.AutoSize = true;
			  panel.MaximumSize = new Size(flowLayoutPanel1.Width - 25, 0);
			  panel.AutoScroll = false;
			  panel.Tag = id;
		  } else
			  panel.Controls.Clear();
		  Control Tital = null;
		  if (!checkBox)
			  Tital = new Label();
		  else
			  Tital = new CheckBox();

		  // Only checkbox titles get the handler that keeps a single option checked.
		  switch (checkBox) {
		  case true:
		    ((CheckBox)Tital).CheckedChanged += CheckBox_CheckedChanged;
		    break;
		  }
		  Tital.AutoSize = true;
		  Tital.MaximumSize = panel.MaximumSize;
		  Tital.Font = new Font(Tital.Font, FontStyle.Bold);
		  Tital.Text = Title;
		  Control TText;
		  if (AllowCopy) {
			  TText = new TextBox();
			  ((TextBox)TText).ReadOnly = true;
			  ((TextBox)TText).BorderStyle = BorderStyle.None;
			  // The text is measured so the borderless read-only box is wide enough to show it,
			  // with 10 pixels extra width and a fixed height of 14.
			  using (Graphics g = CreateGraphics()) {
          SizeF textSize = g.MeasureString(Text, TText.Font);
				  ((TextBox)TText).Size = new Size((int)textSize.Width + 10, 14);
			  }

			  TText.Margin = new Padding(0, 0, 0, 3);
		  } else if (Text.StartsWithIgnoreCase("www") || Text.StartsWithIgnoreCase("http")) {
			  TText = new LinkLabel();
			  ((LinkLabel)TText).LinkClicked += FrmPluginSelection_LinkClicked;
      } else
			  TText = new Label();

		  TText.AutoSize = true;
		  TText.MaximumSize = panel.MaximumSize;
		  TText.Text = Text;
		  // In a multi-line row the panel switches to TopDown, so the title sits above the value
		  // and the value is indented 20 pixels.
		  if (!SingleLine) {
			  Tital.Margin = new Padding(3, 2, 0, 2);
			  TText.Margin = new Padding(20, 0, 0, 4);
			  panel.FlowDirection = FlowDirection.TopDown;
		  } else {
			  Tital.Margin = new Padding(3, 0, 0, 0);
			  TText.Margin = new Padding(0, 0, 0, 0);
		  }

		  panel.Controls.Add(Tital);
		  panel.Controls.Add(TText);
		  flowLayoutPanel1.Controls.Add(panel);
	  }

	  /// <summary>
	  /// When a box is checked, every other checkbox in any row is cleared. Unchecking returns
	  /// early, so the user can leave no option selected, and the clearing does not cascade.
	  /// </summary>
	  private void CheckBox_CheckedChanged(object sender, EventArgs e) {
		  if (!((CheckBox)sender).Checked)
			  return;
		  foreach (Control ctrl in flowLayoutPanel1.Controls) {
        if (ctrl.Controls != null) {
          foreach (var innerCtrl in ctrl.Controls) {
            CheckBox innerCheckbox = innerCtrl as CheckBox;
            if (innerCheckbox != null && !innerCheckbox.Equals(sender))
              innerCheckbox.Checked = false;
          }
        }
      }
    }

    /// <summary>
    /// Returns the caption of the first checked checkbox, or an empty string if none is checked. In
    /// LoadPluginDetails that caption is the option name, such as "Free".
    /// </summary>
    public string GetCheckedOption() {
		  foreach (Control ctrl in flowLayoutPanel1.Controls) {
        if (ctrl.Controls != null) {
          foreach (var innerCtrl in ctrl.Controls) {
            CheckBox innerCheckbox = innerCtrl as CheckBox;
            if (innerCheckbox != null && innerCheckbox.Checked)
				      return innerCheckbox.Text;
          }
        }
		  }

		  return string.Empty;
	  }

	  /// <summary>
	  /// An empty list adds nothing. The label and combo are added directly to the outer panel, not
	  /// to a tagged row.
	  /// </summary>
	  public void AddCombo(string Title, List<string> Data, string id) {
		  if (Data.Count == 0)
			  return;
		  FlowLayoutPanel panel = new FlowLayoutPanel();
		  panel.FlowDirection = FlowDirection.LeftToRight;
		  panel.AutoSize = true;
		  panel.MaximumSize = new Size(flowLayoutPanel1.Width - 20, 0);
		  panel.AutoScroll = false;
		  panel.Tag = id;

		  Label Tital = new Label();
		  Tital.AutoSize = true;
		  Tital.MaximumSize = panel.MaximumSize;
		  Tital.Font = new Font(Tital.Font, FontStyle.Bold);
		  Tital.Text = Title;

		  ComboBox cb = new ComboBox();
		  // DropDownList limits the user to the bound strings.
		  cb.DataSource = Data;
		  cb.DropDownStyle = ComboBoxStyle.DropDownList;
		  cb.Size = new Size(flowLayoutPanel1.Width - 20, cb.Height);
		  cb.SelectedIndexChanged += Combo_SelectedIndexChanged;

		  Tital.Margin = new Padding(6, 3, 0, 2);
		  cb.Margin = new Padding(8, 2, 0, 3);

		  flowLayoutPanel1.Controls.Add(Tital);
		  flowLayoutPanel1.Controls.Add(cb);
	  }

	  public void AddSeparator() {
		  Panel panel = new Panel();
		  // A 4-pixel strip whose Paint handler draws a one-pixel line at y = 2, its vertical
		  // middle.
		  panel.Size = new Size(flowLayoutPanel1.Width - 25, 4);
		  panel.AutoScroll = false;
		  panel.Paint += SeparatorPanel_Paint;
		  flowLayoutPanel1.Controls.Add(panel);
	  }

	  private void SeparatorPanel_Paint(object sender, PaintEventArgs e) {
		  Pen pen = new Pen(Color.DarkGray, 1);
		  e.Graphics.DrawLine(pen, 0, 2, ((Panel)sender).Size.Width, 2);
	  }

	  public void LoadPluginDetails(Plugin pluginDetail, WorkflowEngineNS.LicenseRestService.Model.License pluginLicense) {
		  AddDetail("Name:", $"{pluginDetail.PluginName} ({pluginDetail.ActualVersion})", true, false);
		  AddDetail("Entwickler:", pluginDetail.Developer.CustomerName, true, false);
		  AddDetail("Webseite:", pluginDetail.SupportUrl, true, false);
		  AddDetail("EMail:", pluginDetail.SupportEMail, true, true);
		  AddDetail("Telefon:", pluginDetail.SupportPhone, true, true);
		  AddDetail("Beschreibung:", pluginDetail.Description, false, false);
		  // An empty row used as a spacer; its id is the empty string.
		  AddDetail(string.Empty, string.Empty, true, false);

		  AddDetail("Lizenzmodelle", string.Empty, true, false);
		  AddSeparator();

		  // An expired test license counts as no license, so a test license whose ValidTo is
		  // yesterday leads to the purchase options being shown.
		  if (pluginLicense != null) {
			  if (pluginLicense.LicenseType == "Test" && pluginLicense.ValidTo < DateTime.Now.Date)
				  pluginLicense = null;
		  }

		  // A valid license is shown under id "key", and the method returns without listing any
		  // options.
		  if (pluginLicense != null) {
			  string text = $"{pluginLicense.LicenseType} (gültig bis: {pluginLicense.ValidTo:d})";
			  AddDetail("Ihre Lizenz:", text, true, false, "key");
			  return;
		  }
		  if (pluginDetail.ReleaseFree)
			  AddDetail("Free", "Kostenlose Version", false, false, "Free", true);

		  foreach (PluginPriceOption priceOption in pluginDetail.PriceOptions) {
			  string text;
			  if (priceOption.OptionType == "Test") {
				  text = "30 Tage lange kostenlos testen";
			  } else if (priceOption.OptionType.StartsWith("Purchase")) {
          // "#0.00" always prints two decimals, so a price of 5 appears as 5.00 in the current
          // culture's format.
          text = $"{priceOption.Currency} {priceOption.TotalPricePurchase:#0.00} / Aktualitätsservice {priceOption.TotalPricePerMonth:#0.00} pro Mt.";
			  } else {
          text = $"{priceOption.Currency} {priceOption.TotalPricePerMonth:#0.00} pro Mt.";
			  }

			  // Each option becomes a checkbox row whose id and caption are the option name.
			  AddDetail(priceOption.Name, text, false, false, priceOption.Name, true);
		  }
	  }

	  private void Combo_SelectedIndexChanged(object sender, EventArgs e) {
		  // Nothing is raised if there are no subscribers; otherwise the combo's current text is
		  // passed on.
		  if (ComboSelectionChanged != null) {
        string text = string.Empty;
        if (sender is Control ctrl)
          text = ctrl.Text;

        ComboSelectionChanged(text);
		  }
	  }

	  private void FrmPluginSelection_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
		  try {
			  // The link text goes to Process.Start, and any failure is shown by Utility.ShowError
			  // instead of being thrown.
			  Process.Start(((LinkLabel)sender).Text);
		  } catch (Exception ex) {
			  Utility.ShowError(ex, "Fehler beim Aufruf der Webseite");
		  }
	  }

	  /// <summary>
	  /// Returns the first child whose Tag string matches id. It returns null when there is no
	  /// match or when the match is not a FlowLayoutPanel.
	  /// </summary>
	  private FlowLayoutPanel SearchPanel(string id) {
		  foreach (Control ctrl in flowLayoutPanel1.Controls) {
        if (ctrl.Tag != null && ctrl.Tag.ToString() == id)
          return ctrl as FlowLayoutPanel;
      }

		  return null;
	  }
	}
}
