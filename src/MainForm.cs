/*
 * Shows a tree of image files found under a configured document root, displays the selected image,
 * and keeps a description and a list of attached files in an XML file stored beside each image
 * under the image path plus ".xml". Main runs the form. The constructor shows a splash screen, and
 * Load reads the options from the DMOptions instance, registers the root with SearchFiles, fills
 * the tree and closes the splash. Selecting a leaf maps its tree path back to a disk path, loads
 * the picture and calls checkXML, which fills the editing panel or creates an empty XML file. Save
 * rewrites that XML file from the panel. The hidden lblXmlPath label carries the current XML path
 * between these steps.
 */
namespace DocuMania
{
	using System;
	using System.IO;
	using System.Collections;
	using System.Drawing;
	using System.Xml;
	using System.Diagnostics;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing.Imaging;
	using System.Drawing.Printing;

	public class MainForm : System.Windows.Forms.Form
	{
		private Hashtable allnodes			= new Hashtable();
		/// <summary>
		/// Set in MainFormLoad; FileSystemWatcher1Changed calls Refresh on it, so the watcher must
		/// not fire before it is assigned.
		/// </summary>
		internal	DMOptions dmo;
		/// <summary>
		/// Replaced in MainFormLoad by the options from dmo; the tree, file-type checks and path
		/// mapping all read this copy.
		/// </summary>
		private OptionDataStruct options	= new OptionDataStruct();
		
		//<GUI Variable> 
		private System.ComponentModel.IContainer components;
		
		private Splitter splitter1;
		private Splitter splitter2;
		private PictureBox picDocument;
		public TreeView treeDirectories;
		private ImageList imageList1;
		private FormStartUp splashScreen;
		private ToolTip ttPicture;
		private Splitter splitter3;
		private Panel panPicture;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem mnuSearch;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem mnuBreak;
		private System.Windows.Forms.MenuItem mnuExit;
		private System.Windows.Forms.ToolBar tbImage;
		private System.Windows.Forms.ToolBarButton tbStretch;
		private System.Windows.Forms.ToolBarButton tbNormal;
		private System.Windows.Forms.Panel panInformation;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblXmlPath;
		private System.Windows.Forms.ListBox listFiles;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.ContextMenu contextAddFiles;
		private System.Windows.Forms.MenuItem mnuAttachFile;
		private System.Windows.Forms.MenuItem mnuRemoveAttachment;
		private System.Windows.Forms.MenuItem mnuOpenAttachment;
		private System.Windows.Forms.MenuItem mnuOptions;
		private System.Windows.Forms.MenuItem mnuLicense;
		private System.Windows.Forms.MenuItem mnuHelp;
		private System.Windows.Forms.MenuItem mnuInfo;
		private System.Windows.Forms.MenuItem mnuView;
		private System.Windows.Forms.MenuItem mnuRefresh;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem mnuBreak2;
		private System.Windows.Forms.MenuItem mnuPrint;
		private System.Windows.Forms.MenuItem mnuPrintUnscaled;
		private System.IO.FileSystemWatcher fileSystemWatcher1;
		//</GUI Variable> 
		
		public MainForm()
		{
			InitializeComponent();

			// add the splashscreen
			this.splashScreen = new FormStartUp();
			// Shown before the form's Load work, and DoEvents lets it paint before the directory
			// scan blocks the UI thread; MainFormLoad disposes it.
			this.splashScreen.Show();
			Application.DoEvents();
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mnuRemoveAttachment = new System.Windows.Forms.MenuItem();
			this.tbImage = new System.Windows.Forms.ToolBar();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.mnuView = new System.Windows.Forms.MenuItem();
			this.contextAddFiles = new System.Windows.Forms.ContextMenu();
			this.mnuAttachFile = new System.Windows.Forms.MenuItem();
			this.mnuOptions = new System.Windows.Forms.MenuItem();
			this.mnuLicense = new System.Windows.Forms.MenuItem();
			this.panPicture = new System.Windows.Forms.Panel();
			this.mnuPrint = new System.Windows.Forms.MenuItem();
			this.treeDirectories = new System.Windows.Forms.TreeView();
			this.splitter3 = new System.Windows.Forms.Splitter();
			this.ttPicture = new System.Windows.Forms.ToolTip(this.components);
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.mnuHelp = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.mnuOpenAttachment = new System.Windows.Forms.MenuItem();
			this.mnuInfo = new System.Windows.Forms.MenuItem();
			this.tbStretch = new System.Windows.Forms.ToolBarButton();
			this.btnSave = new System.Windows.Forms.Button();
			this.mnuPrintUnscaled = new System.Windows.Forms.MenuItem();
			this.mnuBreak2 = new System.Windows.Forms.MenuItem();
			this.mnuSearch = new System.Windows.Forms.MenuItem();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.listFiles = new System.Windows.Forms.ListBox();
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.lblXmlPath = new System.Windows.Forms.Label();
			this.mnuBreak = new System.Windows.Forms.MenuItem();
			this.picDocument = new System.Windows.Forms.PictureBox();
			this.panInformation = new System.Windows.Forms.Panel();
			this.mnuExit = new System.Windows.Forms.MenuItem();
			this.tbNormal = new System.Windows.Forms.ToolBarButton();
			this.mnuRefresh = new System.Windows.Forms.MenuItem();
			this.fileSystemWatcher1 = new System.IO.FileSystemWatcher();
			((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).BeginInit();
			this.panPicture.SuspendLayout();
			this.panInformation.SuspendLayout();
			this.SuspendLayout();
			// 
			// mnuRemoveAttachment
			// 
			this.mnuRemoveAttachment.Index = 1;
			this.mnuRemoveAttachment.Text = "Remove Attachment";
			this.mnuRemoveAttachment.Click += new System.EventHandler(this.MnuRemoveAttachmentClick);
			// 
			// tbImage
			// 
			this.tbImage.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbImage.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.tbStretch,
																					   this.tbNormal});
			this.tbImage.ButtonSize = new System.Drawing.Size(48, 12);
			this.tbImage.DropDownArrows = true;
			this.tbImage.Location = new System.Drawing.Point(0, 0);
			this.tbImage.Name = "tbImage";
			this.tbImage.ShowToolTips = true;
			this.tbImage.Size = new System.Drawing.Size(615, 28);
			this.tbImage.TabIndex = 1;
			this.tbImage.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this.tbImage.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.TbImageButtonClick);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuFile,
																					  this.mnuView,
																					  this.mnuHelp});
			// 
			// menuItem6
			// 
			this.menuItem6.Index = -1;
			this.menuItem6.Text = "";
			// 
			// menuItem1
			// 
			this.menuItem1.Index = -1;
			this.menuItem1.Text = "-";
			// 
			// menuItem3
			// 
			this.menuItem3.Index = -1;
			this.menuItem3.Text = "&Search";
			// 
			// mnuView
			// 
			this.mnuView.Index = 1;
			this.mnuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuRefresh});
			this.mnuView.Text = "View";
			// 
			// contextAddFiles
			// 
			this.contextAddFiles.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.mnuAttachFile,
																							this.mnuRemoveAttachment,
																							this.mnuOpenAttachment});
			this.contextAddFiles.Popup += new System.EventHandler(this.ContextAddFilesPopup);
			// 
			// mnuAttachFile
			// 
			this.mnuAttachFile.Index = 0;
			this.mnuAttachFile.Text = "Attach File";
			this.mnuAttachFile.Click += new System.EventHandler(this.MnuAttachFileClick);
			// 
			// mnuOptions
			// 
			this.mnuOptions.Index = 1;
			this.mnuOptions.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.mnuOptions.Text = "&Options";
			this.mnuOptions.Click += new System.EventHandler(this.MnuOptionsClick);
			// 
			// mnuLicense
			// 
			this.mnuLicense.Index = 0;
			this.mnuLicense.Text = "License Information";
			this.mnuLicense.Click += new System.EventHandler(this.MnuLicenseClick);
			// 
			// panPicture
			// 
			this.panPicture.BackColor = System.Drawing.SystemColors.Control;
			this.panPicture.Controls.Add(this.tbImage);
			this.panPicture.Controls.Add(this.picDocument);
			this.panPicture.Dock = System.Windows.Forms.DockStyle.Top;
			this.panPicture.Location = new System.Drawing.Point(225, 0);
			this.panPicture.Name = "panPicture";
			this.panPicture.Size = new System.Drawing.Size(615, 344);
			this.panPicture.TabIndex = 2;
			// 
			// mnuPrint
			// 
			this.mnuPrint.Index = 2;
			this.mnuPrint.Text = "&Print Scaled";
			this.mnuPrint.Click += new System.EventHandler(this.MnuPrintClick);
			// 
			// treeDirectories
			// 
			this.treeDirectories.Dock = System.Windows.Forms.DockStyle.Left;
			this.treeDirectories.FullRowSelect = true;
			this.treeDirectories.ImageList = this.imageList1;
			this.treeDirectories.Location = new System.Drawing.Point(0, 0);
			this.treeDirectories.Name = "treeDirectories";
			this.treeDirectories.Size = new System.Drawing.Size(224, 517);
			this.treeDirectories.TabIndex = 0;
			this.treeDirectories.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeDirectoriesAfterSelect);
			// 
			// splitter3
			// 
			this.splitter3.BackColor = System.Drawing.Color.Black;
			this.splitter3.Location = new System.Drawing.Point(0, 0);
			this.splitter3.Name = "splitter3";
			this.splitter3.TabIndex = 0;
			this.splitter3.TabStop = false;
			// 
			// splitter2
			// 
			this.splitter2.BackColor = System.Drawing.Color.Black;
			this.splitter2.Cursor = System.Windows.Forms.Cursors.HSplit;
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter2.Location = new System.Drawing.Point(225, 344);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(615, 1);
			this.splitter2.TabIndex = 3;
			this.splitter2.TabStop = false;
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.Color.Black;
			this.splitter1.Location = new System.Drawing.Point(224, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(1, 517);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// mnuHelp
			// 
			this.mnuHelp.Index = 2;
			this.mnuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuLicense,
																					this.mnuBreak2,
																					this.mnuInfo});
			this.mnuHelp.Text = "Help";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World);
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(216, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Document Information";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(192, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "Document Description";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(320, 40);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(192, 16);
			this.label3.TabIndex = 3;
			this.label3.Text = "Attached Files";
			// 
			// mnuOpenAttachment
			// 
			this.mnuOpenAttachment.Index = 2;
			this.mnuOpenAttachment.Text = "Open Attachment";
			this.mnuOpenAttachment.Click += new System.EventHandler(this.MnuOpenAttachmentClick);
			// 
			// mnuInfo
			// 
			this.mnuInfo.Index = 2;
			this.mnuInfo.Text = "Info";
			this.mnuInfo.Click += new System.EventHandler(this.MnuInfoClick);
			// 
			// tbStretch
			// 
			this.tbStretch.Text = "Stretch";
			// 
			// btnSave
			// 
			this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSave.Location = new System.Drawing.Point(320, 8);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(96, 16);
			this.btnSave.TabIndex = 5;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.BtnSaveClick);
			// 
			// mnuPrintUnscaled
			// 
			this.mnuPrintUnscaled.Index = 3;
			this.mnuPrintUnscaled.Text = "Print Unscaled";
			this.mnuPrintUnscaled.Click += new System.EventHandler(this.MnuPrintUnscaledClick);
			// 
			// mnuBreak2
			// 
			this.mnuBreak2.Index = 1;
			this.mnuBreak2.Text = "-";
			// 
			// mnuSearch
			// 
			this.mnuSearch.Index = 0;
			this.mnuSearch.Shortcut = System.Windows.Forms.Shortcut.F3;
			this.mnuSearch.Text = "&Search";
			this.mnuSearch.Click += new System.EventHandler(this.MnuSearchClick);
			// 
			// txtDescription
			// 
			this.txtDescription.AllowDrop = true;
			this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.txtDescription.Location = new System.Drawing.Point(8, 56);
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDescription.Size = new System.Drawing.Size(304, 108);
			this.txtDescription.TabIndex = 2;
			this.txtDescription.Text = "";
			// 
			// listFiles
			// 
			this.listFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.listFiles.ContextMenu = this.contextAddFiles;
			this.listFiles.HorizontalScrollbar = true;
			this.listFiles.Location = new System.Drawing.Point(320, 56);
			this.listFiles.Name = "listFiles";
			this.listFiles.Size = new System.Drawing.Size(288, 108);
			this.listFiles.TabIndex = 4;
			// 
			// mnuFile
			// 
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuSearch,
																					this.mnuOptions,
																					this.mnuPrint,
																					this.mnuPrintUnscaled,
																					this.mnuBreak,
																					this.mnuExit});
			this.mnuFile.Text = "File";
			// 
			// lblXmlPath
			// 
			this.lblXmlPath.Location = new System.Drawing.Point(424, 8);
			this.lblXmlPath.Name = "lblXmlPath";
			this.lblXmlPath.Size = new System.Drawing.Size(100, 16);
			this.lblXmlPath.TabIndex = 6;
			this.lblXmlPath.Visible = false;
			// 
			// mnuBreak
			// 
			this.mnuBreak.Index = 4;
			this.mnuBreak.Text = "-";
			// 
			// picDocument
			// 
			this.picDocument.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.picDocument.Location = new System.Drawing.Point(0, 48);
			this.picDocument.Name = "picDocument";
			this.picDocument.Size = new System.Drawing.Size(616, 291);
			this.picDocument.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picDocument.TabIndex = 0;
			this.picDocument.TabStop = false;
			// 
			// panInformation
			// 
			this.panInformation.BackColor = System.Drawing.SystemColors.Control;
			this.panInformation.Controls.Add(this.lblXmlPath);
			this.panInformation.Controls.Add(this.btnSave);
			this.panInformation.Controls.Add(this.listFiles);
			this.panInformation.Controls.Add(this.label3);
			this.panInformation.Controls.Add(this.txtDescription);
			this.panInformation.Controls.Add(this.label2);
			this.panInformation.Controls.Add(this.label1);
			this.panInformation.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panInformation.Location = new System.Drawing.Point(225, 345);
			this.panInformation.Name = "panInformation";
			this.panInformation.Size = new System.Drawing.Size(615, 172);
			this.panInformation.TabIndex = 4;
			// 
			// mnuExit
			// 
			this.mnuExit.Index = 5;
			this.mnuExit.Text = "&Exit";
			this.mnuExit.Click += new System.EventHandler(this.MnuExitClick);
			// 
			// tbNormal
			// 
			this.tbNormal.Text = "Normal";
			// 
			// mnuRefresh
			// 
			this.mnuRefresh.Index = 0;
			this.mnuRefresh.Text = "Refresh";
			this.mnuRefresh.Click += new System.EventHandler(this.MnuRefreshClick);
			// 
			// fileSystemWatcher1
			// 
			this.fileSystemWatcher1.EnableRaisingEvents = false;
			this.fileSystemWatcher1.Filter = DMOptions.OptionsFile;
			this.fileSystemWatcher1.NotifyFilter = System.IO.NotifyFilters.LastWrite;
			this.fileSystemWatcher1.Path = Application.StartupPath;
			this.fileSystemWatcher1.SynchronizingObject = this;
			this.fileSystemWatcher1.Changed += new System.IO.FileSystemEventHandler(this.FileSystemWatcher1Changed);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(840, 517);
			this.Controls.Add(this.panInformation);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.panPicture);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.treeDirectories);
			this.Menu = this.mainMenu1;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "DocuMania - Document Management Tool";
			this.Resize += new System.EventHandler(this.MainFormResize);
			this.Load += new System.EventHandler(this.MainFormLoad);
			this.panPicture.ResumeLayout(false);
			this.panInformation.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).EndInit();
			this.ResumeLayout(false);

		}
		[STAThread]
		public static void Main(string[] args)
		{
			Application.Run(new MainForm());
		}
		/// <summary>
		/// Fires when the Main Form is loaded.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MainFormLoad(object sender, System.EventArgs e)
		{
			// The order of these adds fixes the image indexes used by the tree: 0 marks a file
			// with an XML file, 1 a folder, 2 a file without one.
			this.imageList1.Images.Add(Image.FromFile(Application.StartupPath + "/pics/textfile.gif"));
			this.imageList1.Images.Add(Image.FromFile(Application.StartupPath + "/pics/bf.ico"));
			this.imageList1.Images.Add(Image.FromFile(Application.StartupPath + "/pics/textfile_nodesc.gif"));
			
			
			// get root directory from options
			// load the options
			this.dmo = DMOptions.getInstance();
			this.options = this.dmo.getOptions();
			// Turned on only now, after dmo is assigned, because the Changed handler calls
			// dmo.Refresh.
			this.fileSystemWatcher1.EnableRaisingEvents = true;
			
			// An empty root means no stored options, so defaults are built (startup folder,
			// gif/jpg/bmp) and written back through setOptions.
			if (this.options.DocumentRoot == "")
			{
				//Menu Options dnt exists
				this.options.DocumentRoot = Application.StartupPath;
				ArrayList defaultTypes = new ArrayList();
				defaultTypes.Add("gif");
				defaultTypes.Add("jpg");
				defaultTypes.Add("bmp");
				this.options.FileTypes = defaultTypes;
				this.dmo.setOptions(this.options);
			}

			SearchFiles.setDocumentRoot(this.options.DocumentRoot);
			this.ReadDirectory();

			// splash some seconds so that you can see it
			System.Threading.Thread.Sleep(1000); 
			// The one-second sleep above keeps the splash visible after loading finishes; then it
			// is disposed.
			if (this.splashScreen != null)
			{
				this.splashScreen.Dispose();
			}
		}
		/// <summary>
		/// Reads Documents Root Directory
		/// </summary>
		private void ReadDirectory()
		{
			// If this folder does not exist, no root node is added and the tree stays empty.
			string startDirectory = this.options.DocumentRoot;

			//CHECK IF START DIRECTORY IS VALID
			if (Directory.Exists(startDirectory))
			{
				// Its text "Documents" (9 characters) is the prefix that
				// TreeDirectoriesAfterSelect strips from FullPath to rebuild disk paths.
				TreeNode tn = new TreeNode("Documents");
				tn.SelectedImageIndex = 1;
				tn.ImageIndex = 1;
				this.treeDirectories.Nodes.Add(tn);
				this.FillTreeViewRecursively(startDirectory, this.treeDirectories, tn);
			}
		}
		/// <summary>
		/// Documents Root Tree View 
		/// </summary>
		/// <param name="directory"></param>
		/// <param name="tv"></param>
		/// <param name="tn"></param>
		private void FillTreeViewRecursively(string directory, TreeView tv, TreeNode tn)
		{
			DirectoryInfo dinfo = new DirectoryInfo(directory);
			// ERSTELLE EINE ARRAY-VARIABLE zum auslesen der datei-endungen
			ArrayList fileTypes = this.options.FileTypes;

			// Files are listed grouped by the order of the configured types, then subfolders
			// follow. An entry with an extension that is not configured never appears.
			foreach (string fileType in fileTypes)
			{
				if (fileType != null)
				{
					FileInfo[] files = dinfo.GetFiles("*." + fileType);
					// READ FILES AND SHOW IN TREEVIEW
					foreach (FileInfo file in files)
					{
						// GRAPH FILE
						TreeNode tn2 = new TreeNode(file.Name);

						// description-file
						string fn = file.FullName+".xml";
						// The icon shows whether the XML file already exists; checkXML creates one
						// the first time the image is selected.
						if (System.IO.File.Exists(fn)) 
						{
							// describe-file found
							tn2.ImageIndex = 0;
							tn2.SelectedImageIndex = 0;
						}
						else
						{
							// no description file
							tn2.ImageIndex = 2;
							tn2.SelectedImageIndex = 2;
						}

						tn.Nodes.Add(tn2);                    
					}
				}
			}

			// Each subfolder becomes a folder node and is filled depth-first through recursion, so
			// the whole tree is read at load or refresh.
			DirectoryInfo[] subdirs = dinfo.GetDirectories();
			foreach (DirectoryInfo subdir in subdirs)
			{
				if (subdir != null)
				{
					TreeNode tn2 = new TreeNode(subdir.Name);
					tn2.ImageIndex = 1;
					tn2.SelectedImageIndex = 1;
					tn.Nodes.Add(tn2);
					//FOLDER CONTAINS SUBDIRECTORY
					this.FillTreeViewRecursively(subdir.FullName, this.treeDirectories, tn2);
				}
			}
		}	
		/// <summary>
		/// Fires when the Options Menu is selected.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MnuOptionsClick(object sender, System.EventArgs e)
		{
			//OPEN OPTIONS  FORM 
			FormOptions formOptions= new FormOptions();
			// Modal; option changes reach this form only through the options file, which the
			// watcher observes.
			formOptions.ShowDialog();
		} 
		/// <summary>
		/// Fires when the Exit Menu is selected.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MnuExitClick(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Fires when the Search Menu is selected.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MnuSearchClick(object sender, System.EventArgs e)
		{
			//OPEN SEARCH CUSTOM CONTROL 
			FormSearch formSearch = new FormSearch( this.treeDirectories);
			// The search form receives the live tree view.
			formSearch.ShowDialog();
		}
		private void MainFormResize(object sender, System.EventArgs e)
		{
			//CORRECT SIZE (EX.: WHEN SEARCH FORM IS OPENED)
			this.panInformation.Height = 220;
			// Size is the outer window height, so with a 600-pixel window the picture panel gets
			// 380 and the information panel 220.
			this.panPicture.Height = this.Size.Height - 220;
			this.panInformation.Refresh();
			this.panPicture.Refresh();
		}
		private void TreeDirectoriesAfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			
			// check for file... if file found, show it...
			// if dir, expand it
			string rootDir = this.options.DocumentRoot;
			string fileName = "";

			// FullPath is "Documents\..." for every node below the root. Length 9 is the root
			// itself, which maps to no file. Substring(10) drops "Documents\", so root "C:\docs"
			// and node "Documents\scans\a.gif" give "C:\docs\scans\a.gif".
			if (this.treeDirectories.SelectedNode.FullPath.Length > 9)
			{
				// my dumb-checking...
				if (rootDir.EndsWith("\\"))
				{
					fileName = rootDir + this.treeDirectories.SelectedNode.FullPath.Substring(10);
				}
				else
				{
					fileName = rootDir + "\\" + this.treeDirectories.SelectedNode.FullPath.Substring(10);					
				}
				// Tree paths use backslashes, so they are turned into the platform separator.
				fileName = fileName.Replace('\\', Path.DirectorySeparatorChar);
			}
			// Only leaves (no child nodes) that yield a path are treated as files; folders with
			// children are ignored.
			if (this.treeDirectories.SelectedNode.GetNodeCount(true) == 0 && fileName != "")
			{					
				// check if it's a file to display...

				string filetype = Path.GetExtension(fileName).TrimStart('.').ToLower();
				ArrayList fileTypes	= this.options.FileTypes;

				// The extension is lowercased before the check, so "A.GIF" matches "gif". Other
				// leaves clear lblXmlPath, which turns Save into the error message.
				if (fileTypes.Contains(filetype))
				{
					// The previous picture is disposed, so its file is not kept open.
					Image previous = this.picDocument.Image;
					this.picDocument.Image = Image.FromFile(fileName);
					if (previous != null)
					{
						previous.Dispose();
					}

					// tooltips (fileinfo)
					FileInfo fi = new FileInfo(fileName);
					string s = "Filename: " + fi.Name + Environment.NewLine;
					// Integer division: 1500 bytes shows as 1 Kb and 900 bytes as 0 Kb.
					s+="Size: " + fi.Length/1024 + " Kb" + Environment.NewLine;
					s+="Creationdate: " + fi.CreationTime.ToString() + Environment.NewLine;
					s+="Last Access: " + fi.LastAccessTime.ToString() + Environment.NewLine;
					this.ttPicture.SetToolTip(this.picDocument, s);
					
					// description-file
					this.lblXmlPath.Text = fileName+".xml";
					this.checkXML(this.lblXmlPath.Text);
				}
				else
				{
					// no picture
					this.lblXmlPath.Text = "";
				}
			}
		}
		private void checkXML(string path)
		{
			// An empty path leaves the panel as it was; otherwise the panel is cleared before
			// loading, so stale text from the previous image is removed.
			if (path.Length > 0)
			{
				this.txtDescription.Text = "";
				this.listFiles.Items.Clear();
				if (System.IO.File.Exists(path)) 
				{
					// file found, load xml
					XmlDocument	xmldoc = new XmlDocument();
					// With no resolver, external DTDs and entities are not fetched while loading.
					xmldoc.XmlResolver = null;
					xmldoc.Load(path);
					XmlNode rootNode = xmldoc.DocumentElement;
					if (rootNode != null)
					{
						// description
						ArrayList fileNames = new ArrayList();
						XmlNode descriptionNode = rootNode.SelectSingleNode("description");
						
						// files
						XmlNodeList nodes = rootNode.SelectNodes("files/*");
						// Every child of files is read whatever its name, so both the filename
						// elements written here and the file elements written by Save are picked
						// up.
						foreach (XmlNode xmlnode in nodes)
						{
						fileNames.Add(xmlnode.InnerText);
						}
						this.txtDescription.Text = descriptionNode.InnerText;
						if (fileNames.Count > 0)
						{
						foreach (string s in fileNames)
						{
							// Empty entries, such as the two blank filename elements in a newly
							// created file, are skipped.
							if (s != "")
							{
							this.listFiles.Items.Add(s);
							}
						}
						}
					}
				}
				else
				{
					// create XML-File here!!!
					XmlDocument xmldoc = new XmlDocument();
					xmldoc.LoadXml("<fileinfo>" + 
						"<description></description>" +
						"<files><filename></filename><filename></filename></files>" +
						"</fileinfo>");
					// Writes to lblXmlPath.Text rather than the path parameter; the only caller
					// passes that same text.
					XmlTextWriter writer = new XmlTextWriter(this.lblXmlPath.Text, null);
					writer.Formatting = Formatting.Indented;
					xmldoc.Save(writer);
					writer.Close();
					System.Console.Out.WriteLine("AddSearchFile");
					// The new XML file is registered with SearchFiles so searches include it.
					SearchFiles.addSearchFile(this.lblXmlPath.Text);
				}
			}
		}
		private void MnuAttachFileClick(object sender, System.EventArgs e)
		{
			OpenFileDialog opendlg = new OpenFileDialog();
			opendlg.Filter = "All Files|*.*";
			if (opendlg.ShowDialog() == DialogResult.OK && opendlg.FileName != "")
			{ 	
				// Only the list changes here; nothing is stored until Save rewrites the XML file.
				this.listFiles.Items.Add(opendlg.FileName);
			}
		}
		private void MnuRemoveAttachmentClick(object sender, System.EventArgs e)
		{
			if (this.listFiles.SelectedIndex != -1)
			{				
				this.listFiles.Items.RemoveAt(this.listFiles.SelectedIndex);
			}
		}
		private void MnuOpenAttachmentClick(object sender, System.EventArgs e)
		{
			if (this.listFiles.SelectedIndex != -1)
			{
                
				Process p = new Process();
				// Text of a single-selection list box is the selected entry, i.e. the attached
				// path.
				p.StartInfo.FileName = this.listFiles.Text;
				p.Start();
			}
		}
		/// <summary>
		/// Open and Remove are enabled only while an entry is selected, matching the index checks
		/// in their handlers.
		/// </summary>
		private void ContextAddFilesPopup(object sender, System.EventArgs e)
		{
			if (this.listFiles.SelectedIndex != -1)
			{
				this.mnuOpenAttachment.Enabled = true;
				this.mnuRemoveAttachment.Enabled = true;
			}
			else
			{
				this.mnuOpenAttachment.Enabled = false;
				this.mnuRemoveAttachment.Enabled = false;
			}
		}
		private void BtnSaveClick(object sender, System.EventArgs e)
		{
			// only save XML when file exists
			if (this.lblXmlPath.Text != "")
			{	
				// build XML
				XmlDocument xmldoc = new XmlDocument();
				// A fresh document is built and saved over the old one, so the file ends up
				// holding exactly the panel's description and non-empty list entries.
				xmldoc.LoadXml("<fileinfo>" + 
							"<description></description>" +
							 "<files></files>" +
							  "</fileinfo>");

				XmlNode descriptionNode = xmldoc.SelectSingleNode("fileinfo/description");				
				descriptionNode.InnerText = this.txtDescription.Text;
				XmlNode filesNode = xmldoc.SelectSingleNode("fileinfo/files");
				if (this.listFiles.Items.Count > 0)
				{
					foreach(string s in this.listFiles.Items)
					{
						if (s != "")
						{
							XmlElement el = xmldoc.CreateElement("file", "file"); 
							el.InnerText = s;
							filesNode.AppendChild(el);
						}
					}
				}

				// SAVE FILE
				XmlTextWriter writer = new XmlTextWriter(this.lblXmlPath.Text, null);
				writer.Formatting = Formatting.Indented;
				xmldoc.Save(writer);
				writer.Close();
			}
			else
			{
				MessageBox.Show("Cannot save description-file","Error",MessageBoxButtons.OK);
			}
		}
		private void MnuLicenseClick(object sender, System.EventArgs e)
		{
			//OPEN LICENSE FORM 
			FormLicense formLicense= new FormLicense();
			formLicense.ShowDialog();
		}
		private void FileSystemWatcher1Changed(object sender, System.IO.FileSystemEventArgs e)
		{
			// SynchronizingObject is this form, so this runs on the UI thread after a write to the
			// options file in the startup folder.
			dmo.Refresh();
		}
		private void MnuInfoClick(object sender, System.EventArgs e)
		{
			//OPEN INFO FORM 
			FormInfo formInfo= new FormInfo();
			formInfo.ShowDialog();
		}
		private void MnuRefreshClick(object sender, System.EventArgs e)
		{
			this.treeDirectories.BeginUpdate();
			// Cleared first because ReadDirectory adds a new root node; BeginUpdate and EndUpdate
			// hold repainting until the rescan is done.
			this.treeDirectories.Nodes.Clear();
			this.ReadDirectory();
			this.treeDirectories.EndUpdate();
		}
		private void TbImageButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// The mode is chosen by the button's caption, so renaming a toolbar button breaks the
			// match.
			if (e.Button.Text == "Stretch")
			{
				this.picDocument.SizeMode = PictureBoxSizeMode.StretchImage;
			}
			else if (e.Button.Text == "Autosize")
			{
				this.picDocument.SizeMode = PictureBoxSizeMode.AutoSize;
			}
			else if (e.Button.Text == "Normal")
			{
				this.picDocument.SizeMode = PictureBoxSizeMode.Normal;
			}
		}

		private void MnuPrintClick(object sender, System.EventArgs e)
		{                    
			PrintDocument pd = new PrintDocument(); 
			pd.PrintPage += new PrintPageEventHandler(this.pd_PrintPage);
			// Prints one page to the default printer, drawing through pd_PrintPage.
			pd.Print(); 
		}
		private void pd_PrintPage(object sender, PrintPageEventArgs ev)
		{
			// The image is drawn stretched to fill the margin rectangle, so its aspect ratio can
			// change. Before a picture is chosen, the page stays blank.
			if (this.picDocument.Image != null)
			{
				ev.Graphics.DrawImage(this.picDocument.Image, ev.MarginBounds);
			}
			ev.HasMorePages = false; //Set The Event Property HasMorePages To false, So The Print Function Won't Loop! 
		}

		private void MnuPrintUnscaledClick(object sender, System.EventArgs e)
		{                    
			PrintDocument pd = new PrintDocument(); 
			pd.PrintPage += new PrintPageEventHandler(this.pd_Unscaled_PrintPage);
			// Same as scaled printing but drawn through pd_Unscaled_PrintPage.
			pd.Print(); 
		}
		private void pd_Unscaled_PrintPage(object sender, PrintPageEventArgs ev)
		{
			// The image is drawn at its own size from the page corner, ignoring the margins. Parts
			// larger than the page are cut off. Before a picture is chosen, the page stays blank.
			if (this.picDocument.Image != null)
			{
				ev.Graphics.DrawImageUnscaled(this.picDocument.Image, ev.PageBounds.Left, ev.PageBounds.Top);
			}
			ev.HasMorePages = false; //Set The Event Property HasMorePages To false, So The Print Function Won't Loop! 
		}
	}
}
