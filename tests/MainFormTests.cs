/*
 * UI tests that drive MainForm through the Harness on generated document folders. They check the
 * tree, the document view, side files, attachments, printing, search, the options dialog and the
 * watch on the options file. Parallel runs are turned off because the tests share the DMOptions
 * singleton, the options file beside the program and SearchFiles' static list.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DocuMania.Tests
{
	using System;
	using System.IO;
	using System.Linq;
	using System.Diagnostics;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.Threading;
	using System.Windows.Forms;
	using System.Xml;
	using Xunit;

	/// <summary>
	/// As an IDisposable test class, xUnit builds one instance per test and disposes it afterwards,
	/// which stops and frees the forms that test started.
	/// </summary>
	public class MainFormTests : Harness
	{
		private static string[] Texts(TreeNode node)
		{
			return node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
		}

		[Fact]
		public void StartShowsTypedFilesThenFoldersAndRefreshReadsTheDiskAgain()
		{
			string root = MakeRoot();
			Picture(root + "/a.jpg", Color.Red);
			Describe(root + "/a.jpg", "described");
			Picture(root + "/b.jpg", Color.Blue);
			File.WriteAllText(root + "/notes.txt", "not a document");
			Picture(root + "/sub/deep/d.gif", Color.Green);
			MainForm form = Start(root, "jpg", "gif");

			Assert.True(Get<Form>(form, "splashScreen").IsDisposed);
			TreeNode documents = Get<TreeView>(form, "treeDirectories").Nodes[0];
			Assert.Equal("Documents", documents.Text);
			// Only jpg and gif files appear, so notes.txt is missing; the two files come before
			// the folder, and sorting only those two leaves their own order open.
			Assert.Equal(new[] {"a.jpg", "b.jpg", "sub"}, Texts(documents).Take(2).OrderBy(t => t).Concat(Texts(documents).Skip(2)));
			// As asserted, image 0 marks a document with a side file, 2 a typed file without one,
			// and 1 a folder.
			Assert.Equal(0, Node(form, "a.jpg").ImageIndex);
			Assert.Equal(2, Node(form, "b.jpg").ImageIndex);
			Assert.Equal(1, Node(form, "sub").ImageIndex);
			Assert.Equal(2, Node(form, "sub/deep/d.gif").ImageIndex);

			Picture(root + "/e.jpg", Color.Yellow);
			Get<MenuItem>(form, "mnuRefresh").PerformClick();
			// Refresh rebuilds the tree from disk instead of adding a second root node.
			Assert.Single(Get<TreeView>(form, "treeDirectories").Nodes);
			Assert.NotNull(Node(form, "e.jpg"));

			// a root that is gone gives an empty tree
			Directory.Delete(root, true);
			Get<MenuItem>(form, "mnuRefresh").PerformClick();
			Assert.Empty(Get<TreeView>(form, "treeDirectories").Nodes);
		}

		[Fact]
		public void SelectingADocumentShowsItsPictureInfoAndSideFileOrCreatesOne()
		{
			string root = MakeRoot();
			Picture(root + "/a.jpg", Color.Red, 30, 20);
			Describe(root + "/a.jpg", "Red invoice", "/files/a.pdf");
			Picture(root + "/sub/b.jpg", Color.Blue, 12, 8);
			Picture(root + "/c.jpeg", Color.Green, 16, 9);
			MainForm form = Start(root, "jpg", "jpeg");

			Select(form, "a.jpg");
			PictureBox picture = Get<PictureBox>(form, "picDocument");
			Assert.Equal(new Size(30, 20), picture.Image.Size);
			// The tooltip opens with the file name and a line break.
			Assert.StartsWith("Filename: a.jpg" + Environment.NewLine, Get<ToolTip>(form, "ttPicture").GetToolTip(picture));
			Assert.Equal("Red invoice", Get<TextBox>(form, "txtDescription").Text);
			Assert.Equal(new object[] {"/files/a.pdf"}, Get<ListBox>(form, "listFiles").Items.Cast<object>());

			// a document in a subfolder, without a side file
			Select(form, "sub/b.jpg");
			Assert.Equal(new Size(12, 8), picture.Image.Size);
			Assert.Equal("", Get<TextBox>(form, "txtDescription").Text);
			Assert.Empty(Get<ListBox>(form, "listFiles").Items);
			// Selecting an undescribed document writes its side file and registers it with
			// SearchFiles, whose empty-text search then lists the document.
			Assert.True(File.Exists(root + "/sub/b.jpg.xml"));
			Assert.Contains(root + "/sub/b.jpg", SearchFiles.search("").Cast<string>());

			// a type of four letters
			Select(form, "c.jpeg");
			Assert.Equal(new Size(16, 9), picture.Image.Size);
		}

		[Fact]
		public void SaveWritesTheSideFileThatSelectingReadsBack()
		{
			string root = MakeRoot();
			Picture(root + "/a.jpg", Color.Red);
			Picture(root + "/b.jpg", Color.Blue);
			MainForm form = Start(root, "jpg");

			Select(form, "b.jpg");
			Get<TextBox>(form, "txtDescription").Text = "Blue whale";
			Get<ListBox>(form, "listFiles").Items.Add("/files/whale.pdf");
			// Saving writes b.jpg's side file; selecting a.jpg, which has none, must then clear
			// both fields before b.jpg is read back.
			Get<Button>(form, "btnSave").PerformClick();
			Select(form, "a.jpg");
			Assert.Equal("", Get<TextBox>(form, "txtDescription").Text);
			Select(form, "b.jpg");
			Assert.Equal("Blue whale", Get<TextBox>(form, "txtDescription").Text);
			Assert.Equal(new object[] {"/files/whale.pdf"}, Get<ListBox>(form, "listFiles").Items.Cast<object>());
		}

		[Fact]
		public void AttachmentMenuEnablesOpenAndRemoveForASelectionAndOpenStartsIt()
		{
			string root = MakeRoot();
			Picture(root + "/a.jpg", Color.Red);
			string script = root + "/attachment.sh";
			// The attachment is a shell script that creates a marker file; it is made executable
			// so that opening it runs it.
			File.WriteAllText(script, "#!/bin/sh\ntouch \"" + root + "/started\"\n");
			Process.Start("chmod", "+x " + script).WaitForExit();
			Describe(root + "/a.jpg", "", script, "/files/other.pdf");
			MainForm form = Start(root, "jpg");
			Select(form, "a.jpg");
			ListBox list = Get<ListBox>(form, "listFiles");
			ContextMenu menu = Get<ContextMenu>(form, "contextAddFiles");
			MenuItem open = Get<MenuItem>(form, "mnuOpenAttachment");
			MenuItem remove = Get<MenuItem>(form, "mnuRemoveAttachment");

			list.SelectedIndex = -1;
			// OnPopup is called by reflection to raise the menu's Popup event as a right-click
			// would; Open and Remove follow whether a list entry is selected.
			Call(menu, "OnPopup", EventArgs.Empty);
			Assert.False(open.Enabled || remove.Enabled);
			list.SelectedIndex = 0;
			Call(menu, "OnPopup", EventArgs.Empty);
			Assert.True(open.Enabled && remove.Enabled);

			open.PerformClick();
			// The started process runs on its own, so the marker is polled for up to 50 × 100 ms,
			// five seconds in all.
			for (int i = 0; i < 50 && !File.Exists(root + "/started"); i++)
			{
				Thread.Sleep(100);
			}
			Assert.True(File.Exists(root + "/started"));

			// Remove drops the selected first entry and keeps the other.
			remove.PerformClick();
			Assert.Equal(new object[] {"/files/other.pdf"}, list.Items.Cast<object>());
		}

		[Fact]
		public void ToolbarButtonsSetThePictureSizeMode()
		{
			MainForm form = Start(MakeRoot(), "jpg");
			ToolBar toolbar = Get<ToolBar>(form, "tbImage");
			PictureBox picture = Get<PictureBox>(form, "picDocument");

			// OnButtonClick is called by reflection to raise ButtonClick for the given toolbar
			// button.
			Call(toolbar, "OnButtonClick", new ToolBarButtonClickEventArgs(Get<ToolBarButton>(form, "tbStretch")));
			Assert.Equal(PictureBoxSizeMode.StretchImage, picture.SizeMode);
			Call(toolbar, "OnButtonClick", new ToolBarButtonClickEventArgs(Get<ToolBarButton>(form, "tbNormal")));
			Assert.Equal(PictureBoxSizeMode.Normal, picture.SizeMode);
		}

		[Fact]
		public void PrintPagesDrawThePictureScaledIntoTheMarginsOrUnscaledFromTheCornerAndNothingBeforeOneIsChosen()
		{
			string root = MakeRoot();
			Picture(root + "/a.bmp", Color.Red, 30, 20);
			MainForm form = Start(root, "bmp");
			// The margins span 40 to 90 on a 100 × 100 page. Scaled printing fills them, so (85,
			// 85) turns red. Unscaled printing puts the 30 × 20 picture at the corner, so (5, 5)
			// turns red and (85, 85) stays white. Before a document is chosen, both points stay
			// white.
			Rectangle margins = new Rectangle(40, 40, 50, 50);
			Rectangle page = new Rectangle(0, 0, 100, 100);

			foreach (bool chosen in new[] {false, true})
			foreach (string handler in new[] {"pd_PrintPage", "pd_Unscaled_PrintPage"})
			{
				if (chosen)
				{
					Select(form, "a.bmp");
				}
				using (Bitmap paper = new Bitmap(100, 100))
				using (Graphics g = Graphics.FromImage(paper))
				{
					g.Clear(Color.White);
					PrintPageEventArgs e = new PrintPageEventArgs(g, margins, page, new PageSettings());
					// HasMorePages starts true, so the assertion shows that each handler clears
					// it.
					e.HasMorePages = true;
					Call(form, handler, null, e);
					Assert.False(e.HasMorePages);
					bool scaled = handler == "pd_PrintPage";
					Assert.Equal((chosen && !scaled ? Color.Red : Color.White).ToArgb(), paper.GetPixel(5, 5).ToArgb());
					Assert.Equal((chosen && scaled ? Color.Red : Color.White).ToArgb(), paper.GetPixel(85, 85).ToArgb());
				}
			}
		}

		[Fact]
		public void ExitClosesTheWindow()
		{
			MainForm form = Start(MakeRoot(), "jpg");
			Get<MenuItem>(form, "mnuExit").PerformClick();
			// Exit must dispose the form, not merely hide it.
			Assert.True(form.IsDisposed);
		}

		[Fact]
		public void SearchFindsDescribedDocumentsOnlyAndChoosingOneShowsIt()
		{
			string root = MakeRoot();
			Picture(root + "/a.jpg", Color.Red);
			Describe(root + "/a.jpg", "Red invoice");
			Picture(root + "/sub/b.jpg", Color.Blue);
			Describe(root + "/sub/b.jpg", "Blue whale poster");
			Picture(root + "/c.jpg", Color.Green);
			// notes.xml has no document beside it, so SearchFiles never collects it, even though
			// it contains "whale".
			File.WriteAllText(root + "/notes.xml", "<fileinfo><description>whale</description></fileinfo>");
			MainForm form = Start(root, "jpg");

			WithDialog<FormSearch>(() => Get<MenuItem>(form, "mnuSearch").PerformClick(), dialog =>
			{
				// Upper-case text still matches "Blue whale poster" because the search ignores
				// case, while "Red invoice" does not match.
				Get<TextBox>(dialog, "txtSearch").Text = "WHALE";
				Get<Button>(dialog, "btnSearch").PerformClick();
				ListBox results = Get<ListBox>(dialog, "listResults");
				Assert.Equal(new object[] {root + "/sub/b.jpg"}, results.Items.Cast<object>());
				// Choosing the result selects the matching node in the main window; the checks
				// below run after the dialog has closed.
				results.SelectedIndex = 0;
			});
			Assert.Same(Node(form, "sub/b.jpg"), Get<TreeView>(form, "treeDirectories").SelectedNode);
			Assert.Equal("Blue whale poster", Get<TextBox>(form, "txtDescription").Text);
		}

		[Fact]
		public void OptionsOkStoresRootAndTypesAndRefreshShowsTheNewRoot()
		{
			// The window starts on one empty root; the dialog then points it at a second root
			// holding only x.png.
			MainForm form = Start(MakeRoot(), "jpg");
			string root = MakeRoot();
			Picture(root + "/x.png", Color.Red);

			WithDialog<FormOptions>(() => Get<MenuItem>(form, "mnuOptions").PerformClick(), dialog =>
			{
				Get<TextBox>(dialog, "txtDocumentRoot").Text = root;
				// Trimming and lowercasing make the stored types png and gif.
				Get<TextBox>(dialog, "txtFileTypes").Text = " PNG , gif";
				Get<Button>(dialog, "btnOK").PerformClick();
			});
			XmlDocument stored = new XmlDocument();
			stored.Load(Path.Combine(Application.StartupPath, DMOptions.OptionsFile));
			Assert.Equal(root, stored.SelectSingleNode("options/documentroot").InnerText);
			Assert.Equal(new[] {"png", "gif"}, stored.SelectNodes("options/filetypes/type").Cast<XmlNode>().Select(n => n.InnerText));

			Get<MenuItem>(form, "mnuRefresh").PerformClick();
			Assert.Equal(new[] {"x.png"}, Texts(Get<TreeView>(form, "treeDirectories").Nodes[0]));
		}

		[Fact]
		public void AnOptionsFileChangedOnDiskReachesTheOpenWindow()
		{
			MainForm form = Start(MakeRoot(), "jpg");
			string root = MakeRoot();
			// The options file is rewritten directly on disk, without going through
			// DMOptions.setOptions.
			File.WriteAllText(Path.Combine(Application.StartupPath, DMOptions.OptionsFile),
				"<options><documentroot>" + root + "</documentroot><filetypes><type>gif</type></filetypes></options>");

			// The loop rereads this one object, so it passes only if the new values are written
			// into that same instance, as DMOptions.Refresh does, rather than replacing it; it
			// waits up to 50 × 100 ms and pumps messages between waits.
			OptionDataStruct options = Get<OptionDataStruct>(form, "options");
			for (int i = 0; i < 50 && options.DocumentRoot != root; i++)
			{
				Thread.Sleep(100);
				Application.DoEvents();
			}
			Assert.Equal(root, options.DocumentRoot);
			Assert.Equal(new object[] {"gif"}, options.FileTypes.Cast<object>());
		}
	}
}
