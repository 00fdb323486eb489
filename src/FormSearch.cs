/*
 * A search dialog tied to the main window's tree. BtnSearchClick lists every document path that
 * SearchFiles reports for the entered text. Choosing an entry walks the tree from its first root
 * node, matching each folder name below the document root, and selects the node it reaches.
 */
namespace DocuMania
{
	using System;
	using System.IO;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Searches the documents' descriptions; choosing a result selects its node in the tree.
	/// </summary>
	public class FormSearch : System.Windows.Forms.Form
	{
		private TreeView treeDirectories;

		//<GUI Variable> 
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtSearch;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.ListBox listResults;
		//</GUI Variable> 

		public FormSearch(TreeView treeDirectories)
		{
			InitializeComponent();
			this.treeDirectories = treeDirectories;
		}
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtSearch = new System.Windows.Forms.TextBox();
			this.btnSearch = new System.Windows.Forms.Button();
			this.listResults = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Search for";
			// 
			// txtSearch
			// 
			this.txtSearch.Location = new System.Drawing.Point(80, 10);
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.Size = new System.Drawing.Size(200, 20);
			this.txtSearch.TabIndex = 1;
			this.txtSearch.Text = "";
			// 
			// btnSearch
			// 
			this.btnSearch.Location = new System.Drawing.Point(288, 8);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(80, 23);
			this.btnSearch.TabIndex = 2;
			this.btnSearch.Text = "Search";
			this.btnSearch.Click += new System.EventHandler(this.BtnSearchClick);
			// 
			// listResults
			// 
			this.listResults.HorizontalScrollbar = true;
			this.listResults.Location = new System.Drawing.Point(8, 40);
			this.listResults.Name = "listResults";
			this.listResults.Size = new System.Drawing.Size(360, 160);
			this.listResults.TabIndex = 3;
			this.listResults.SelectedIndexChanged += new System.EventHandler(this.ListResultsSelectedIndexChanged);
			// 
			// FormSearch
			// 
			this.AcceptButton = this.btnSearch;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(376, 208);
			this.Controls.Add(this.listResults);
			this.Controls.Add(this.btnSearch);
			this.Controls.Add(this.txtSearch);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSearch";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Search Descriptions";
			this.ResumeLayout(false);
		}
		private void BtnSearchClick(object sender, System.EventArgs e)
		{
			this.listResults.Items.Clear();
			foreach (string document in SearchFiles.search(this.txtSearch.Text))
			{
				this.listResults.Items.Add(document);
			}
		}
		/// <summary>
		/// Selects the chosen document's node, so the main window shows it.
		/// </summary>
		private void ListResultsSelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The root is read anew on each choice, so it follows changed options.
			string root = DMOptions.getInstance().getOptions().DocumentRoot;
			// Nothing is selected when no entry is chosen, the tree is empty, or the path lies
			// outside the document root.
			if (this.listResults.SelectedIndex == -1 || this.treeDirectories.Nodes.Count == 0 || !this.listResults.Text.StartsWith(root))
			{
				return;
			}
			// the tree's nodes below "Documents" follow the path below the document root
			TreeNode node = this.treeDirectories.Nodes[0];
			// With root "/r" and entry "/r/sub/b.jpg", the rest "/sub/b.jpg" splits into "sub" and
			// "b.jpg"; the empty piece before the leading separator is dropped.
			string[] parts = this.listResults.Text.Substring(root.Length).Split(new char[] {Path.DirectorySeparatorChar}, StringSplitOptions.RemoveEmptyEntries);
			foreach (string part in parts)
			{
				TreeNode child = null;
				foreach (TreeNode n in node.Nodes)
				{
					if (n.Text == part)
					{
						child = n;
						break;
					}
				}
				// A name with no matching child leaves the tree's selection unchanged.
				if (child == null)
				{
					return;
				}
				node = child;
			}
			this.treeDirectories.SelectedNode = node;
		}
	}
}
