/*
 * Asks at uninstall whether to keep the keyboard remapping. Each button closes the dialog through
 * its DialogResult, OK or Cancel. Only OK makes the closed handler remove the Scancode Map value
 * through form1.SetEntry(null), which shows its own success or error message.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace TTMyKeyboard
{
	/// <summary>
	/// Summary description for Uninstall.
	/// </summary>
	public class Uninstall : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btClearUp;
		private System.Windows.Forms.Button btLeave;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.btClearUp = new System.Windows.Forms.Button();
			this.btLeave = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(280, 72);
			this.label1.TabIndex = 0;
			this.label1.Text = "Vielen Dank für die Verwendung unserer Software. Sollten Sie diese deinstallieren," +
				" weil Sie Probleme hatten, so können Sie uns Ihre Meinung oder Fehlerberichte g" +
				"erne unter vendor.example mitteilen.";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 104);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(280, 48);
			this.label2.TabIndex = 1;
			this.label2.Text = "Möchten Sie die aktuellen Keyboardeinstellngen nach der Deinstallation beibehalte" +
				"n oder den Normalzustand wieder herstellen?";
			// 
			// btClearUp
			// 
			this.btClearUp.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btClearUp.Location = new System.Drawing.Point(16, 176);
			this.btClearUp.Name = "btClearUp";
			this.btClearUp.Size = new System.Drawing.Size(136, 64);
			this.btClearUp.TabIndex = 2;
			this.btClearUp.Text = "Programm vollständig entfernen. Änderungen an der Tastatur gehen dabei verloren.";
			this.btClearUp.UseVisualStyleBackColor = true;
			// 
			// btLeave
			// 
			this.btLeave.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btLeave.Location = new System.Drawing.Point(160, 176);
			this.btLeave.Name = "btLeave";
			this.btLeave.Size = new System.Drawing.Size(136, 64);
			this.btLeave.TabIndex = 3;
			this.btLeave.Text = "Programm entfernen, aber Änderungen an der Tastatur beibehalten.";
			this.btLeave.UseVisualStyleBackColor = true;
			// 
			// Uninstall
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(308, 273);
			this.Controls.Add(this.btLeave);
			this.Controls.Add(this.btClearUp);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Uninstall";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Aufräumen";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Uninstall_FormClosed);
			this.ResumeLayout(false);

		}
		#endregion

		public Uninstall()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Closing through the title bar instead of a button leaves DialogResult other than OK, so
		/// the mapping stays in place.
		/// </summary>
		private void Uninstall_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
				form1.SetEntry(null);
		}
	}
}
