/*
 * A fixed-size dialog showing a read-only, multiline licence statement set at design time, closed
 * by its OK button, which also answers Enter.
 */
namespace DocuMania
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Shows the licence statement.
	/// </summary>
	public class FormLicense : System.Windows.Forms.Form
	{
		//<GUI Variable> 
		private System.Windows.Forms.TextBox txtLicense;
		private System.Windows.Forms.Button btnOK;
		//</GUI Variable> 

		public FormLicense()
		{
			InitializeComponent();
		}
		private void InitializeComponent()
		{
			this.txtLicense = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// txtLicense
			// 
			this.txtLicense.Location = new System.Drawing.Point(8, 8);
			this.txtLicense.Multiline = true;
			this.txtLicense.Name = "txtLicense";
			this.txtLicense.ReadOnly = true;
			this.txtLicense.Size = new System.Drawing.Size(344, 96);
			this.txtLicense.TabIndex = 0;
			this.txtLicense.TabStop = false;
			this.txtLicense.Text = "DocuMania - Document Management Tool\r\n\r\n" +
				"All rights stay with the authors. No licence is granted to copy, change or " +
				"pass on this program without their permission.";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(277, 112);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			// 
			// FormLicense
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(360, 144);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtLicense);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormLicense";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "License Information";
			this.ResumeLayout(false);
		}
	}
}
