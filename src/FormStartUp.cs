/*
 * A borderless, screen-centred splash window showing only the program's title in a large bold
 * label that fills it.
 */
namespace DocuMania
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// The splash screen shown while the main window loads.
	/// </summary>
	public class FormStartUp : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblTitle;

		public FormStartUp()
		{
			InitializeComponent();
		}
		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblTitle.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Bold);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "DocuMania - Document Management Tool";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// FormStartUp
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(400, 150);
			this.Controls.Add(this.lblTitle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FormStartUp";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "DocuMania";
			this.ResumeLayout(false);
		}
	}
}
