using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Web;
using App.Licensing;
using ProcessMemoryTools;

namespace Registration
{
    /// <summary>
    /// Form for telling support bout the problem
    /// </summary>
    /// 
    [LicenseProvider(typeof(KeyedLicenseProvider))]
    class RegistrationForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label introLabel;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.TextBox emailTextBox;
        private System.Windows.Forms.Label emailLabel;
        private System.Windows.Forms.TextBox titleTextBox;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.TextBox errorTypeTextBox;
        private System.Windows.Forms.Label errorLabel;
        private System.Windows.Forms.TextBox errorMessageTextBox;
        private System.Windows.Forms.TextBox formNameTextBox;
        private System.Windows.Forms.Label formLabel;
        private System.Windows.Forms.TextBox systemInfoTextBox;
        private System.Windows.Forms.Label systemInfoLabel;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button sendButton;

        #region Init, load, dispose

        static RegistrationForm()
        {
            // The same once-only licence check: without a valid key the form can never be
            // constructed.
            LicenseManager.Validate(typeof(RegistrationForm));
        }

        public RegistrationForm()
        {
            Startup.Bootstrap.Initialize();
            // Required for Windows Form Designer support
            InitializeComponent();
            // Only the operating system and runtime version go into the report. Machine name, user
            // name, processor count and memory are left out.
            this.systemInfoTextBox.Text = SystemInfoTools.SystemInfoReport.Build(false, false, true, true, false, false);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationForm));
            this.introLabel = new System.Windows.Forms.Label();
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.emailTextBox = new System.Windows.Forms.TextBox();
            this.emailLabel = new System.Windows.Forms.Label();
            this.titleTextBox = new System.Windows.Forms.TextBox();
            this.titleLabel = new System.Windows.Forms.Label();
            this.errorTypeTextBox = new System.Windows.Forms.TextBox();
            this.errorLabel = new System.Windows.Forms.Label();
            this.errorMessageTextBox = new System.Windows.Forms.TextBox();
            this.formNameTextBox = new System.Windows.Forms.TextBox();
            this.formLabel = new System.Windows.Forms.Label();
            this.systemInfoTextBox = new System.Windows.Forms.TextBox();
            this.systemInfoLabel = new System.Windows.Forms.Label();
            this.closeButton = new System.Windows.Forms.Button();
            this.sendButton = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.introLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.introLabel.Location = new System.Drawing.Point(12, 9);
            this.introLabel.Name = ProcessMemoryHelper.LoadEncodedText(0);
            this.introLabel.Size = new System.Drawing.Size(484, 32);
            this.introLabel.TabIndex = 0;
            this.introLabel.Text = ProcessMemoryHelper.LoadEncodedText(16);

            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(14, 68);
            this.nameLabel.Name = ProcessMemoryHelper.LoadEncodedText(386);
            this.nameLabel.Size = new System.Drawing.Size(35, 13);
            this.nameLabel.TabIndex = 1;
            this.nameLabel.Text = ProcessMemoryHelper.LoadEncodedText(402);

            this.nameTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.nameTextBox.Location = new System.Drawing.Point(94, 65);
            this.nameTextBox.Name = ProcessMemoryHelper.LoadEncodedText(416);
            this.nameTextBox.Size = new System.Drawing.Size(402, 20);
            this.nameTextBox.TabIndex = 2;

            this.emailTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.emailTextBox.Location = new System.Drawing.Point(94, 91);
            this.emailTextBox.Name = ProcessMemoryHelper.LoadEncodedText(440);
            this.emailTextBox.Size = new System.Drawing.Size(402, 20);
            this.emailTextBox.TabIndex = 4;

            this.emailLabel.AutoSize = true;
            this.emailLabel.Location = new System.Drawing.Point(14, 94);
            this.emailLabel.Name = ProcessMemoryHelper.LoadEncodedText(468);
            this.emailLabel.Size = new System.Drawing.Size(49, 13);
            this.emailLabel.TabIndex = 3;
            this.emailLabel.Text = ProcessMemoryHelper.LoadEncodedText(484);

            this.titleTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.titleTextBox.Location = new System.Drawing.Point(94, 117);
            this.titleTextBox.Name = ProcessMemoryHelper.LoadEncodedText(504);
            this.titleTextBox.Size = new System.Drawing.Size(402, 20);
            this.titleTextBox.TabIndex = 6;

            this.titleLabel.AutoSize = true;
            this.titleLabel.Location = new System.Drawing.Point(14, 120);
            this.titleLabel.Name = ProcessMemoryHelper.LoadEncodedText(526);
            this.titleLabel.Size = new System.Drawing.Size(38, 13);
            this.titleLabel.TabIndex = 5;
            this.titleLabel.Text = ProcessMemoryHelper.LoadEncodedText(542);

            this.errorTypeTextBox.Location = new System.Drawing.Point(94, 143);
            this.errorTypeTextBox.Name = ProcessMemoryHelper.LoadEncodedText(560);
            this.errorTypeTextBox.Size = new System.Drawing.Size(76, 20);
            this.errorTypeTextBox.TabIndex = 8;

            this.errorLabel.AutoSize = true;
            this.errorLabel.Location = new System.Drawing.Point(14, 146);
            this.errorLabel.Name = ProcessMemoryHelper.LoadEncodedText(584);
            this.errorLabel.Size = new System.Drawing.Size(52, 13);
            this.errorLabel.TabIndex = 7;
            this.errorLabel.Text = ProcessMemoryHelper.LoadEncodedText(600);

            this.errorMessageTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.errorMessageTextBox.Location = new System.Drawing.Point(176, 143);
            this.errorMessageTextBox.Name = ProcessMemoryHelper.LoadEncodedText(626);
            this.errorMessageTextBox.Size = new System.Drawing.Size(320, 20);
            this.errorMessageTextBox.TabIndex = 9;

            this.formNameTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.formNameTextBox.Location = new System.Drawing.Point(94, 169);
            this.formNameTextBox.Name = ProcessMemoryHelper.LoadEncodedText(644);
            this.formNameTextBox.Size = new System.Drawing.Size(402, 20);
            this.formNameTextBox.TabIndex = 11;

            this.formLabel.AutoSize = true;
            this.formLabel.Location = new System.Drawing.Point(14, 172);
            this.formLabel.Name = ProcessMemoryHelper.LoadEncodedText(664);
            this.formLabel.Size = new System.Drawing.Size(32, 13);
            this.formLabel.TabIndex = 10;
            this.formLabel.Text = ProcessMemoryHelper.LoadEncodedText(680);

            this.systemInfoTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.systemInfoTextBox.Location = new System.Drawing.Point(94, 195);
            this.systemInfoTextBox.Name = ProcessMemoryHelper.LoadEncodedText(696);
            this.systemInfoTextBox.ReadOnly = true;
            this.systemInfoTextBox.Size = new System.Drawing.Size(402, 20);
            this.systemInfoTextBox.TabIndex = 13;

            this.systemInfoLabel.AutoSize = true;
            this.systemInfoLabel.Location = new System.Drawing.Point(14, 198);
            this.systemInfoLabel.Name = ProcessMemoryHelper.LoadEncodedText(730);
            this.systemInfoLabel.Size = new System.Drawing.Size(74, 13);
            this.systemInfoLabel.TabIndex = 12;
            this.systemInfoLabel.Text = ProcessMemoryHelper.LoadEncodedText(746);

            this.closeButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.closeButton.Location = new System.Drawing.Point(400, 231);
            this.closeButton.Name = ProcessMemoryHelper.LoadEncodedText(776);
            this.closeButton.Size = new System.Drawing.Size(96, 23);
            this.closeButton.TabIndex = 14;
            this.closeButton.Text = ProcessMemoryHelper.LoadEncodedText(798);
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);

            this.sendButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.sendButton.Location = new System.Drawing.Point(298, 231);
            this.sendButton.Name = ProcessMemoryHelper.LoadEncodedText(828);
            this.sendButton.Size = new System.Drawing.Size(96, 23);
            this.sendButton.TabIndex = 15;
            this.sendButton.Text = ProcessMemoryHelper.LoadEncodedText(842);
            this.sendButton.UseVisualStyleBackColor = true;
            this.sendButton.Click += new System.EventHandler(this.sendButton_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(508, 266);
            this.Controls.Add(this.sendButton);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.systemInfoTextBox);
            this.Controls.Add(this.systemInfoLabel);
            this.Controls.Add(this.formNameTextBox);
            this.Controls.Add(this.formLabel);
            this.Controls.Add(this.errorMessageTextBox);
            this.Controls.Add(this.errorTypeTextBox);
            this.Controls.Add(this.errorLabel);
            this.Controls.Add(this.titleTextBox);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.emailTextBox);
            this.Controls.Add(this.emailLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.introLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = (System.Drawing.Icon)resources.GetObject(ProcessMemoryHelper.LoadEncodedText(852));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ProcessMemoryHelper.LoadEncodedText(876);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = ProcessMemoryHelper.LoadEncodedText(916);
            this.Load += new System.EventHandler(this.RegistrationForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Event handlers

        void RegistrationForm_Load(object sender, EventArgs e)
        {
        }

        void closeButton_Click(object sender, EventArgs e)
        {
            // Close the form, which returns focus to the parent screen
            Close();
        }

        void sendButton_Click(object sender, EventArgs e)
        {
            string address = @"help@support.example";
            string header = "subject=CBTA Error Report";
            header += "&body=\r\n\r\n";

            // Each field is trimmed and percent-escaped before it joins the mailto query, so an &
            // or ? the user types cannot split the query.
            header += "Your Name (optional): " + Uri.EscapeDataString(nameTextBox.Text.Trim()) + ";\r\n";
            header += "Your Email (optional): " + Uri.EscapeDataString(emailTextBox.Text.Trim()) + ";\r\n";
            header += "POP Title (optional): " + Uri.EscapeDataString(titleTextBox.Text.Trim()) + ";\r\n";

            string body = header;
            body += "\r\nError Type: " + Uri.EscapeDataString(errorTypeTextBox.Text.Trim()) + ";\r\n";
            body += "Error Message: " + Uri.EscapeDataString(errorMessageTextBox.Text.Trim()) + ";\r\n";
            body += "Form Name: " + Uri.EscapeDataString(formNameTextBox.Text.Trim()) + ";\r\n";
            body += "\r\nSystem Information: " + Uri.EscapeDataString(systemInfoTextBox.Text.Trim()) + ";\r\n";

            // The spaces and CRLFs left at this point come only from the labels and line breaks
            // built above, because the field values were escaped already. Process.Start hands the
            // URI to the default mail handler.
            System.Diagnostics.Process.Start(@"mailto:" + address + @"?" + body.Replace(" ", "%20").Replace("\r\n", "%0D%0A"));
            Close();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// HTML-encodes the text, then writes every character above 127 as a decimal entity, e.g. é
        /// becomes &amp;#233;. Null text throws.
        /// </summary>
        public static string HtmlEncodeNonAscii(string text)
        {
            char[] chars = System.Web.HttpUtility.HtmlEncode(text).ToCharArray();
            // The capacity assumes about 10% growth. The builder grows past that if it has to.
            StringBuilder result = new StringBuilder(text.Length +
            (int)(text.Length * 0.1));
            foreach (char c in chars)
            {
                // A character outside the BMP is two UTF-16 units, each above 127, so it becomes
                // two entities.
                int code = Convert.ToInt32(c);
                if (code > 127)
                {
                    result.AppendFormat("&#{0};", code);
                }
                else
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }

        #endregion
    }
}
