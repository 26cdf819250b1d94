namespace DCS_VersionUpdateNotifier
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.label_DcsStableVersionOld = new System.Windows.Forms.Label();
            this.label_DcsBetaVersionOld = new System.Windows.Forms.Label();
            this.label_topArrow = new System.Windows.Forms.Label();
            this.label_bottomArrow = new System.Windows.Forms.Label();
            this.label_DcsStableVersionNew = new System.Windows.Forms.Label();
            this.label_DcsBetaVersionNew = new System.Windows.Forms.Label();
            this.button_listen4Updates = new System.Windows.Forms.Button();
            this.button_visitDcsSite = new System.Windows.Forms.Button();
            this.label_emailAddress = new System.Windows.Forms.Label();
            this.label_emailPassword = new System.Windows.Forms.Label();
            this.textBox_gmailAddress = new System.Windows.Forms.TextBox();
            this.textBox_gmailPassword = new System.Windows.Forms.TextBox();
            this.label_updateStatus = new System.Windows.Forms.Label();
            this.label_intervalShortcut = new System.Windows.Forms.Label();
            this.label_help = new System.Windows.Forms.Label();
            this.button_selectNotification = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.label_timeOfLastUpdateCheck = new System.Windows.Forms.Label();
            this.label_DcsStable = new System.Windows.Forms.Label();
            this.label_DcsBeta = new System.Windows.Forms.Label();
            this.label_emailSent = new System.Windows.Forms.Label();
            this.Timer1 = new System.Windows.Forms.Timer( this.components );
            this.SuspendLayout();
            // 
            // label_DcsStableVersionOld
            // 
            this.label_DcsStableVersionOld.AutoSize = true;
            this.label_DcsStableVersionOld.Location = new System.Drawing.Point( 169, 7 );
            this.label_DcsStableVersionOld.Name = "label_DcsStableVersionOld";
            this.label_DcsStableVersionOld.Size = new System.Drawing.Size( 56, 13 );
            this.label_DcsStableVersionOld.TabIndex = 0;
            this.label_DcsStableVersionOld.Text = "Stable Old";
            this.label_DcsStableVersionOld.Click += new System.EventHandler( this.Label_DcsStableVersionOld_Click );
            // 
            // label_DcsBetaVersionOld
            // 
            this.label_DcsBetaVersionOld.AutoSize = true;
            this.label_DcsBetaVersionOld.Location = new System.Drawing.Point( 169, 30 );
            this.label_DcsBetaVersionOld.Name = "label_DcsBetaVersionOld";
            this.label_DcsBetaVersionOld.Size = new System.Drawing.Size( 48, 13 );
            this.label_DcsBetaVersionOld.TabIndex = 1;
            this.label_DcsBetaVersionOld.Text = "Beta Old";
            // 
            // label_topArrow
            // 
            this.label_topArrow.AutoSize = true;
            this.label_topArrow.Location = new System.Drawing.Point( 237, 7 );
            this.label_topArrow.Name = "label_topArrow";
            this.label_topArrow.Size = new System.Drawing.Size( 16, 13 );
            this.label_topArrow.TabIndex = 2;
            this.label_topArrow.Text = "---";
            // 
            // label_bottomArrow
            // 
            this.label_bottomArrow.AutoSize = true;
            this.label_bottomArrow.Location = new System.Drawing.Point( 237, 30 );
            this.label_bottomArrow.Name = "label_bottomArrow";
            this.label_bottomArrow.Size = new System.Drawing.Size( 16, 13 );
            this.label_bottomArrow.TabIndex = 3;
            this.label_bottomArrow.Text = "---";
            // 
            // label_DcsStableVersionNew
            // 
            this.label_DcsStableVersionNew.AutoSize = true;
            this.label_DcsStableVersionNew.Location = new System.Drawing.Point( 260, 7 );
            this.label_DcsStableVersionNew.Name = "label_DcsStableVersionNew";
            this.label_DcsStableVersionNew.Size = new System.Drawing.Size( 62, 13 );
            this.label_DcsStableVersionNew.TabIndex = 4;
            this.label_DcsStableVersionNew.Text = "Stable New";
            this.label_DcsStableVersionNew.Click += new System.EventHandler( this.Label_DcsStableVersionNew_Click );
            // 
            // label_DcsBetaVersionNew
            // 
            this.label_DcsBetaVersionNew.AutoSize = true;
            this.label_DcsBetaVersionNew.Location = new System.Drawing.Point( 260, 30 );
            this.label_DcsBetaVersionNew.Name = "label_DcsBetaVersionNew";
            this.label_DcsBetaVersionNew.Size = new System.Drawing.Size( 54, 13 );
            this.label_DcsBetaVersionNew.TabIndex = 5;
            this.label_DcsBetaVersionNew.Text = "Beta New";
            // 
            // button_listen4Updates
            // 
            this.button_listen4Updates.Location = new System.Drawing.Point( 2, 2 );
            this.button_listen4Updates.Name = "button_listen4Updates";
            this.button_listen4Updates.Size = new System.Drawing.Size( 105, 23 );
            this.button_listen4Updates.TabIndex = 6;
            this.button_listen4Updates.Text = "Listen For Updates";
            this.button_listen4Updates.UseVisualStyleBackColor = true;
            this.button_listen4Updates.Click += new System.EventHandler( this.Button_listen4Updates_Click );
            // 
            // button_visitDcsSite
            // 
            this.button_visitDcsSite.Location = new System.Drawing.Point( 2, 25 );
            this.button_visitDcsSite.Name = "button_visitDcsSite";
            this.button_visitDcsSite.Size = new System.Drawing.Size( 105, 23 );
            this.button_visitDcsSite.TabIndex = 7;
            this.button_visitDcsSite.Text = "DCS Updates Site";
            this.button_visitDcsSite.UseVisualStyleBackColor = true;
            this.button_visitDcsSite.Click += new System.EventHandler( this.Button_visitDcsSite_Click );
            // 
            // label_emailAddress
            // 
            this.label_emailAddress.AutoSize = true;
            this.label_emailAddress.Location = new System.Drawing.Point( 338, 30 );
            this.label_emailAddress.Name = "label_emailAddress";
            this.label_emailAddress.Size = new System.Drawing.Size( 74, 13 );
            this.label_emailAddress.TabIndex = 8;
            this.label_emailAddress.Text = "Gmail Address";
            // 
            // label_emailPassword
            // 
            this.label_emailPassword.AutoSize = true;
            this.label_emailPassword.Location = new System.Drawing.Point( 338, 51 );
            this.label_emailPassword.Name = "label_emailPassword";
            this.label_emailPassword.Size = new System.Drawing.Size( 82, 13 );
            this.label_emailPassword.TabIndex = 9;
            this.label_emailPassword.Text = "Gmail Password";
            this.label_emailPassword.Click += new System.EventHandler( this.Label_emailPassword_Click );
            // 
            // textBox_gmailAddress
            // 
            this.textBox_gmailAddress.Location = new System.Drawing.Point( 421, 27 );
            this.textBox_gmailAddress.Name = "textBox_gmailAddress";
            this.textBox_gmailAddress.Size = new System.Drawing.Size( 56, 20 );
            this.textBox_gmailAddress.TabIndex = 10;
            this.textBox_gmailAddress.UseSystemPasswordChar = true;
            this.textBox_gmailAddress.TextChanged += new System.EventHandler( this.TextBox_gmailAddress_TextChanged );
            // 
            // textBox_gmailPassword
            // 
            this.textBox_gmailPassword.Location = new System.Drawing.Point( 421, 48 );
            this.textBox_gmailPassword.Name = "textBox_gmailPassword";
            this.textBox_gmailPassword.Size = new System.Drawing.Size( 56, 20 );
            this.textBox_gmailPassword.TabIndex = 11;
            this.textBox_gmailPassword.UseSystemPasswordChar = true;
            this.textBox_gmailPassword.TextChanged += new System.EventHandler( this.TextBox_gmailPassword_TextChanged );
            // 
            // label_updateStatus
            // 
            this.label_updateStatus.Font = new System.Drawing.Font( "Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.label_updateStatus.Location = new System.Drawing.Point( -1, 64 );
            this.label_updateStatus.Name = "label_updateStatus";
            this.label_updateStatus.Size = new System.Drawing.Size( 300, 25 );
            this.label_updateStatus.TabIndex = 12;
            this.label_updateStatus.Text = "Click \"Help\" for Instructions";
            this.label_updateStatus.Click += new System.EventHandler( this.Label_updateStatus_Click );
            // 
            // label_intervalShortcut
            // 
            this.label_intervalShortcut.AutoSize = true;
            this.label_intervalShortcut.Location = new System.Drawing.Point( 285, 73 );
            this.label_intervalShortcut.Name = "label_intervalShortcut";
            this.label_intervalShortcut.Size = new System.Drawing.Size( 42, 13 );
            this.label_intervalShortcut.TabIndex = 13;
            this.label_intervalShortcut.Text = "~Talnorio";
            this.label_intervalShortcut.Click += new System.EventHandler( this.Label_intervalShortcut_Click );
            // 
            // label_help
            // 
            this.label_help.AutoSize = true;
            this.label_help.Location = new System.Drawing.Point( 212, 51 );
            this.label_help.Name = "label_help";
            this.label_help.Size = new System.Drawing.Size( 29, 13 );
            this.label_help.TabIndex = 14;
            this.label_help.Text = "Help";
            this.label_help.Click += new System.EventHandler( this.Label_help_Click );
            // 
            // button_selectNotification
            // 
            this.button_selectNotification.Location = new System.Drawing.Point( 341, 2 );
            this.button_selectNotification.Name = "button_selectNotification";
            this.button_selectNotification.Size = new System.Drawing.Size( 136, 23 );
            this.button_selectNotification.TabIndex = 15;
            this.button_selectNotification.Text = "Select Notification Sound";
            this.button_selectNotification.UseVisualStyleBackColor = true;
            this.button_selectNotification.Click += new System.EventHandler( this.Button_selectNotification_Click );
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler( this.OpenFileDialog1_FileOk );
            // 
            // label_timeOfLastUpdateCheck
            // 
            this.label_timeOfLastUpdateCheck.AutoSize = true;
            this.label_timeOfLastUpdateCheck.Location = new System.Drawing.Point( 8, 51 );
            this.label_timeOfLastUpdateCheck.Name = "label_timeOfLastUpdateCheck";
            this.label_timeOfLastUpdateCheck.Size = new System.Drawing.Size( 76, 13 );
            this.label_timeOfLastUpdateCheck.TabIndex = 16;
            this.label_timeOfLastUpdateCheck.Text = "Last Checked:";
            this.label_timeOfLastUpdateCheck.Click += new System.EventHandler( this.Label_timeOfLastUpdateCheck_Click );
            // 
            // label_DcsStable
            // 
            this.label_DcsStable.AutoSize = true;
            this.label_DcsStable.Location = new System.Drawing.Point( 106, 7 );
            this.label_DcsStable.Name = "label_DcsStable";
            this.label_DcsStable.Size = new System.Drawing.Size( 65, 13 );
            this.label_DcsStable.TabIndex = 17;
            this.label_DcsStable.Text = "DCS Stable:";
            // 
            // label_DcsBeta
            // 
            this.label_DcsBeta.AutoSize = true;
            this.label_DcsBeta.Location = new System.Drawing.Point( 106, 30 );
            this.label_DcsBeta.Name = "label_DcsBeta";
            this.label_DcsBeta.Size = new System.Drawing.Size( 57, 13 );
            this.label_DcsBeta.TabIndex = 18;
            this.label_DcsBeta.Text = "DCS Beta:";
            // 
            // label_emailSent
            // 
            this.label_emailSent.AutoSize = true;
            this.label_emailSent.Location = new System.Drawing.Point( 253, 51 );
            this.label_emailSent.Name = "label_emailSent";
            this.label_emailSent.Size = new System.Drawing.Size( 77, 13 );
            this.label_emailSent.TabIndex = 20;
            this.label_emailSent.Text = "Email Not Sent";
            this.label_emailSent.Visible = false;
            this.label_emailSent.Click += new System.EventHandler( this.Label_emailSent_Click );
            // 
            // Timer1
            // 
            this.Timer1.Interval = 2000;
            this.Timer1.Tick += new System.EventHandler( this.Timer1_Tick_1 );
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 479, 91 );
            this.Controls.Add( this.label_emailSent );
            this.Controls.Add( this.label_DcsBeta );
            this.Controls.Add( this.label_DcsStable );
            this.Controls.Add( this.label_timeOfLastUpdateCheck );
            this.Controls.Add( this.button_selectNotification );
            this.Controls.Add( this.label_help );
            this.Controls.Add( this.label_intervalShortcut );
            this.Controls.Add( this.label_updateStatus );
            this.Controls.Add( this.textBox_gmailPassword );
            this.Controls.Add( this.textBox_gmailAddress );
            this.Controls.Add( this.label_emailPassword );
            this.Controls.Add( this.label_emailAddress );
            this.Controls.Add( this.button_visitDcsSite );
            this.Controls.Add( this.button_listen4Updates );
            this.Controls.Add( this.label_DcsBetaVersionNew );
            this.Controls.Add( this.label_DcsStableVersionNew );
            this.Controls.Add( this.label_bottomArrow );
            this.Controls.Add( this.label_topArrow );
            this.Controls.Add( this.label_DcsBetaVersionOld );
            this.Controls.Add( this.label_DcsStableVersionOld );
            this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
            this.Name = "Form1";
            this.Text = "DCS-VECANO by Talnorio v04";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.Form1_FormClosed );
            this.Load += new System.EventHandler( this.Form1_Load );
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_DcsStableVersionOld;
        private System.Windows.Forms.Label label_DcsBetaVersionOld;
        private System.Windows.Forms.Label label_topArrow;
        private System.Windows.Forms.Label label_bottomArrow;
        private System.Windows.Forms.Label label_DcsStableVersionNew;
        private System.Windows.Forms.Label label_DcsBetaVersionNew;
        private System.Windows.Forms.Button button_listen4Updates;
        private System.Windows.Forms.Button button_visitDcsSite;
        private System.Windows.Forms.Label label_emailAddress;
        private System.Windows.Forms.Label label_emailPassword;
        private System.Windows.Forms.TextBox textBox_gmailAddress;
        private System.Windows.Forms.TextBox textBox_gmailPassword;
        private System.Windows.Forms.Label label_updateStatus;
        private System.Windows.Forms.Label label_intervalShortcut;
        private System.Windows.Forms.Label label_help;
        private System.Windows.Forms.Button button_selectNotification;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label label_timeOfLastUpdateCheck;
        private System.Windows.Forms.Label label_DcsStable;
        private System.Windows.Forms.Label label_DcsBeta;
        private System.Windows.Forms.Label label_emailSent;
        private System.Windows.Forms.Timer Timer1;
    }
}
