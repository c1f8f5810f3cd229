/*
 * Shows a modal dialog where the user picks a test or a bought license and enters either user data
 * or a serial number. A caller may preset the public text fields before showing it, because
 * Register_Load copies them into the boxes. OK validates, writes the boxes back into those same
 * fields, sets SN and IsTestLicense, and closes with DialogResult.OK for the caller to read.
 */
namespace PID_SetRasterLocation.PrisaLor
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
	using PID_SetRasterLocation.Lizenz;
	using System.Diagnostics;


    public class Register : Form
    {
        /// <summary>
        /// These four fields are both input and output: Register_Load reads them to prefill the
        /// boxes, and OK overwrites them from the boxes.
        /// </summary>
        public string company = "";
        public string consultant = "";
        public string email = "";
        private IContainer components = null;
        /// <summary>
        /// Starts true; the constructor clears it when only bought licenses may be chosen, and OK
        /// clears it when the bought option is selected.
        /// </summary>
        public bool IsTestLicense = true;
        public string location = "";
        public bool doAdvertise;
        private Button btnCancel;
        private Button btnOK;
        private ContactBanner contactBanner1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label lblAttentionEditData;
        private Label lblToolName;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private RadioButton rbBuylicense;
        private RadioButton rbTestlicense;
        /// <summary>
        /// Serial number after OK: a fresh tick value for a test license, otherwise the parsed box
        /// text, or 0 if that text does not parse.
        /// </summary>
        public long SN;
        private TextBox txtCompany;
        private TextBox txtConsultant;
        private TextBox txtEmail;
        private TextBox txtLocation;
        private TextBox txtSN;

        public Register(bool _showBoughtLicenseOnly, string _toolName)
        {
            this.InitializeComponent();
            this.lblToolName.Text = _toolName;
            if (_showBoughtLicenseOnly)
            {
                this.rbTestlicense.Enabled = false;
                this.IsTestLicense = false;
            }
            if (this.SN > 0L)
            {
                this.txtSN.Text = this.SN.ToString();
            }
            else
            {
                this.txtSN.Text = "";
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Input is rejected only when all four boxes hold fewer than two characters and the
            // test option is checked, so company "AB" with the rest empty passes.
            if (((this.txtCompany.Text.Length < 2) && (this.txtConsultant.Text.Length < 2)) && ((this.txtEmail.Text.Length < 2) && (this.txtLocation.Text.Length < 2)))
            {
                if (this.rbTestlicense.Checked)
                {
                    MessageBox.Show(CommonRes.needUserDataMsg, CommonRes.needUserDataTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            if (this.rbTestlicense.Checked)
            {
                this.SN = Helper.getNextTick();
            }
            else
            {
                long.TryParse(this.txtSN.Text, out this.SN);
                this.IsTestLicense = false;
            }
            this.company = this.txtCompany.Text;
            this.consultant = this.txtConsultant.Text;
            this.email = this.txtEmail.Text;
            this.location = this.txtLocation.Text;
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        private void llblMail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("mailto:contact@toolvendor.example");
        }

        private void llblWeb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.toolvendor.example");
        }

        /// <summary>
        /// A checked test option enables the user data boxes and disables the serial box, and the
        /// bought option does the reverse; after that, boxes that all hold more than two characters
        /// are locked either way, so preset data cannot be edited.
        /// </summary>
        private void rbTestlicense_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbTestlicense.Checked)
            {
                this.txtSN.Enabled = false;
                this.txtCompany.Enabled = true;
                this.txtConsultant.Enabled = true;
                this.txtEmail.Enabled = true;
                this.txtLocation.Enabled = true;
                this.lblAttentionEditData.Visible = true;
            }
            else
            {
                this.txtSN.Enabled = true;
                this.txtCompany.Enabled = false;
                this.txtConsultant.Enabled = false;
                this.txtEmail.Enabled = false;
                this.txtLocation.Enabled = false;
                this.lblAttentionEditData.Visible = false;
            }
            // Every box needs more than two characters: "ABC" in each locks all four, while a
            // single "AB" leaves them all editable.
            if ((((this.txtCompany.Text.Length > 2) && (this.txtConsultant.Text.Length > 2)) && (this.txtEmail.Text.Length > 2)) && (this.txtLocation.Text.Length > 2))
            {
                this.txtCompany.Enabled = false;
                this.txtConsultant.Enabled = false;
                this.txtEmail.Enabled = false;
                this.txtLocation.Enabled = false;
                this.lblAttentionEditData.Visible = false;
            }
        }

        /// <summary>
        /// Runs when the form is shown, after construction, so fields the caller set in between are
        /// what appear here; the same more-than-two-characters lock is applied.
        /// </summary>
        private void Register_Load(object sender, EventArgs e)
        {
            this.txtCompany.Text = this.company;
            this.txtConsultant.Text = this.consultant;
            this.txtEmail.Text = this.email;
            this.txtLocation.Text = this.location;
            this.rbTestlicense.Text = CommonRes.testwareText;
            if ((((this.txtCompany.Text.Length > 2) && (this.txtConsultant.Text.Length > 2)) && (this.txtEmail.Text.Length > 2)) && (this.txtLocation.Text.Length > 2))
            {
                this.txtCompany.Enabled = false;
                this.txtConsultant.Enabled = false;
                this.txtEmail.Enabled = false;
                this.txtLocation.Enabled = false;
                this.lblAttentionEditData.Visible = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, applies their text and layout from the form's resources, and wires
        /// the OK, Cancel, radio and Load handlers; the bought option starts checked and the window
        /// has no control box.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Register));
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.rbTestlicense = new RadioButton();
            this.rbBuylicense = new RadioButton();
            this.txtCompany = new TextBox();
            this.txtConsultant = new TextBox();
            this.txtEmail = new TextBox();
            this.txtLocation = new TextBox();
            this.txtSN = new TextBox();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.contactBanner1 = new ContactBanner();
            this.panel3 = new Panel();
            this.lblAttentionEditData = new Label();
            this.label6 = new Label();
            this.lblToolName = new Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            base.SuspendLayout();
            // label1
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // label2
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // label3
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // label4
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // label5
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // rbTestlicense
            resources.ApplyResources(this.rbTestlicense, "rbTestlicense");
            this.rbTestlicense.Name = "rbTestlicense";
            this.rbTestlicense.TabStop = true;
            this.rbTestlicense.UseVisualStyleBackColor = true;
            this.rbTestlicense.CheckedChanged += new EventHandler(this.rbTestlicense_CheckedChanged);
            // rbBuylicense
            resources.ApplyResources(this.rbBuylicense, "rbBuylicense");
            this.rbBuylicense.Checked = true;
            this.rbBuylicense.Name = "rbBuylicense";
            this.rbBuylicense.TabStop = true;
            this.rbBuylicense.UseVisualStyleBackColor = true;
            // txtCompany
            resources.ApplyResources(this.txtCompany, "txtCompany");
            this.txtCompany.Name = "txtCompany";
            // txtConsultant
            resources.ApplyResources(this.txtConsultant, "txtConsultant");
            this.txtConsultant.Name = "txtConsultant";
            // txtEmail
            resources.ApplyResources(this.txtEmail, "txtEmail");
            this.txtEmail.Name = "txtEmail";
            // txtLocation
            resources.ApplyResources(this.txtLocation, "txtLocation");
            this.txtLocation.Name = "txtLocation";
            // txtSN
            resources.ApplyResources(this.txtSN, "txtSN");
            this.txtSN.Name = "txtSN";
            // btnCancel
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // btnOK
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // panel1
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Name = "panel1";
            // panel2
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.contactBanner1);
            this.panel2.Name = "panel2";
            // contactBanner1
            resources.ApplyResources(this.contactBanner1, "contactBanner1");
            this.contactBanner1.Name = "contactBanner1";
            // panel3
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Controls.Add(this.lblAttentionEditData);
            this.panel3.Controls.Add(this.label6);
            this.panel3.Controls.Add(this.lblToolName);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.txtSN);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.txtLocation);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.txtEmail);
            this.panel3.Controls.Add(this.rbTestlicense);
            this.panel3.Controls.Add(this.txtConsultant);
            this.panel3.Controls.Add(this.rbBuylicense);
            this.panel3.Controls.Add(this.txtCompany);
            this.panel3.Name = "panel3";
            // lblAttentionEditData
            resources.ApplyResources(this.lblAttentionEditData, "lblAttentionEditData");
            this.lblAttentionEditData.Name = "lblAttentionEditData";
            // label6
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // lblToolName
            resources.ApplyResources(this.lblToolName, "lblToolName");
            this.lblToolName.Name = "lblToolName";
            // Register
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ControlBox = false;
            base.Controls.Add(this.panel3);
            base.Controls.Add(this.panel2);
            base.Controls.Add(this.panel1);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "Register";
            base.Load += new EventHandler(this.Register_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
