namespace Torritix.LCDriverAction
{
    partial class LCDriverCustomAction
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.ErrorProvider tsnameErrorProvider;
        private System.Windows.Forms.GroupBox groupBoxAccount;
        private System.Windows.Forms.LinkLabel linkUserAccountHelp;
        private System.Windows.Forms.TextBox textBoxAccount;
        private System.Windows.Forms.Label lbPassword;
        private System.Windows.Forms.Label lbUserName;
        private System.Windows.Forms.TextBox textBoxPassword1;
        private System.Windows.Forms.TextBox textBoxPassword2;
        private System.Windows.Forms.ErrorProvider epPassword2;
        private System.Windows.Forms.ErrorProvider epPassword1;
        private System.Windows.Forms.ErrorProvider epAccountName;
        private System.Windows.Forms.ComboBox comboBoxOSNames;
        private System.Windows.Forms.ErrorProvider epOSNames;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

 
    
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LCDriverCustomAction));
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.groupBoxAccount = new System.Windows.Forms.GroupBox();
            this.linkUserAccountHelp = new System.Windows.Forms.LinkLabel();
            this.textBoxAccount = new System.Windows.Forms.TextBox();
            this.lbPassword = new System.Windows.Forms.Label();
            this.lbUserName = new System.Windows.Forms.Label();
            this.textBoxPassword1 = new System.Windows.Forms.TextBox();
            this.textBoxPassword2 = new System.Windows.Forms.TextBox();
            this.comboBoxOSNames = new System.Windows.Forms.ComboBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBoxAccount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDescription.Location = new System.Drawing.Point(81, 85);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxDescription.Size = new System.Drawing.Size(286, 41);
            this.textBoxDescription.TabIndex = 2;
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.Location = new System.Drawing.Point(81, 59);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(286, 20);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDescription.Location = new System.Drawing.Point(12, 91);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(63, 13);
            this.labelDescription.TabIndex = 1003;
            this.labelDescription.Text = "Description:";
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelName.Location = new System.Drawing.Point(12, 62);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(38, 13);
            this.labelName.TabIndex = 1002;
            this.labelName.Text = "Name:";
            // 
            // groupBoxAccount
            // 
            this.groupBoxAccount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxAccount.Controls.Add(this.linkUserAccountHelp);
            this.groupBoxAccount.Controls.Add(this.textBoxAccount);
            this.groupBoxAccount.Controls.Add(this.lbPassword);
            this.groupBoxAccount.Controls.Add(this.lbUserName);
            this.groupBoxAccount.Controls.Add(this.textBoxPassword1);
            this.groupBoxAccount.Controls.Add(this.textBoxPassword2);
            this.groupBoxAccount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxAccount.Location = new System.Drawing.Point(11, 247);
            this.groupBoxAccount.Name = "groupBoxAccount";
            this.groupBoxAccount.Size = new System.Drawing.Size(393, 128);
            this.groupBoxAccount.TabIndex = 1004;
            this.groupBoxAccount.TabStop = false;
            // 
            // linkUserAccountHelp
            // 
            this.linkUserAccountHelp.AutoSize = true;
            this.linkUserAccountHelp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.linkUserAccountHelp.Location = new System.Drawing.Point(199, 100);
            this.linkUserAccountHelp.Name = "linkUserAccountHelp";
            this.linkUserAccountHelp.Size = new System.Drawing.Size(157, 13);
            this.linkUserAccountHelp.TabIndex = 7;
            this.linkUserAccountHelp.TabStop = true;
            this.linkUserAccountHelp.Text = "Why is this information needed?";
            this.linkUserAccountHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkUserAccountHelp_LinkClicked);
            // 
            // textBoxAccount
            // 
            this.textBoxAccount.Location = new System.Drawing.Point(70, 19);
            this.textBoxAccount.Name = "textBoxAccount";
            this.textBoxAccount.Size = new System.Drawing.Size(286, 20);
            this.textBoxAccount.TabIndex = 4;
            this.textBoxAccount.TextChanged += new System.EventHandler(this.textBoxAccount_TextChanged);
            this.textBoxAccount.Enter += new System.EventHandler(this.textBoxAccount_Enter);
            this.textBoxAccount.Leave += new System.EventHandler(this.textBoxAccount_Leave);
            // 
            // lbPassword
            // 
            this.lbPassword.AutoSize = true;
            this.lbPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbPassword.Location = new System.Drawing.Point(8, 48);
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.Size = new System.Drawing.Size(56, 13);
            this.lbPassword.TabIndex = 38;
            this.lbPassword.Text = "Password:";
            // 
            // lbUserName
            // 
            this.lbUserName.AutoSize = true;
            this.lbUserName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lbUserName.Location = new System.Drawing.Point(8, 22);
            this.lbUserName.Name = "lbUserName";
            this.lbUserName.Size = new System.Drawing.Size(58, 13);
            this.lbUserName.TabIndex = 37;
            this.lbUserName.Text = "Username:";
            // 
            // textBoxPassword1
            // 
            this.textBoxPassword1.Location = new System.Drawing.Point(70, 45);
            this.textBoxPassword1.Name = "textBoxPassword1";
            this.textBoxPassword1.Size = new System.Drawing.Size(286, 20);
            this.textBoxPassword1.TabIndex = 5;
            this.textBoxPassword1.UseSystemPasswordChar = true;
            this.textBoxPassword1.TextChanged += new System.EventHandler(this.textBoxPassword1_TextChanged);
            this.textBoxPassword1.Enter += new System.EventHandler(this.textBoxPassword1_Enter);
            this.textBoxPassword1.Leave += new System.EventHandler(this.textBoxPassword1_Leave);
            // 
            // textBoxPassword2
            // 
            this.textBoxPassword2.Location = new System.Drawing.Point(70, 71);
            this.textBoxPassword2.Name = "textBoxPassword2";
            this.textBoxPassword2.Size = new System.Drawing.Size(286, 20);
            this.textBoxPassword2.TabIndex = 6;
            this.textBoxPassword2.UseSystemPasswordChar = true;
            this.textBoxPassword2.TextChanged += new System.EventHandler(this.textBoxPassword2_TextChanged);
            this.textBoxPassword2.Enter += new System.EventHandler(this.textBoxPassword2_Enter);
            this.textBoxPassword2.Leave += new System.EventHandler(this.textBoxPassword2_Leave);
            // 
            // comboBoxOSNames
            // 
            this.comboBoxOSNames.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxOSNames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOSNames.FormattingEnabled = true;
            this.comboBoxOSNames.Location = new System.Drawing.Point(81, 213);
            this.comboBoxOSNames.MaxDropDownItems = 15;
            this.comboBoxOSNames.Name = "comboBoxOSNames";
            this.comboBoxOSNames.Size = new System.Drawing.Size(286, 21);
            this.comboBoxOSNames.TabIndex = 3;
            this.comboBoxOSNames.SelectedIndexChanged += new System.EventHandler(this.comboBoxOSNames_SelectedIndexChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(425, 50);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 1009;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 169);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(382, 13);
            this.label1.TabIndex = 1010;
            this.label1.Text = "Please select the Operating System for which the drivers will be applied from the" +
                "";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 182);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 13);
            this.label2.TabIndex = 1011;
            this.label2.Text = "Torritix Lifecycle Controller.";
            // 
            // LCDriverCustomAction
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.comboBoxOSNames);
            this.Controls.Add(this.groupBoxAccount);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.labelName);
            this.Name = "LCDriverCustomAction";
            this.Size = new System.Drawing.Size(425, 429);
            this.groupBoxAccount.ResumeLayout(false);
            this.groupBoxAccount.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
