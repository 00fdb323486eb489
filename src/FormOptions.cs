/*
 * Edits the shared options. The constructor copies the document root and the type list from the
 * DMOptions singleton into two text boxes. BtnOKClick parses them back, has DMOptions write the
 * options file, and rescans the side files under the new root. Cancel changes nothing, because the
 * options object is only touched in BtnOKClick.
 */
namespace DocuMania
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Edits the document root and the file types shown in the tree.
	/// </summary>
	public class FormOptions : System.Windows.Forms.Form
	{
		private DMOptions dmo;
		private OptionDataStruct options;

		//<GUI Variable> 
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtDocumentRoot;
		private System.Windows.Forms.TextBox txtFileTypes;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		//</GUI Variable> 

		public FormOptions()
		{
			InitializeComponent();

			this.dmo = DMOptions.getInstance();
			// This is the very object DMOptions holds, so the assignments in BtnOKClick change the
			// shared options even before setOptions writes them.
			this.options = this.dmo.getOptions();
			this.txtDocumentRoot.Text = this.options.DocumentRoot;
			this.txtFileTypes.Text = String.Join(", ", (string[])this.options.FileTypes.ToArray(typeof(string)));
		}
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtDocumentRoot = new System.Windows.Forms.TextBox();
			this.txtFileTypes = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Document Root";
			// 
			// txtDocumentRoot
			// 
			this.txtDocumentRoot.Location = new System.Drawing.Point(104, 8);
			this.txtDocumentRoot.Name = "txtDocumentRoot";
			this.txtDocumentRoot.Size = new System.Drawing.Size(264, 20);
			this.txtDocumentRoot.TabIndex = 1;
			this.txtDocumentRoot.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "File Types";
			// 
			// txtFileTypes
			// 
			this.txtFileTypes.Location = new System.Drawing.Point(104, 40);
			this.txtFileTypes.Name = "txtFileTypes";
			this.txtFileTypes.Size = new System.Drawing.Size(264, 20);
			this.txtFileTypes.TabIndex = 3;
			this.txtFileTypes.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(208, 72);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.BtnOKClick);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(293, 72);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			// 
			// FormOptions
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(376, 104);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtFileTypes);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtDocumentRoot);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormOptions";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Stores the entered options; the types are trimmed and lowercase, as the tree compares
		/// them.
		/// </summary>
		private void BtnOKClick(object sender, System.EventArgs e)
		{
			ArrayList types = new ArrayList();
			// Splitting " PNG , gif," yields "png" and "gif"; the empty piece after the last comma
			// is skipped.
			foreach (string type in this.txtFileTypes.Text.Split(','))
			{
				if (type.Trim() != "")
				{
					types.Add(type.Trim().ToLower());
				}
			}
			this.options.DocumentRoot = this.txtDocumentRoot.Text;
			this.options.FileTypes = types;
			this.dmo.setOptions(this.options);
			SearchFiles.setDocumentRoot(this.options.DocumentRoot);
		}
	}
}
