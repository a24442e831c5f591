using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WorkflowCommon.Controls;

namespace WorkflowCommon.SettingsForm;

partial class frmSettings2
{
    private IContainer components;
    private SelectionList selectionList1;
    private FlatButton btnSelBaseSettings;
    private FlatButton btnSelLicense;
    private FlatButton btnSelEMail;
    private FlatButton btnSelConnections;
    private FlatButton btnSelPlugins;
    private FlatButton btnSelService;
    private FlatButton btnSelWorkForm;
    private FlatButton btnSelWeb;
    private Panel panel1;
    private Button btnImport;
    private Button btnExport;
    private Button btnHelp;
    private Button btnCancel;
    private Button btnOk;
    private SaveFileDialog saveFileDialog1;
    private OpenFileDialog openFileDialog1;
    private StatusStrip statusStrip1;
    private Button btnPlaceholder;
    private FlatButton btnSelMobileForms;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new Container();
        var resources = new ComponentResourceManager(typeof(frmSettings2));
        panel1 = new Panel();
        btnImport = new Button();
        btnExport = new Button();
        btnHelp = new Button();
        btnCancel = new Button();
        btnOk = new Button();
        saveFileDialog1 = new SaveFileDialog();
        openFileDialog1 = new OpenFileDialog();
        statusStrip1 = new StatusStrip();
        selectionList1 = new SelectionList();
        btnSelBaseSettings = new FlatButton(components);
        btnSelLicense = new FlatButton(components);
        btnSelEMail = new FlatButton(components);
        btnSelConnections = new FlatButton(components);
        btnSelPlugins = new FlatButton(components);
        btnSelService = new FlatButton(components);
        btnSelWorkForm = new FlatButton(components);
        btnSelWeb = new FlatButton(components);
        btnPlaceholder = new Button();
        btnSelMobileForms = new FlatButton(components);
        selectionList1.SuspendLayout();
        SuspendLayout();
        // 
        // panel1
        // 
        panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        panel1.BorderStyle = BorderStyle.FixedSingle;
        panel1.Location = new Point(129, 1);
        panel1.Name = "panel1";
        panel1.Size = new Size(664, 414);
        panel1.TabIndex = 5;
        // 
        // btnImport
        // 
        btnImport.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        btnImport.Location = new Point(98, 419);
        btnImport.Name = "btnImport";
        btnImport.Size = new Size(90, 32);
        btnImport.TabIndex = 14;
        btnImport.Text = "Import";
        btnImport.UseVisualStyleBackColor = true;
        btnImport.Click += btnImport_Click;
        // 
        // btnExport
        // 
        btnExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        btnExport.Location = new Point(194, 419);
        btnExport.Name = "btnExport";
        btnExport.Size = new Size(90, 32);
        btnExport.TabIndex = 13;
        btnExport.Text = "Export";
        btnExport.UseVisualStyleBackColor = true;
        btnExport.Click += btnExport_Click;
        // 
        // btnHelp
        // 
        btnHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        btnHelp.Location = new Point(2, 419);
        btnHelp.Name = "btnHelp";
        btnHelp.Size = new Size(90, 32);
        btnHelp.TabIndex = 12;
        btnHelp.Text = "Hilfe";
        btnHelp.UseVisualStyleBackColor = true;
        btnHelp.Click += btnHelp_Click;
        // 
        // btnCancel
        // 
        btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        btnCancel.Location = new Point(672, 419);
        btnCancel.Name = "btnCancel";
        btnCancel.Size = new Size(120, 32);
        btnCancel.TabIndex = 11;
        btnCancel.Text = "Abbrechen";
        btnCancel.UseVisualStyleBackColor = true;
        btnCancel.Click += btnCancel_Click;
        // 
        // btnOk
        // 
        btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        btnOk.Location = new Point(534, 419);
        btnOk.Name = "btnOk";
        btnOk.Size = new Size(132, 32);
        btnOk.TabIndex = 10;
        btnOk.Text = "Speichern && Schliessen";
        btnOk.UseVisualStyleBackColor = true;
        btnOk.Click += btnOk_Click;
        // 
        // openFileDialog1
        // 
        openFileDialog1.FileName = "openFileDialog1";
        // 
        // statusStrip1
        // 
        statusStrip1.Location = new Point(0, 454);
        statusStrip1.Name = "statusStrip1";
        statusStrip1.Size = new Size(794, 22);
        statusStrip1.TabIndex = 15;
        statusStrip1.Text = "statusStrip1";
        // 
        // selectionList1
        // 
        selectionList1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        selectionList1.BackColor = Color.White;
        selectionList1.BorderStyle = BorderStyle.FixedSingle;
        selectionList1.Controls.Add(btnSelBaseSettings);
        selectionList1.Controls.Add(btnSelLicense);
        selectionList1.Controls.Add(btnSelEMail);
        selectionList1.Controls.Add(btnSelConnections);
        selectionList1.Controls.Add(btnSelPlugins);
        selectionList1.Controls.Add(btnSelService);
        selectionList1.Controls.Add(btnSelWorkForm);
        selectionList1.Controls.Add(btnSelWeb);
        selectionList1.Controls.Add(btnSelMobileForms);
        selectionList1.FlowDirection = FlowDirection.TopDown;
        selectionList1.Location = new Point(1, 1);
        selectionList1.Margin = new Padding(0);
        selectionList1.Name = "selectionList1";
        selectionList1.Size = new Size(125, 414);
        selectionList1.TabIndex = 4;
        selectionList1.WrapContents = false;
        selectionList1.SelectionChanged += selectionList1_SelectionChanged;
        // 
        // btnSelBaseSettings
        // 
        btnSelBaseSettings.BackColor = SystemColors.ControlLightLight;
        btnSelBaseSettings.CheckedState = false;
        btnSelBaseSettings.CommandName = "BaseSettings";
        btnSelBaseSettings.FlatAppearance.BorderSize = 0;
        btnSelBaseSettings.FlatAppearance.MouseDownBackColor = SystemColors.ControlDarkDark;
        btnSelBaseSettings.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;
        btnSelBaseSettings.FlatStyle = FlatStyle.Flat;
        btnSelBaseSettings.Location = new Point(0, 0);
        btnSelBaseSettings.Margin = new Padding(0);
        btnSelBaseSettings.Name = "btnSelBaseSettings";
        btnSelBaseSettings.Size = new Size(124, 36);
        btnSelBaseSettings.TabIndex = 1;
        btnSelBaseSettings.Text = "Basiseinstellungen";
        btnSelBaseSettings.TextAlign = ContentAlignment.MiddleLeft;
        btnSelBaseSettings.UseVisualStyleBackColor = false;
        // 
        // btnSelLicense
        // 
        btnSelLicense.BackColor = SystemColors.ControlLightLight;
        btnSelLicense.CheckedState = false;
        btnSelLicense.CommandName = "License";
        btnSelLicense.FlatAppearance.BorderSize = 0;
        btnSelLicense.FlatAppearance.MouseDownBackColor = SystemColors.ControlDarkDark;
        btnSelLicense.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;
        btnSelLicense.FlatStyle = FlatStyle.Flat;
        btnSelLicense.Location = new Point(0, 36);
        btnSelLicense.Margin = new Padding(0);
        btnSelLicense.Name = "btnSelLicense";
        btnSelLicense.Size = new Size(124, 36);
        btnSelLicense.TabIndex = 2;
        btnSelLicense.Text = "Lizenz";
        btnSelLicense.TextAlign = ContentAlignment.MiddleLeft;
        btnSelLicense.UseVisualStyleBackColor = false;
        // 
        // btnSelEMail
        // 
        btnSelEMail.BackColor = SystemColors.ControlLightLight;
        btnSelEMail.CheckedState = false;
        btnSelEMail.CommandName = "EMail";
        btnSelEMail.FlatAppearance.BorderSize = 0;
        btnSelEMail.FlatAppearance.MouseDownBackColor = SystemColors.ControlDarkDark;
        btnSelEMail.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;
        btnSelEMail.FlatStyle = FlatStyle.Flat;
        btnSelEMail.Location = new Point(0, 72);
        btnSelEMail.Margin = new Padding(0);
        btnSelEMail.Name = "btnSelEMail";
        btnSelEMail.Size = new Size(124, 36);
        btnSelEMail.TabIndex = 3;
        btnSelEMail.Text = "EMail";
        btnSelEMail.TextAlign = ContentAlignment.MiddleLeft;
        btnSelEMail.UseVisualStyleBackColor = false;
        // 
        // btnSelConnections
        // 
        btnSelConnections.BackColor = SystemColors.ControlLightLight;
        btnSelConnections.CheckedState = false;
        btnSelConnections.CommandName = "Connection";
        btnSelConnections.FlatAppearance.BorderSize = 0;
        btnSelConnections.FlatAppearance.MouseDownBackColor = SystemColors.ControlDarkDark;
        btnSelConnections.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;
        btnSelConnections.FlatStyle = FlatStyle.Flat;
        btnSelConnections.Location = new Point(0, 108);
        btnSelConnections.Margin = new Padding(0);
        btnSelConnections.Name = "btnSelConnections";
        btnSelConnections.Size = new Size(124, 36);
        btnSelConnections.TabIndex = 4;
        btnSelConnections.Text = "Verbindungen";
        btnSelConnections.TextAlign = ContentAlignment.MiddleLeft;
        btnSelConnections.UseVisualStyleBackColor = false;
        // 
        // btnSelPlugins
        // 
        btnSelPlugins.BackColor = SystemColors.ControlLightLight;
        btnSelPlugins.CheckedState = false;
        btnSelPlugins.CommandName = "Plugins";
        btnSelPlugins.FlatAppearance.BorderSize = 0;
        btnSelPlugins.FlatAppearance.MouseDownBackColor = SystemColors.ControlDarkDark;
        btnSelPlugins.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;
        btnSelPlugins.FlatStyle = FlatStyle.Flat;
        btnSelPlugins.Location = new Point(0, 144);
        btnSelPlugins.Margin = new Padding(0);
        btnSelPlugins.Name = "btnSelPlugins";
        btnSelPlugins.Size = new Size(124, 36);
        btnSelPlugins.TabIndex = 5;
        btnSelPlugins.Text = "Plugins";
        btnSelPlugins.TextAlign = ContentAlignment.MiddleLeft;
        btnSelPlugins.UseVisualStyleBackColor = false;
        // 
        // btnSelService
        // 
        btnSelService.BackColor = SystemColors.ControlLightLight;
        btnSelService.CheckedState = false;
        btnSelService.CommandName = "Service";
        btnSelService.FlatAppearance.BorderSize = 0;
        btnSelService.FlatAppearance.MouseDownBackColor = SystemColors.ControlDarkDark;
        btnSelService.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;
        btnSelService.FlatStyle = FlatStyle.Flat;
        btnSelService.Location = new Point(0, 180);
        btnSelService.Margin = new Padding(0);
        btnSelService.Name = "btnSelService";
        btnSelService.Size = new Size(124, 36);
        btnSelService.TabIndex = 6;
        btnSelService.Text = "Dienst";
        btnSelService.TextAlign = ContentAlignment.MiddleLeft;
        btnSelService.UseVisualStyleBackColor = false;
        // 
        // btnSelWorkForm
        // 
        btnSelWorkForm.BackColor = SystemColors.ControlLightLight;
        btnSelWorkForm.CheckedState = false;
        btnSelWorkForm.CommandName = "WorkForm";
        btnSelWorkForm.FlatAppearance.BorderSize = 0;
        btnSelWorkForm.FlatAppearance.MouseDownBackColor = SystemColors.ControlDarkDark;
        btnSelWorkForm.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;
        btnSelWorkForm.FlatStyle = FlatStyle.Flat;
        btnSelWorkForm.Location = new Point(0, 216);
        btnSelWorkForm.Margin = new Padding(0);
        btnSelWorkForm.Name = "btnSelWorkForm";
        btnSelWorkForm.Size = new Size(124, 36);
        btnSelWorkForm.TabIndex = 7;
        btnSelWorkForm.Text = "WorkForm+";
        btnSelWorkForm.TextAlign = ContentAlignment.MiddleLeft;
        btnSelWorkForm.UseVisualStyleBackColor = false;
        // 
        // btnSelWeb
        // 
        btnSelWeb.BackColor = SystemColors.ControlLightLight;
        btnSelWeb.CheckedState = false;
        btnSelWeb.CommandName = "Web";
        btnSelWeb.FlatAppearance.BorderSize = 0;
        btnSelWeb.FlatAppearance.MouseDownBackColor = SystemColors.ControlDarkDark;
        btnSelWeb.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;
        btnSelWeb.FlatStyle = FlatStyle.Flat;
        btnSelWeb.Location = new Point(0, 252);
        btnSelWeb.Margin = new Padding(0);
        btnSelWeb.Name = "btnSelWeb";
        btnSelWeb.Size = new Size(124, 36);
        btnSelWeb.TabIndex = 8;
        btnSelWeb.Text = "Web";
        btnSelWeb.TextAlign = ContentAlignment.MiddleLeft;
        btnSelWeb.UseVisualStyleBackColor = false;
        // 
        // btnPlaceholder
        // 
        btnPlaceholder.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        btnPlaceholder.Location = new Point(290, 419);
        btnPlaceholder.Name = "btnPlaceholder";
        btnPlaceholder.Size = new Size(128, 32);
        btnPlaceholder.TabIndex = 19;
        btnPlaceholder.Text = "Platzhalter konfigurieren";
        btnPlaceholder.UseVisualStyleBackColor = true;
        btnPlaceholder.Click += btnPlaceholder_Click;
        // 
        // btnSelMobileForms
        // 
        btnSelMobileForms.BackColor = SystemColors.ControlLightLight;
        btnSelMobileForms.CheckedState = false;
        btnSelMobileForms.CommandName = "MobileForms";
        btnSelMobileForms.FlatAppearance.BorderSize = 0;
        btnSelMobileForms.FlatAppearance.MouseDownBackColor = SystemColors.ControlDarkDark;
        btnSelMobileForms.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;
        btnSelMobileForms.FlatStyle = FlatStyle.Flat;
        btnSelMobileForms.Location = new Point(0, 288);
        btnSelMobileForms.Margin = new Padding(0);
        btnSelMobileForms.Name = "btnSelMobileForms";
        btnSelMobileForms.Size = new Size(124, 40);
        btnSelMobileForms.TabIndex = 9;
        btnSelMobileForms.Text = "Mobile Forms";
        btnSelMobileForms.TextAlign = ContentAlignment.MiddleLeft;
        btnSelMobileForms.UseVisualStyleBackColor = false;
        // 
        // frmSettings2
        // 
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(794, 476);
        ControlBox = false;
        Controls.Add(btnPlaceholder);
        Controls.Add(statusStrip1);
        Controls.Add(btnImport);
        Controls.Add(btnExport);
        Controls.Add(btnHelp);
        Controls.Add(btnCancel);
        Controls.Add(btnOk);
        Controls.Add(panel1);
        Controls.Add(selectionList1);
        Icon = SystemIcons.Application;
        MaximizeBox = false;
        MinimizeBox = false;
        MinimumSize = new Size(656, 436);
        Name = "frmSettings2";
        StartPosition = FormStartPosition.CenterParent;
        Text = "Konfiguration";
        Load += frmSettings2_Load;
        selectionList1.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }
}
