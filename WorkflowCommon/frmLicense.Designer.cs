namespace WorkflowCommon
{
    partial class frmLicense
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLicense));
            this.btnClose = new System.Windows.Forms.Button();
            this.grpTestVersion = new System.Windows.Forms.GroupBox();
            this.btnTestVersion = new System.Windows.Forms.Button();
            this.lblTestVersion = new System.Windows.Forms.Label();
            this.grpRegistration = new System.Windows.Forms.GroupBox();
            this.cmbReseller = new System.Windows.Forms.ComboBox();
            this.txtRemark = new System.Windows.Forms.TextBox();
            this.lblRemark = new System.Windows.Forms.Label();
            this.lblReseller = new System.Windows.Forms.Label();
            this.btnRegistration = new System.Windows.Forms.Button();
            this.lblCountry = new System.Windows.Forms.Label();
            this.txtCustomerNo = new System.Windows.Forms.TextBox();
            this.lblCustomerNo = new System.Windows.Forms.Label();
            this.txtEMail = new System.Windows.Forms.TextBox();
            this.lblEMail = new System.Windows.Forms.Label();
            this.txtContact = new System.Windows.Forms.TextBox();
            this.lblContact = new System.Windows.Forms.Label();
            this.txtPhone = new System.Windows.Forms.TextBox();
            this.lblPhone = new System.Windows.Forms.Label();
            this.txtStreet = new System.Windows.Forms.TextBox();
            this.lblStreet = new System.Windows.Forms.Label();
            this.txtCity = new System.Windows.Forms.TextBox();
            this.txtZip = new System.Windows.Forms.TextBox();
            this.lblZipCity = new System.Windows.Forms.Label();
            this.txtCompanyName = new System.Windows.Forms.TextBox();
            this.lblCompanyName = new System.Windows.Forms.Label();
            this.lblRegistration = new System.Windows.Forms.Label();
            this.btnBack1 = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.grpEnterpriseVersion = new System.Windows.Forms.GroupBox();
            this.cmbWebFormUsers1 = new System.Windows.Forms.ComboBox();
            this.lblWebFormUser1 = new System.Windows.Forms.Label();
            this.btnEnterpriseVersion = new System.Windows.Forms.Button();
            this.lblEnterpriseVersion = new System.Windows.Forms.Label();
            this.grpSingleModule = new System.Windows.Forms.GroupBox();
            this.cmbWebFormUsers2 = new System.Windows.Forms.ComboBox();
            this.lblWebFormUser2 = new System.Windows.Forms.Label();
            this.btnSingleModule = new System.Windows.Forms.Button();
            this.lblSingleModule = new System.Windows.Forms.Label();
            this.cmbCountry = new System.Windows.Forms.ComboBox();
            this.grpTestVersion.SuspendLayout();
            this.grpRegistration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.grpEnterpriseVersion.SuspendLayout();
            this.grpSingleModule.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F);
            this.btnClose.Location = new System.Drawing.Point(429, 411);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(116, 28);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Schliessen";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // grpTestVersion
            // 
            this.grpTestVersion.Controls.Add(this.btnTestVersion);
            this.grpTestVersion.Controls.Add(this.lblTestVersion);
            this.grpTestVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpTestVersion.Location = new System.Drawing.Point(12, 12);
            this.grpTestVersion.Name = "grpTestVersion";
            this.grpTestVersion.Size = new System.Drawing.Size(552, 119);
            this.grpTestVersion.TabIndex = 0;
            this.grpTestVersion.TabStop = false;
            this.grpTestVersion.Text = "Testversion";
            // 
            // btnTestVersion
            // 
            this.btnTestVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTestVersion.Location = new System.Drawing.Point(338, 80);
            this.btnTestVersion.Name = "btnTestVersion";
            this.btnTestVersion.Size = new System.Drawing.Size(195, 28);
            this.btnTestVersion.TabIndex = 1;
            this.btnTestVersion.Text = "Testversion aktivieren";
            this.btnTestVersion.UseVisualStyleBackColor = true;
            this.btnTestVersion.Click += new System.EventHandler(this.btnTestVersion_Click);
            // 
            // lblTestVersion
            // 
            this.lblTestVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTestVersion.Location = new System.Drawing.Point(30, 28);
            this.lblTestVersion.Name = "lblTestVersion";
            this.lblTestVersion.Size = new System.Drawing.Size(503, 41);
            this.lblTestVersion.TabIndex = 0;
            this.lblTestVersion.Text = "Testen Sie Workflow+ 30 Tage lang gratis und unverbindlich mit uneingeschränktem Funktionsumfang.";
            // 
            // grpRegistration
            // 
            this.grpRegistration.Controls.Add(this.cmbCountry);
            this.grpRegistration.Controls.Add(this.cmbReseller);
            this.grpRegistration.Controls.Add(this.txtRemark);
            this.grpRegistration.Controls.Add(this.lblRemark);
            this.grpRegistration.Controls.Add(this.lblReseller);
            this.grpRegistration.Controls.Add(this.btnRegistration);
            this.grpRegistration.Controls.Add(this.lblCountry);
            this.grpRegistration.Controls.Add(this.txtCustomerNo);
            this.grpRegistration.Controls.Add(this.lblCustomerNo);
            this.grpRegistration.Controls.Add(this.txtEMail);
            this.grpRegistration.Controls.Add(this.lblEMail);
            this.grpRegistration.Controls.Add(this.txtContact);
            this.grpRegistration.Controls.Add(this.lblContact);
            this.grpRegistration.Controls.Add(this.txtPhone);
            this.grpRegistration.Controls.Add(this.lblPhone);
            this.grpRegistration.Controls.Add(this.txtStreet);
            this.grpRegistration.Controls.Add(this.lblStreet);
            this.grpRegistration.Controls.Add(this.txtCity);
            this.grpRegistration.Controls.Add(this.txtZip);
            this.grpRegistration.Controls.Add(this.lblZipCity);
            this.grpRegistration.Controls.Add(this.txtCompanyName);
            this.grpRegistration.Controls.Add(this.lblCompanyName);
            this.grpRegistration.Controls.Add(this.lblRegistration);
            this.grpRegistration.Controls.Add(this.btnBack1);
            this.grpRegistration.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpRegistration.Location = new System.Drawing.Point(575, 12);
            this.grpRegistration.Name = "grpRegistration";
            this.grpRegistration.Size = new System.Drawing.Size(552, 440);
            this.grpRegistration.TabIndex = 5;
            this.grpRegistration.TabStop = false;
            this.grpRegistration.Text = "Registrieren";
            // 
            // cmbReseller
            // 
            this.cmbReseller.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbReseller.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbReseller.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbReseller.FormattingEnabled = true;
            this.cmbReseller.Location = new System.Drawing.Point(145, 308);
            this.cmbReseller.Name = "cmbReseller";
            this.cmbReseller.Size = new System.Drawing.Size(388, 24);
            this.cmbReseller.TabIndex = 19;
            // 
            // txtRemark
            // 
            this.txtRemark.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRemark.Location = new System.Drawing.Point(145, 336);
            this.txtRemark.MaxLength = 100;
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new System.Drawing.Size(388, 22);
            this.txtRemark.TabIndex = 21;
            // 
            // lblRemark
            // 
            this.lblRemark.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRemark.Location = new System.Drawing.Point(16, 339);
            this.lblRemark.Name = "lblRemark";
            this.lblRemark.Size = new System.Drawing.Size(123, 18);
            this.lblRemark.TabIndex = 20;
            this.lblRemark.Text = "Bemerkung:";
            this.lblRemark.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblReseller
            // 
            this.lblReseller.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReseller.Location = new System.Drawing.Point(16, 312);
            this.lblReseller.Name = "lblReseller";
            this.lblReseller.Size = new System.Drawing.Size(123, 18);
            this.lblReseller.TabIndex = 18;
            this.lblReseller.Text = "Fachhändler:";
            this.lblReseller.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnRegistration
            // 
            this.btnRegistration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRegistration.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRegistration.Location = new System.Drawing.Point(417, 399);
            this.btnRegistration.Name = "btnRegistration";
            this.btnRegistration.Size = new System.Drawing.Size(116, 28);
            this.btnRegistration.TabIndex = 23;
            this.btnRegistration.Text = "Registrieren";
            this.btnRegistration.UseVisualStyleBackColor = true;
            this.btnRegistration.Click += new System.EventHandler(this.btnRegistration_Click);
            // 
            // lblCountry
            // 
            this.lblCountry.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCountry.Location = new System.Drawing.Point(16, 198);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new System.Drawing.Size(123, 17);
            this.lblCountry.TabIndex = 10;
            this.lblCountry.Text = "Land:";
            this.lblCountry.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtCustomerNo
            // 
            this.txtCustomerNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCustomerNo.Location = new System.Drawing.Point(145, 280);
            this.txtCustomerNo.Name = "txtCustomerNo";
            this.txtCustomerNo.ReadOnly = true;
            this.txtCustomerNo.Size = new System.Drawing.Size(388, 22);
            this.txtCustomerNo.TabIndex = 17;
            // 
            // lblCustomerNo
            // 
            this.lblCustomerNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCustomerNo.Location = new System.Drawing.Point(16, 283);
            this.lblCustomerNo.Name = "lblCustomerNo";
            this.lblCustomerNo.Size = new System.Drawing.Size(123, 18);
            this.lblCustomerNo.TabIndex = 16;
            this.lblCustomerNo.Text = "Kundennummer:";
            this.lblCustomerNo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtEMail
            // 
            this.txtEMail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.errorProvider1.SetIconPadding(this.txtEMail, -5);
            this.txtEMail.Location = new System.Drawing.Point(145, 252);
            this.txtEMail.MaxLength = 100;
            this.txtEMail.Name = "txtEMail";
            this.txtEMail.Size = new System.Drawing.Size(388, 22);
            this.txtEMail.TabIndex = 15;
            // 
            // lblEMail
            // 
            this.lblEMail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEMail.Location = new System.Drawing.Point(16, 256);
            this.lblEMail.Name = "lblEMail";
            this.lblEMail.Size = new System.Drawing.Size(123, 18);
            this.lblEMail.TabIndex = 14;
            this.lblEMail.Text = "E-Mail:";
            this.lblEMail.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtContact
            // 
            this.txtContact.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.errorProvider1.SetIconPadding(this.txtContact, -5);
            this.txtContact.Location = new System.Drawing.Point(145, 112);
            this.txtContact.MaxLength = 50;
            this.txtContact.Name = "txtContact";
            this.txtContact.Size = new System.Drawing.Size(388, 22);
            this.txtContact.TabIndex = 4;
            // 
            // lblContact
            // 
            this.lblContact.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblContact.Location = new System.Drawing.Point(16, 115);
            this.lblContact.Name = "lblContact";
            this.lblContact.Size = new System.Drawing.Size(123, 18);
            this.lblContact.TabIndex = 3;
            this.lblContact.Text = "Ansprechperson:";
            this.lblContact.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtPhone
            // 
            this.txtPhone.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.errorProvider1.SetIconPadding(this.txtPhone, -5);
            this.txtPhone.Location = new System.Drawing.Point(145, 224);
            this.txtPhone.MaxLength = 50;
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new System.Drawing.Size(388, 22);
            this.txtPhone.TabIndex = 13;
            // 
            // lblPhone
            // 
            this.lblPhone.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPhone.Location = new System.Drawing.Point(16, 227);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Size = new System.Drawing.Size(123, 18);
            this.lblPhone.TabIndex = 12;
            this.lblPhone.Text = "Tel. Nr.:";
            this.lblPhone.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtStreet
            // 
            this.txtStreet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.errorProvider1.SetIconPadding(this.txtStreet, -5);
            this.txtStreet.Location = new System.Drawing.Point(145, 140);
            this.txtStreet.MaxLength = 100;
            this.txtStreet.Name = "txtStreet";
            this.txtStreet.Size = new System.Drawing.Size(388, 22);
            this.txtStreet.TabIndex = 6;
            // 
            // lblStreet
            // 
            this.lblStreet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStreet.Location = new System.Drawing.Point(16, 143);
            this.lblStreet.Name = "lblStreet";
            this.lblStreet.Size = new System.Drawing.Size(123, 18);
            this.lblStreet.TabIndex = 5;
            this.lblStreet.Text = "Strasse:";
            this.lblStreet.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtCity
            // 
            this.txtCity.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.errorProvider1.SetIconPadding(this.txtCity, -5);
            this.txtCity.Location = new System.Drawing.Point(234, 168);
            this.txtCity.MaxLength = 50;
            this.txtCity.Name = "txtCity";
            this.txtCity.Size = new System.Drawing.Size(299, 22);
            this.txtCity.TabIndex = 9;
            // 
            // txtZip
            // 
            this.txtZip.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtZip.Location = new System.Drawing.Point(145, 168);
            this.txtZip.Name = "txtZip";
            this.txtZip.ReadOnly = true;
            this.txtZip.Size = new System.Drawing.Size(83, 22);
            this.txtZip.TabIndex = 8;
            // 
            // lblZipCity
            // 
            this.lblZipCity.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblZipCity.Location = new System.Drawing.Point(16, 173);
            this.lblZipCity.Name = "lblZipCity";
            this.lblZipCity.Size = new System.Drawing.Size(123, 18);
            this.lblZipCity.TabIndex = 7;
            this.lblZipCity.Text = "PLZ / Ort:";
            this.lblZipCity.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtCompanyName
            // 
            this.txtCompanyName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCompanyName.Location = new System.Drawing.Point(145, 84);
            this.txtCompanyName.Name = "txtCompanyName";
            this.txtCompanyName.ReadOnly = true;
            this.txtCompanyName.Size = new System.Drawing.Size(388, 22);
            this.txtCompanyName.TabIndex = 2;
            // 
            // lblCompanyName
            // 
            this.lblCompanyName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCompanyName.Location = new System.Drawing.Point(16, 86);
            this.lblCompanyName.Name = "lblCompanyName";
            this.lblCompanyName.Size = new System.Drawing.Size(123, 18);
            this.lblCompanyName.TabIndex = 1;
            this.lblCompanyName.Text = "Firma:";
            this.lblCompanyName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblRegistration
            // 
            this.lblRegistration.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRegistration.Location = new System.Drawing.Point(30, 28);
            this.lblRegistration.Name = "lblRegistration";
            this.lblRegistration.Size = new System.Drawing.Size(503, 53);
            this.lblRegistration.TabIndex = 0;
            this.lblRegistration.Text = "Geben Sie die folgenden Informationen für die Registrierung von Workflow an. Firmenname, Kundennummer und PLZ werden von Büro+ übernommen. ";
            // 
            // btnBack1
            // 
            this.btnBack1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnBack1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBack1.Location = new System.Drawing.Point(15, 399);
            this.btnBack1.Name = "btnBack1";
            this.btnBack1.Size = new System.Drawing.Size(116, 28);
            this.btnBack1.TabIndex = 22;
            this.btnBack1.Text = "Zurück";
            this.btnBack1.UseVisualStyleBackColor = true;
            this.btnBack1.Click += new System.EventHandler(this.btnBack1_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // grpEnterpriseVersion
            // 
            this.grpEnterpriseVersion.Controls.Add(this.cmbWebFormUsers1);
            this.grpEnterpriseVersion.Controls.Add(this.lblWebFormUser1);
            this.grpEnterpriseVersion.Controls.Add(this.btnEnterpriseVersion);
            this.grpEnterpriseVersion.Controls.Add(this.lblEnterpriseVersion);
            this.grpEnterpriseVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpEnterpriseVersion.Location = new System.Drawing.Point(12, 137);
            this.grpEnterpriseVersion.Name = "grpEnterpriseVersion";
            this.grpEnterpriseVersion.Size = new System.Drawing.Size(552, 119);
            this.grpEnterpriseVersion.TabIndex = 1;
            this.grpEnterpriseVersion.TabStop = false;
            this.grpEnterpriseVersion.Text = "Enterprise Version";
            // 
            // cmbWebFormUsers1
            // 
            this.cmbWebFormUsers1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbWebFormUsers1.FormattingEnabled = true;
            this.cmbWebFormUsers1.Items.AddRange(new object[] {
            "5",
            "10",
            "15",
            "20",
            "25",
            "30",
            "35",
            "40",
            "45",
            "50"});
            this.cmbWebFormUsers1.Location = new System.Drawing.Point(182, 83);
            this.cmbWebFormUsers1.Name = "cmbWebFormUsers1";
            this.cmbWebFormUsers1.Size = new System.Drawing.Size(62, 24);
            this.cmbWebFormUsers1.TabIndex = 3;
            this.cmbWebFormUsers1.Text = "5";
            // 
            // lblWebFormUser1
            // 
            this.lblWebFormUser1.AutoSize = true;
            this.lblWebFormUser1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWebFormUser1.Location = new System.Drawing.Point(30, 86);
            this.lblWebFormUser1.Name = "lblWebFormUser1";
            this.lblWebFormUser1.Size = new System.Drawing.Size(146, 16);
            this.lblWebFormUser1.TabIndex = 2;
            this.lblWebFormUser1.Text = "Anzahl WebForm User:";
            // 
            // btnEnterpriseVersion
            // 
            this.btnEnterpriseVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEnterpriseVersion.Location = new System.Drawing.Point(338, 80);
            this.btnEnterpriseVersion.Name = "btnEnterpriseVersion";
            this.btnEnterpriseVersion.Size = new System.Drawing.Size(195, 28);
            this.btnEnterpriseVersion.TabIndex = 1;
            this.btnEnterpriseVersion.Text = "Enterprise Lizenz erwerben";
            this.btnEnterpriseVersion.UseVisualStyleBackColor = true;
            this.btnEnterpriseVersion.Click += new System.EventHandler(this.btnEnterpriseVersion_Click);
            // 
            // lblEnterpriseVersion
            // 
            this.lblEnterpriseVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEnterpriseVersion.Location = new System.Drawing.Point(30, 28);
            this.lblEnterpriseVersion.Name = "lblEnterpriseVersion";
            this.lblEnterpriseVersion.Size = new System.Drawing.Size(503, 42);
            this.lblEnterpriseVersion.TabIndex = 0;
            this.lblEnterpriseVersion.Text = "Die Enterprise Version enthält den Designer inkl. Engine, WorkForm und WebForm. ";
            // 
            // grpSingleModule
            // 
            this.grpSingleModule.Controls.Add(this.cmbWebFormUsers2);
            this.grpSingleModule.Controls.Add(this.lblWebFormUser2);
            this.grpSingleModule.Controls.Add(this.btnSingleModule);
            this.grpSingleModule.Controls.Add(this.lblSingleModule);
            this.grpSingleModule.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpSingleModule.Location = new System.Drawing.Point(12, 262);
            this.grpSingleModule.Name = "grpSingleModule";
            this.grpSingleModule.Size = new System.Drawing.Size(552, 119);
            this.grpSingleModule.TabIndex = 2;
            this.grpSingleModule.TabStop = false;
            this.grpSingleModule.Text = "Einzelmodul";
            // 
            // cmbWebFormUsers2
            // 
            this.cmbWebFormUsers2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbWebFormUsers2.FormattingEnabled = true;
            this.cmbWebFormUsers2.Items.AddRange(new object[] {
            "5",
            "10",
            "15",
            "20",
            "25",
            "30",
            "35",
            "40",
            "45",
            "50"});
            this.cmbWebFormUsers2.Location = new System.Drawing.Point(182, 83);
            this.cmbWebFormUsers2.Name = "cmbWebFormUsers2";
            this.cmbWebFormUsers2.Size = new System.Drawing.Size(62, 24);
            this.cmbWebFormUsers2.TabIndex = 5;
            this.cmbWebFormUsers2.Text = "5";
            // 
            // lblWebFormUser2
            // 
            this.lblWebFormUser2.AutoSize = true;
            this.lblWebFormUser2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWebFormUser2.Location = new System.Drawing.Point(30, 86);
            this.lblWebFormUser2.Name = "lblWebFormUser2";
            this.lblWebFormUser2.Size = new System.Drawing.Size(146, 16);
            this.lblWebFormUser2.TabIndex = 4;
            this.lblWebFormUser2.Text = "Anzahl WebForm User:";
            // 
            // btnSingleModule
            // 
            this.btnSingleModule.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSingleModule.Location = new System.Drawing.Point(338, 80);
            this.btnSingleModule.Name = "btnSingleModule";
            this.btnSingleModule.Size = new System.Drawing.Size(195, 28);
            this.btnSingleModule.TabIndex = 1;
            this.btnSingleModule.Text = "... erwerben";
            this.btnSingleModule.UseVisualStyleBackColor = true;
            this.btnSingleModule.Click += new System.EventHandler(this.btnSingleModule_Click);
            // 
            // lblSingleModule
            // 
            this.lblSingleModule.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSingleModule.Location = new System.Drawing.Point(30, 28);
            this.lblSingleModule.Name = "lblSingleModule";
            this.lblSingleModule.Size = new System.Drawing.Size(503, 42);
            this.lblSingleModule.TabIndex = 0;
            this.lblSingleModule.Text = "Text";
            // 
            // cmbCountry
            // 
            this.cmbCountry.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbCountry.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbCountry.FormattingEnabled = true;
            this.cmbCountry.Items.AddRange(new object[] {
            "Deutschland",
            "Österreich",
            "Schweiz"});
            this.cmbCountry.Location = new System.Drawing.Point(145, 195);
            this.cmbCountry.Name = "cmbCountry";
            this.cmbCountry.Size = new System.Drawing.Size(388, 24);
            this.cmbCountry.TabIndex = 11;
            // 
            // frmLicense
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(1159, 464);
            this.ControlBox = false;
            this.Controls.Add(this.grpSingleModule);
            this.Controls.Add(this.grpEnterpriseVersion);
            this.Controls.Add(this.grpRegistration);
            this.Controls.Add(this.grpTestVersion);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = System.Drawing.SystemIcons.Application;
            this.Name = "frmLicense";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Workflow+ Lizenzierung";
            this.Load += new System.EventHandler(this.frmLicense_Load);
            this.grpTestVersion.ResumeLayout(false);
            this.grpRegistration.ResumeLayout(false);
            this.grpRegistration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.grpEnterpriseVersion.ResumeLayout(false);
            this.grpEnterpriseVersion.PerformLayout();
            this.grpSingleModule.ResumeLayout(false);
            this.grpSingleModule.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.GroupBox grpTestVersion;
        private System.Windows.Forms.Button btnTestVersion;
        private System.Windows.Forms.Label lblTestVersion;
        private System.Windows.Forms.GroupBox grpRegistration;
        private System.Windows.Forms.Button btnBack1;
        private System.Windows.Forms.Label lblRegistration;
        private System.Windows.Forms.TextBox txtContact;
        private System.Windows.Forms.Label lblContact;
        private System.Windows.Forms.TextBox txtPhone;
        private System.Windows.Forms.Label lblPhone;
        private System.Windows.Forms.TextBox txtStreet;
        private System.Windows.Forms.Label lblStreet;
        private System.Windows.Forms.TextBox txtCity;
        private System.Windows.Forms.TextBox txtZip;
        private System.Windows.Forms.Label lblZipCity;
        private System.Windows.Forms.TextBox txtCompanyName;
        private System.Windows.Forms.Label lblCompanyName;
        private System.Windows.Forms.Label lblCountry;
        private System.Windows.Forms.TextBox txtCustomerNo;
        private System.Windows.Forms.Label lblCustomerNo;
        private System.Windows.Forms.TextBox txtEMail;
        private System.Windows.Forms.Label lblEMail;
        private System.Windows.Forms.Label lblReseller;
        private System.Windows.Forms.Button btnRegistration;
        private System.Windows.Forms.TextBox txtRemark;
        private System.Windows.Forms.Label lblRemark;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.GroupBox grpEnterpriseVersion;
        private System.Windows.Forms.Button btnEnterpriseVersion;
        private System.Windows.Forms.Label lblEnterpriseVersion;
        private System.Windows.Forms.GroupBox grpSingleModule;
        private System.Windows.Forms.Button btnSingleModule;
        private System.Windows.Forms.Label lblSingleModule;
        private System.Windows.Forms.ComboBox cmbReseller;
        private System.Windows.Forms.Label lblWebFormUser1;
        private System.Windows.Forms.ComboBox cmbWebFormUsers2;
        private System.Windows.Forms.Label lblWebFormUser2;
        private System.Windows.Forms.ComboBox cmbWebFormUsers1;
        private System.Windows.Forms.ComboBox cmbCountry;
    }
}
