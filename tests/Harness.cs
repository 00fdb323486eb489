/*
 * Test scaffolding. MakeRoot, Picture and Describe build a throwaway document tree with images and
 * their "name.ext.xml" side files. Start stores options through DMOptions and opens a MainForm on
 * them. Get, Call, Node and Select use reflection to reach the form's private fields, methods and
 * tree nodes. WithDialog drives modal dialogs, and Dispose stops and frees every form that Start
 * opened.
 */
namespace DocuMania.Tests
{
	using System;
	using System.IO;
	using System.Collections;
	using System.Drawing;
	using System.Reflection;
	using System.Windows.Forms;

	/// <summary>
	/// Starts MainForm on a document root of the test's own and reaches its private parts.
	/// </summary>
	public class Harness : IDisposable
	{
		private ArrayList forms = new ArrayList();

		public static string MakeRoot()
		{
			// A new GUID in "N" format, 32 hex digits, keeps each test's folder apart.
			string root = Path.Combine(Path.GetTempPath(), "documania-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(root);
			return root;
		}
		public static void Picture(string path, Color color, int width = 30, int height = 20)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			using (Bitmap bmp = new Bitmap(width, height))
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(color);
				}
				bmp.Save(path);
			}
		}
		public static void Describe(string document, string description, params string[] files)
		{
			string xml = "<fileinfo><description>" + description + "</description><files><filename></filename>";
			foreach (string file in files)
			{
				xml += "<file xmlns=\"file\">" + file + "</file>";
			}
			File.WriteAllText(document + ".xml", xml + "</files></fileinfo>");
		}
		/// <summary>
		/// Stores the options and starts the main window as Main does, up to its loaded state.
		/// </summary>
		public MainForm Start(string root, params string[] types)
		{
			OptionDataStruct options = new OptionDataStruct();
			options.DocumentRoot = root;
			options.FileTypes = new ArrayList(types);
			// DMOptions sets its singleton and writes the options file beside the program, all
			// before the form is created.
			DMOptions.getInstance().setOptions(options);
			MainForm form = new MainForm();
			this.forms.Add(form);
			form.Show();
			// Pumping pending messages lets the form finish loading before the test inspects it.
			Application.DoEvents();
			return form;
		}
		public static T Get<T>(object o, string name)
		{
			// Finds public or non-public instance fields; for an unknown name GetField returns
			// null and the call throws.
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
		}
		public static object Call(object o, string name, params object[] args)
		{
			return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
		}
		public static TreeNode Node(MainForm form, string path)
		{
			TreeNode node = Get<TreeView>(form, "treeDirectories").Nodes[0];
			// Each "/"-separated part picks the last child with that text; a missing last part
			// returns null, and a missing earlier part throws on the next step.
			foreach (string part in path.Split('/'))
			{
				TreeNode next = null;
				foreach (TreeNode child in node.Nodes)
				{
					if (child.Text == part)
					{
						next = child;
					}
				}
				node = next;
			}
			return node;
		}
		public static void Select(MainForm form, string path)
		{
			Get<TreeView>(form, "treeDirectories").SelectedNode = Node(form, path);
			Application.DoEvents();
		}
		/// <summary>
		/// Runs open, which shows a modal dialog of type T, and acts on that dialog from within
		/// its message loop; the dialog is closed afterwards.
		/// </summary>
		public static void WithDialog<T>(Action open, Action<T> act) where T : Form
		{
			Exception failure = null;
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f is T)
					{
						// Stopping first keeps a later tick from acting on the same dialog again.
						timer.Stop();
						try
						{
							act((T)f);
						}
						catch (Exception e)
						{
							// The failure is kept and rethrown after open returns, instead of
							// escaping from inside the dialog's message loop; closing the dialog
							// is what lets open return.
							failure = e;
						}
						f.Close();
						return;
					}
				}
			};
			timer.Start();
			open();
			timer.Dispose();
			if (failure != null)
			{
				throw new Exception("in the dialog", failure);
			}
		}
		public void Dispose()
		{
			foreach (MainForm form in this.forms)
			{
				// Events are switched off first, so later file changes, such as another test
				// rewriting the options file, reach no disposed form.
				Get<FileSystemWatcher>(form, "fileSystemWatcher1").EnableRaisingEvents = false;
				form.Dispose();
			}
		}
	}
}
