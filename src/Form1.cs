/*
 * Settings window for two keyboard remappings: caps lock (normal, off, or acting as shift) and the
 * numeric keypad (normal, or with its top and bottom rows swapped). The choices live in the shared
 * KeyboardHook object. The radio buttons write into its m_Capslock and m_Numblock fields, and
 * ReadRegistry loads stored values into those fields and then into the buttons through SetButtons.
 * Per-user choices and the window's position, state and visibility are restored from HKCU on Load
 * and saved on close. Apply turns the choices into a binary Scancode Map and SetEntry writes it
 * under HKLM.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Collections.Generic;
using Microsoft.Win32;
using TTMyKeyboard.Properties;

namespace TTMyKeyboard
{
	/// <summary>
	/// Summary description for form1.
	/// </summary>
	public class form1 : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBoxCapslock;
		private System.Windows.Forms.RadioButton rbCapslockOff;
		private System.Windows.Forms.RadioButton rbCapslockNormal;
		private System.Windows.Forms.RadioButton rbCapslockShift;
		private System.Windows.Forms.GroupBox groupBoxNumblock;
		private System.Windows.Forms.RadioButton rbNumlockTransposed;
		private System.Windows.Forms.RadioButton rbNumlockNormal;
		private System.Windows.Forms.Button btnQuit;
		private System.Windows.Forms.Button btnMinimize;
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		private System.Windows.Forms.Button btnRegistry;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem dateiToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem beendenToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem hilfeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem onlineHilfeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem überTTMyKeyboardToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem andereProdukteVonPrivoniaToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem überUpdatesInformierenLassenonlineToolStripMenuItem;
		/// <summary>
		/// Supplied by the constructor; this form only reads and assigns its m_Capslock and
		/// m_Numblock fields and calls its MapVirtualKey helper.
		/// </summary>
		KeyboardHook m_KeyboardHook;
		/// <summary>
		/// Loaded from and saved back to the "autoupdate" value; within this file it is only
		/// carried through that round trip.
		/// </summary>
		bool m_bAutoUpdate;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(form1));
			this.groupBoxCapslock = new System.Windows.Forms.GroupBox();
			this.rbCapslockShift = new System.Windows.Forms.RadioButton();
			this.rbCapslockOff = new System.Windows.Forms.RadioButton();
			this.rbCapslockNormal = new System.Windows.Forms.RadioButton();
			this.groupBoxNumblock = new System.Windows.Forms.GroupBox();
			this.rbNumlockTransposed = new System.Windows.Forms.RadioButton();
			this.rbNumlockNormal = new System.Windows.Forms.RadioButton();
			this.btnQuit = new System.Windows.Forms.Button();
			this.btnMinimize = new System.Windows.Forms.Button();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.btnRegistry = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.dateiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.beendenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.hilfeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.onlineHilfeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.andereProdukteVonPrivoniaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.überTTMyKeyboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.überUpdatesInformierenLassenonlineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.groupBoxCapslock.SuspendLayout();
			this.groupBoxNumblock.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxCapslock
			// 
			this.groupBoxCapslock.Controls.Add(this.rbCapslockShift);
			this.groupBoxCapslock.Controls.Add(this.rbCapslockOff);
			this.groupBoxCapslock.Controls.Add(this.rbCapslockNormal);
			this.groupBoxCapslock.Location = new System.Drawing.Point(16, 32);
			this.groupBoxCapslock.Name = "groupBoxCapslock";
			this.groupBoxCapslock.Size = new System.Drawing.Size(288, 152);
			this.groupBoxCapslock.TabIndex = 0;
			this.groupBoxCapslock.TabStop = false;
			this.groupBoxCapslock.Text = "Feststelltaste";
			// 
			// rbCapslockShift
			// 
			this.rbCapslockShift.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.rbCapslockShift.Location = new System.Drawing.Point(16, 104);
			this.rbCapslockShift.Name = "rbCapslockShift";
			this.rbCapslockShift.Size = new System.Drawing.Size(256, 32);
			this.rbCapslockShift.TabIndex = 2;
			this.rbCapslockShift.TabStop = true;
			this.rbCapslockShift.Text = "Umschalttaste: Die Feststelltaste verhält sich wie die Umschalttaste.";
			this.rbCapslockShift.UseVisualStyleBackColor = true;
			// 
			// rbCapslockOff
			// 
			this.rbCapslockOff.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.rbCapslockOff.Location = new System.Drawing.Point(16, 64);
			this.rbCapslockOff.Name = "rbCapslockOff";
			this.rbCapslockOff.Size = new System.Drawing.Size(256, 32);
			this.rbCapslockOff.TabIndex = 1;
			this.rbCapslockOff.TabStop = true;
			this.rbCapslockOff.Text = "Ausschalten: Die Feststelltaste hat keine Funktion.";
			this.rbCapslockOff.UseVisualStyleBackColor = true;
			// 
			// rbCapslockNormal
			// 
			this.rbCapslockNormal.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.rbCapslockNormal.Checked = true;
			this.rbCapslockNormal.Location = new System.Drawing.Point(16, 24);
			this.rbCapslockNormal.Name = "rbCapslockNormal";
			this.rbCapslockNormal.Size = new System.Drawing.Size(256, 32);
			this.rbCapslockNormal.TabIndex = 0;
			this.rbCapslockNormal.TabStop = true;
			this.rbCapslockNormal.Text = "Normal: Die Feststelltaste verhält sich wie gewohnt.";
			this.rbCapslockNormal.UseVisualStyleBackColor = true;
			// 
			// groupBoxNumblock
			// 
			this.groupBoxNumblock.Controls.Add(this.rbNumlockTransposed);
			this.groupBoxNumblock.Controls.Add(this.rbNumlockNormal);
			this.groupBoxNumblock.Location = new System.Drawing.Point(16, 192);
			this.groupBoxNumblock.Name = "groupBoxNumblock";
			this.groupBoxNumblock.Size = new System.Drawing.Size(288, 104);
			this.groupBoxNumblock.TabIndex = 3;
			this.groupBoxNumblock.TabStop = false;
			this.groupBoxNumblock.Text = "Nummernblock";
			// 
			// rbNumlockTransposed
			// 
			this.rbNumlockTransposed.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.rbNumlockTransposed.Location = new System.Drawing.Point(16, 64);
			this.rbNumlockTransposed.Name = "rbNumlockTransposed";
			this.rbNumlockTransposed.Size = new System.Drawing.Size(256, 32);
			this.rbNumlockTransposed.TabIndex = 1;
			this.rbNumlockTransposed.TabStop = true;
			this.rbNumlockTransposed.Text = "Vertauscht: Der Nummernblock ist vertauscht (Aufbau wie ein Telefon).";
			this.rbNumlockTransposed.UseVisualStyleBackColor = true;
			// 
			// rbNumlockNormal
			// 
			this.rbNumlockNormal.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.rbNumlockNormal.Checked = true;
			this.rbNumlockNormal.Location = new System.Drawing.Point(16, 24);
			this.rbNumlockNormal.Name = "rbNumlockNormal";
			this.rbNumlockNormal.Size = new System.Drawing.Size(248, 32);
			this.rbNumlockNormal.TabIndex = 0;
			this.rbNumlockNormal.TabStop = true;
			this.rbNumlockNormal.Text = "Normal: Der Nummernblock verhält sich wie gewohnt (Aufbau wie ein Taschenrechner).";
			this.rbNumlockNormal.UseVisualStyleBackColor = true;
			// 
			// btnQuit
			// 
			this.btnQuit.Location = new System.Drawing.Point(216, 344);
			this.btnQuit.Name = "btnQuit";
			this.btnQuit.Size = new System.Drawing.Size(88, 32);
			this.btnQuit.TabIndex = 4;
			this.btnQuit.Text = "&Beenden";
			this.btnQuit.UseVisualStyleBackColor = true;
			this.btnQuit.Click += new System.EventHandler(this.btnQuit_Click);
			// 
			// btnMinimize
			// 
			this.btnMinimize.Location = new System.Drawing.Point(120, 344);
			this.btnMinimize.Name = "btnMinimize";
			this.btnMinimize.Size = new System.Drawing.Size(88, 32);
			this.btnMinimize.TabIndex = 5;
			this.btnMinimize.Text = "&Verkleinern";
			this.btnMinimize.UseVisualStyleBackColor = true;
			this.btnMinimize.Visible = false;
			this.btnMinimize.Click += new System.EventHandler(this.btnMinimize_Click);
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
			this.notifyIcon1.Text = "notifyIcon1";
			this.notifyIcon1.Click += new System.EventHandler(this.notifyIcon1_Click);
			this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
			// 
			// btnRegistry
			// 
			this.btnRegistry.Location = new System.Drawing.Point(16, 344);
			this.btnRegistry.Name = "btnRegistry";
			this.btnRegistry.Size = new System.Drawing.Size(88, 32);
			this.btnRegistry.TabIndex = 6;
			this.btnRegistry.Text = "&Anwenden";
			this.btnRegistry.UseVisualStyleBackColor = true;
			this.btnRegistry.Click += new System.EventHandler(this.btnRegistry_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 304);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(264, 32);
			this.label1.TabIndex = 7;
			this.label1.Text = "Die Einstellungen gelten für alle Benutzer dieses Computers.";
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dateiToolStripMenuItem,
            this.hilfeToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(323, 24);
			this.menuStrip1.TabIndex = 8;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// dateiToolStripMenuItem
			// 
			this.dateiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.beendenToolStripMenuItem});
			this.dateiToolStripMenuItem.Name = "dateiToolStripMenuItem";
			this.dateiToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.dateiToolStripMenuItem.Text = "&Datei";
			// 
			// beendenToolStripMenuItem
			// 
			this.beendenToolStripMenuItem.Name = "beendenToolStripMenuItem";
			this.beendenToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
			this.beendenToolStripMenuItem.Text = "&Beenden";
			this.beendenToolStripMenuItem.Click += new System.EventHandler(this.beendenToolStripMenuItem_Click);
			// 
			// hilfeToolStripMenuItem
			// 
			this.hilfeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.onlineHilfeToolStripMenuItem,
            this.überUpdatesInformierenLassenonlineToolStripMenuItem,
            this.andereProdukteVonPrivoniaToolStripMenuItem,
            this.überTTMyKeyboardToolStripMenuItem});
			this.hilfeToolStripMenuItem.Name = "hilfeToolStripMenuItem";
			this.hilfeToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
			this.hilfeToolStripMenuItem.Text = "&Hilfe";
			// 
			// onlineHilfeToolStripMenuItem
			// 
			this.onlineHilfeToolStripMenuItem.Name = "onlineHilfeToolStripMenuItem";
			this.onlineHilfeToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
			this.onlineHilfeToolStripMenuItem.Text = "Hilfe (online)";
			this.onlineHilfeToolStripMenuItem.Click += new System.EventHandler(this.onlineHilfeToolStripMenuItem_Click);
			// 
			// andereProdukteVonPrivoniaToolStripMenuItem
			// 
			this.andereProdukteVonPrivoniaToolStripMenuItem.Name = "andereProdukteVonPrivoniaToolStripMenuItem";
			this.andereProdukteVonPrivoniaToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
			this.andereProdukteVonPrivoniaToolStripMenuItem.Text = "Andere Produkte von Privonia (online)";
			this.andereProdukteVonPrivoniaToolStripMenuItem.Click += new System.EventHandler(this.andereProdukteVonPrivoniaToolStripMenuItem_Click);
			// 
			// überTTMyKeyboardToolStripMenuItem
			// 
			this.überTTMyKeyboardToolStripMenuItem.Name = "überTTMyKeyboardToolStripMenuItem";
			this.überTTMyKeyboardToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
			this.überTTMyKeyboardToolStripMenuItem.Text = "Über TTMyKeyboard";
			this.überTTMyKeyboardToolStripMenuItem.Click += new System.EventHandler(this.überTTMyKeyboardToolStripMenuItem_Click);
			// 
			// überUpdatesInformierenLassenonlineToolStripMenuItem
			// 
			this.überUpdatesInformierenLassenonlineToolStripMenuItem.Name = "überUpdatesInformierenLassenonlineToolStripMenuItem";
			this.überUpdatesInformierenLassenonlineToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
			this.überUpdatesInformierenLassenonlineToolStripMenuItem.Text = "Über Updates informieren lassen (online)";
			this.überUpdatesInformierenLassenonlineToolStripMenuItem.Click += new System.EventHandler(this.überUpdatesInformierenLassenonlineToolStripMenuItem_Click);
			// 
			// form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(323, 386);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnRegistry);
			this.Controls.Add(this.btnMinimize);
			this.Controls.Add(this.btnQuit);
			this.Controls.Add(this.groupBoxNumblock);
			this.Controls.Add(this.groupBoxCapslock);
			this.Controls.Add(this.menuStrip1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.HelpButton = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.MaximizeBox = false;
			this.Name = "form1";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "TTMyKeyboard - meine Tastatur gehört mir.";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.form1_FormClosed);
			this.SizeChanged += new System.EventHandler(this.form1_SizeChanged);
			this.Load += new System.EventHandler(this.form1_Load);
			this.groupBoxCapslock.ResumeLayout(false);
			this.groupBoxNumblock.ResumeLayout(false);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The hook must be set before Load runs, since ReadRegistry writes into it straight away.
		/// </summary>
		public form1( KeyboardHook keyboardHook )
		{
			InitializeComponent();
			m_KeyboardHook = keyboardHook;
		}

		/// <summary>
		/// Handlers are attached only after ReadRegistry has run, so SetButtons ticking buttons
		/// from stored settings does not raise rb_CheckedChanged.
		/// </summary>
		void form1_Load(object sender, System.EventArgs e)
		{
			// read current settings
			ReadRegistry();
			// add events to radiobuttons
			foreach (Control ctrl in groupBoxCapslock.Controls)
			{
				// The string compare matches only the exact RadioButton type, so other controls or
				// subclasses in the group box get no handler.
				if (ctrl.GetType().ToString() == "System.Windows.Forms.RadioButton")
				{
					RadioButton rb = (RadioButton)ctrl;
					rb.CheckedChanged += new EventHandler(this.rb_CheckedChanged);
				}
			}
			foreach (Control ctrl in groupBoxNumblock.Controls)
			{
				if (ctrl.GetType().ToString() == "System.Windows.Forms.RadioButton")
				{
					RadioButton rb = (RadioButton)ctrl;
					rb.CheckedChanged += new EventHandler(this.rb_CheckedChanged);
				}
			}
		}

		/// <summary>
		/// Saving here means any close path, button, menu or title bar, persists the current
		/// choices and window placement.
		/// </summary>
		private void form1_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			WriteRegistry();
		}

		private void btnQuit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnMinimize_Click(object sender, System.EventArgs e)
		{
			this.Visible = false;
		}

		private void notifyIcon1_Click(object sender, System.EventArgs e)
		{
			this.Visible = true;
			this.WindowState = System.Windows.Forms.FormWindowState.Normal;
		}

		/// <summary>
		/// One mouse click on the tray icon raises both Click and MouseClick, and each restores
		/// visibility and Normal state, so the work is done twice with the same result.
		/// </summary>
		private void notifyIcon1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.Visible = true;
			this.WindowState = System.Windows.Forms.FormWindowState.Normal;
		}

		private void form1_SizeChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Opens, creating it if missing, HKCU\Software\&lt;CompanyName&gt;\&lt;ProductName&gt;.
		/// Absent values fall back to Normal for both modes, visible, the current desktop location,
		/// the current window state and autoupdate off. Booleans are stored as 0/1 numbers and read
		/// through Int16 and then Boolean.
		/// </summary>
		private void ReadRegistry()
		{
			RegistryKey key1 = Registry.CurrentUser.CreateSubKey("Software");
			if (key1 != null)
			{
				RegistryKey key2 = key1.CreateSubKey(Application.CompanyName);
				if (key2 != null)
				{
					RegistryKey key3 = key2.CreateSubKey(Application.ProductName);
					if (key3 != null)
					{
						m_KeyboardHook.m_Capslock = (KeyboardHook.CAPSLOCK)Convert.ToInt16(key3.GetValue("capslocked", KeyboardHook.CAPSLOCK.Normal));
						m_KeyboardHook.m_Numblock = (KeyboardHook.NUMBLOCK)Convert.ToInt16(key3.GetValue("numblock", KeyboardHook.NUMBLOCK.Normal));
						// Must follow the two assignments above, because SetButtons ticks buttons
						// from the hook's fields.
						SetButtons();
						this.Visible = Convert.ToBoolean(Convert.ToInt16(key3.GetValue("v", 1)));
						this.Location = new Point(Convert.ToInt16(key3.GetValue("x", this.DesktopLocation.X)), Convert.ToInt16(key3.GetValue("y", this.DesktopLocation.Y)));
						this.WindowState = (FormWindowState)Convert.ToInt16(key3.GetValue("m", this.WindowState));
						m_bAutoUpdate = Convert.ToBoolean(Convert.ToInt16(key3.GetValue("autoupdate", false)));
						key3.Close();
					}
					key2.Close();
				}
				key1.Close();
			}
		}

		/// <summary>
		/// Mirror of ReadRegistry using the same key path and value names, so both methods must
		/// change together.
		/// </summary>
		private void WriteRegistry()
		{
			RegistryKey key1 = Registry.CurrentUser.CreateSubKey("Software");
			if (key1 != null)
			{
				RegistryKey key2 = key1.CreateSubKey(Application.CompanyName);
				if (key2 != null)
				{
					RegistryKey key3 = key2.CreateSubKey(Application.ProductName);
					if (key3 != null)
					{
						key3.SetValue("capslocked", Convert.ToInt16(m_KeyboardHook.m_Capslock));
						key3.SetValue("numblock", Convert.ToInt16(m_KeyboardHook.m_Numblock));
						Rectangle rect = new Rectangle(this.Location, this.Size);
						// When the window is minimized or maximized, Location and Size describe
						// that state. RestoreBounds is saved instead, so the next start reopens at
						// the normal position and then reapplies state "m".
						if (this.WindowState != FormWindowState.Normal)
							rect = this.RestoreBounds;
						key3.SetValue("x", rect.X);
						key3.SetValue("y", rect.Y);
						key3.SetValue("m", Convert.ToInt16(this.WindowState));
						// A form hidden by btnMinimize is saved as 0 here, and the next
						// ReadRegistry hides it again at start.
						key3.SetValue("v", Convert.ToInt16(this.Visible));
						key3.SetValue("autoupdate", Convert.ToInt16(m_bAutoUpdate));
						key3.Close();
					}
					key2.Close();
				}
				key1.Close();
			}
		}

		/// <summary>
		/// Fires for the button being unchecked as well as the one being checked. Every button is
		/// re-read each time, so the fields match the ticked button whichever event comes last.
		/// Changes reach the system only when Apply is pressed.
		/// </summary>
		void rb_CheckedChanged(object sender, System.EventArgs e)
		{
			// Capslock
			if (rbCapslockNormal.Checked) m_KeyboardHook.m_Capslock = KeyboardHook.CAPSLOCK.Normal;
			if (rbCapslockOff.Checked) m_KeyboardHook.m_Capslock = KeyboardHook.CAPSLOCK.Off;
			if (rbCapslockShift.Checked) m_KeyboardHook.m_Capslock = KeyboardHook.CAPSLOCK.Shift;
			// Numlock
			if (rbNumlockNormal.Checked) m_KeyboardHook.m_Numblock = KeyboardHook.NUMBLOCK.Normal;
			if (rbNumlockTransposed.Checked) m_KeyboardHook.m_Numblock = KeyboardHook.NUMBLOCK.Transposed;
		}

		/// <summary>
		/// Ticking a radio button unchecks its siblings in the same group box, so only one
		/// assignment per group takes effect. A stored value matching no enum member leaves the
		/// current ticks unchanged.
		/// </summary>
		private void SetButtons()
		{
			// Capslock
			if (m_KeyboardHook.m_Capslock == KeyboardHook.CAPSLOCK.Normal) rbCapslockNormal.Checked = true;
			if (m_KeyboardHook.m_Capslock == KeyboardHook.CAPSLOCK.Off) rbCapslockOff.Checked = true;
			if (m_KeyboardHook.m_Capslock == KeyboardHook.CAPSLOCK.Shift) rbCapslockShift.Checked = true;
			// Numlock
			if (m_KeyboardHook.m_Numblock == KeyboardHook.NUMBLOCK.Normal) rbNumlockNormal.Checked = true;
			if (m_KeyboardHook.m_Numblock == KeyboardHook.NUMBLOCK.Transposed) rbNumlockTransposed.Checked = true;
		}

		/// <summary>
		/// Builds the map as 16-bit words, two per 32-bit entry: six header words (version, flags,
		/// entry count), then one pair per remapped key, then a zero terminator pair.
		/// </summary>
		private void btnRegistry_Click(object sender, System.EventArgs e)
		{
			List<UInt16> scancodeMap = new List<UInt16>();

			// Version (4 Byte) - always 0
			scancodeMap.Add( 0 );
			scancodeMap.Add( 0 );
			// Flags (4 Byte) - always 0
			scancodeMap.Add( 0 );
			scancodeMap.Add( 0 );

			// Anzahl der Einträge inklusive dieses und des abschkießenden 0 Eintrages
			scancodeMap.Add( 0 );
			scancodeMap.Add( 2 ); // minimum, wird am ende wieder überschrieben

			// Anpassungen
			if (m_KeyboardHook.m_Capslock == KeyboardHook.CAPSLOCK.Shift)
			{
				// In each pair the first word becomes the high word of the packed entry and the
				// second the low word, as the loop below shows.
				scancodeMap.Add( (UInt16) KeyboardHook.MapVirtualKey(KeyboardHook.VK_CAPITAL) ); // caps = shift
				scancodeMap.Add( (UInt16) KeyboardHook.MapVirtualKey(KeyboardHook.VK_LSHIFT) );	 // shift = caps
			}
			else if (m_KeyboardHook.m_Capslock == KeyboardHook.CAPSLOCK.Off)
			{
				scancodeMap.Add( (UInt16) KeyboardHook.MapVirtualKey(KeyboardHook.VK_CAPITAL) ); // caps = 0
				scancodeMap.Add( 0 );
			}
			if (m_KeyboardHook.m_Numblock == KeyboardHook.NUMBLOCK.Transposed)
			{
				// Six pairs swap the rows 1↔7, 2↔8 and 3↔9, with each direction listed separately
				// so the swap works both ways.
				scancodeMap.Add( (UInt16) KeyboardHook.MapVirtualKey(KeyboardHook.VK_NUMPAD1) );
				scancodeMap.Add( (UInt16) KeyboardHook.MapVirtualKey(KeyboardHook.VK_NUMPAD7) );

				scancodeMap.Add( (UInt16) KeyboardHook.MapVirtualKey(KeyboardHook.VK_NUMPAD2) );
				scancodeMap.Add( (UInt16) KeyboardHook.MapVirtualKey(KeyboardHook.VK_NUMPAD8) );

				scancodeMap.Add( (UInt16) KeyboardHook.MapVirtualKey(KeyboardHook.VK_NUMPAD3) );
				scancodeMap.Add( (UInt16) KeyboardHook.MapVirtualKey(KeyboardHook.VK_NUMPAD9) );

				scancodeMap.Add( (UInt16) KeyboardHook.MapVirtualKey(KeyboardHook.VK_NUMPAD7) );
				scancodeMap.Add( (UInt16) KeyboardHook.MapVirtualKey(KeyboardHook.VK_NUMPAD1) );

				scancodeMap.Add( (UInt16) KeyboardHook.MapVirtualKey(KeyboardHook.VK_NUMPAD8) );
				scancodeMap.Add( (UInt16) KeyboardHook.MapVirtualKey(KeyboardHook.VK_NUMPAD2) );

				scancodeMap.Add( (UInt16) KeyboardHook.MapVirtualKey(KeyboardHook.VK_NUMPAD9) );
				scancodeMap.Add( (UInt16) KeyboardHook.MapVirtualKey(KeyboardHook.VK_NUMPAD3) );
			}

			// Abschlußzeichen
			scancodeMap.Add( 0 );
			scancodeMap.Add( 0 );

			// The count excludes the header: (Count - 6) / 2. Example: Shift plus Transposed gives
			// 6 + 2 + 12 + 2 = 22 words, so 8 entries, seven mappings plus the terminator. With
			// both modes Normal it is 8 words and a count of 1. Index 5 is the low word of the
			// third entry, where the packing puts the count.
			scancodeMap[5] = (UInt16)((scancodeMap.Count-6)/2);

			// Two bytes per 16-bit word.
			byte[] locscancodemap = new byte[scancodeMap.Count*2];

			int nCount=0;
			for (int i=0; i < scancodeMap.Count; i+=2)
			{
				// Combines a pair as (first << 16) + second and writes it least significant byte
				// first. Example: the pair (0x1234, 0x5678) gives the bytes 78 56 34 12.
				uint temp = ((uint)scancodeMap[i]<<16) + scancodeMap[i+1];
				locscancodemap[nCount++] = (byte)(temp & 0xFF);
				locscancodemap[nCount++] = (byte)((temp>>8) & 0xFF);
				locscancodemap[nCount++] = (byte)((temp>>16) & 0xFF);
				locscancodemap[nCount++] = (byte)((temp>>24) & 0xFF);
			}
			// With both modes Normal the map still gets written, holding only the header and the
			// terminator.
			SetEntry(locscancodemap);
		}

		/// <summary>
		/// Writes bArr as the binary "Scancode Map" value under HKLM Keyboard Layout, or deletes
		/// that value when bArr is null, without failing if it is already absent. Errors are not
		/// rethrown; success or failure is reported by message box. The method is static so
		/// Uninstall can call it without a form instance.
		/// </summary>
		public static void SetEntry(byte[] bArr)
		{
			string strErr = "";
			try
			{
				// Opening the key for writing without enough rights raises the SecurityException
				// handled below.
				RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Keyboard Layout", true);
				if (key != null)
				{
					if (bArr != null) key.SetValue("Scancode Map", bArr);
					else key.DeleteValue("Scancode Map", false);
					key.Close();
				}
				else
				{
					strErr = "Der benötige Registry-Key wurde nicht gefunden. Handelt es sich wirklich um ein 32-Bit Windows XP oder 32-Bit Windows Vista?";
				}
			}
			catch (System.Security.SecurityException)
			{
				strErr = "Sie haben nicht die nötige Berechtigung, um auf die Registry zugreifen zu können. Bitte starten Sie das Programm als Administrator und versuchen Sie es erneut.\r\n\r\n";
				strErr += "In Windows XP können Sie sich hierzu abmelden, um sich dann neu als Administrator anzumelden.\r\n\r\n";
				strErr += "In Windows Vista können Sie mit der rechten Maustaste auf das Programmsymbol von TTMyKeyboard klicken und 'Als Administrator ausführen' wählen.\r\n\r\n";
				strErr += "Sollten Sie beide Möglichkeiten nicht haben, wenden Sie sich bitte an Ihren Systemadministrator.";
			}
			catch (Exception)
			{
				strErr = "Es ist ein unbekannter Fehler aufgetreten.";
			}
			// An empty strErr means neither the missing-key branch nor a catch ran.
			if (strErr == "")
			{
				MessageBox.Show("Die Änderungen wurden übernommen. Leider muss Windows neu gestartet werden, damit diese wirksam werden.\r\nVielen Dank für die Verwendung unserer Software, wir wünschen Ihnen angenehmes Arbeiten und einen schönen Tag.", "Bitte neu starten", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				MessageBox.Show(strErr, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void beendenToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void onlineHilfeToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				Process.Start("http://www.vendor.example/tools/ttmykeyboard/anleitung.htm");
			}
			catch (Exception)
			{
				// current WebPage could not be loaded
			}
		}

		private void überUpdatesInformierenLassenonlineToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				// open the webpage
				Process.Start("http://www.vendor.example/service/newsletter.htm");
			}
			catch (Exception)
			{
				// current WebPage could not be loaded
			}
		}

		private void andereProdukteVonPrivoniaToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				// open the webpage
				Process.Start("http://www.vendor.example/");
			}
			catch (Exception)
			{
				// current WebPage could not be loaded
			}
		}

		private void überTTMyKeyboardToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Modal: blocks this form until the About dialog is closed.
			About dlg = new About();
			dlg.ShowDialog();
		}
	}
}
