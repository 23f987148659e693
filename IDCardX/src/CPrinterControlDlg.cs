/*
 * Shows a fixed dialog with three buttons that ask the card production service to move the card to
 * the contact chip station or the contactless chip station, or to eject it. Each button handler
 * disables the buttons and passes a position keyword to OnMoveTo. OnMoveTo builds an XML job and
 * sends it through the service proxy, waiting for the answer. The handler then re-enables the
 * buttons.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using IDCardX.IDExpertSDK;

namespace IDCardX
{
	public class CPrinterControlDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnPosContactChip;
		private System.Windows.Forms.Button btnPosProximityChip;
		private System.Windows.Forms.Button btnPosEject;

		private System.ComponentModel.IContainer components;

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
			this.btnPosContactChip = new System.Windows.Forms.Button();
			this.btnPosProximityChip = new System.Windows.Forms.Button();
			this.btnPosEject = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnPosContactChip
			// 
			this.btnPosContactChip.Location = new System.Drawing.Point(13, 15);
			this.btnPosContactChip.Name = "btnPosContactChip";
			this.btnPosContactChip.Size = new System.Drawing.Size(223, 26);
			this.btnPosContactChip.TabIndex = 0;
			this.btnPosContactChip.Text = "Move Card To Contact Chip Position";
			this.btnPosContactChip.UseVisualStyleBackColor = true;
			this.btnPosContactChip.Click += new System.EventHandler(this.OnPosContactChip);
			// 
			// btnPosProximityChip
			// 
			this.btnPosProximityChip.Location = new System.Drawing.Point(13, 50);
			this.btnPosProximityChip.Name = "btnPosProximityChip";
			this.btnPosProximityChip.Size = new System.Drawing.Size(223, 26);
			this.btnPosProximityChip.TabIndex = 1;
			this.btnPosProximityChip.Text = "Move Card To Contactless Chip Position";
			this.btnPosProximityChip.UseVisualStyleBackColor = true;
			this.btnPosProximityChip.Click += new System.EventHandler(this.OnPosProximityChip);
			// 
			// btnPosEject
			// 
			this.btnPosEject.Location = new System.Drawing.Point(13, 86);
			this.btnPosEject.Name = "btnPosEject";
			this.btnPosEject.Size = new System.Drawing.Size(223, 26);
			this.btnPosEject.TabIndex = 2;
			this.btnPosEject.Text = "&Eject Card";
			this.btnPosEject.UseVisualStyleBackColor = true;
			this.btnPosEject.Click += new System.EventHandler(this.OnPosEject);
			// 
			// CPrinterControlDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(248, 124);
			this.Controls.Add(this.btnPosEject);
			this.Controls.Add(this.btnPosProximityChip);
			this.Controls.Add(this.btnPosContactChip);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CPrinterControlDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Printer Control";
			this.ResumeLayout(false);
		}
		#endregion

		public CPrinterControlDlg()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Only "contact", "contactless" and "eject" add a card element; any other keyword sends
		/// just the XML declaration.
		/// </summary>
		private void OnMoveTo(string strPosition)
		{
			string strInputXml = "<?xml version=\"1.0\"?>";

			if (strPosition == "contact")
			{
				strInputXml += "<card><applications mode=\"printer_control\"><chip produce=\"true\"/></applications></card>";
			}			
			if (strPosition == "contactless")
			{
				strInputXml += "<card><applications mode=\"printer_control\"><mifare produce=\"true\"/></applications></card>";
			}			
			if (strPosition == "eject")
			{
				strInputXml += "<card><applications mode=\"printer_control\" eject=\"true\"/></card>";
			}			
				
			IDProductionService IDProductionProxy = new IDProductionService();
			string strOutputXml;
			string strRetString;
			// This call waits for the service to answer before the handler returns and the buttons
			// come back; a failure, or an error that it reports, is shown in a message box.
			try
			{
				int res = IDProductionProxy.CardJob(strInputXml, out strRetString, out strOutputXml);	
				// A nonzero result is treated as an error code and shown together with the text
				// the service returned.
				if(res != 0)
					CIDCardXForm.DisplayError(res, strRetString);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Exceptions from the job call are caught inside OnMoveTo, so they do not skip the
		/// EnableControls(true) step that follows.
		/// </summary>
		private void OnPosContactChip(object sender, System.EventArgs e)
		{
			EnableControls(false);

			OnMoveTo("contact");

			EnableControls(true);
		}

		private void OnPosProximityChip(object sender, System.EventArgs e)
		{
			EnableControls(false);

			OnMoveTo("contactless");

			EnableControls(true);
		}

		private void OnPosEject(object sender, System.EventArgs e)
		{
			EnableControls(false);

			OnMoveTo("eject");

			EnableControls(true);
		}

		/// <summary>
		/// The handlers call this with false before a job and with true after it, toggling all
		/// three buttons together.
		/// </summary>
		private void EnableControls(bool bEnable)
		{
			btnPosContactChip.Enabled = bEnable;
			btnPosProximityChip.Enabled = bEnable;
			btnPosEject.Enabled = bEnable;
		}
	}
}
