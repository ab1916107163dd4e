/*
 * Builds a small dialog that lists the files of the current working directory, sorted by full
 * path, and shows only their names. Clicking OK or double-clicking an entry copies the list's
 * selection into SelectedIndex and SelectedFile and then closes the form. A caller reads both
 * fields after the form has closed.
 */
using System.IO;
using System.Windows.Forms;

namespace maplorer
{
	/// <summary>
	/// Lists the files of the working directory and lets the user pick one.
	/// </summary>
	public class FileChooser : System.Windows.Forms.Form
	{
		public enum ChooserType
		{
			FileChooser
		} // ChooserType

		/// <summary>
		/// -1 while no file is picked.
		/// </summary>
		public int SelectedIndex = -1;
		public string SelectedFile;
		/// <summary>
		/// Holds full paths in the same order as the list box items, so an index chosen in the list
		/// picks the matching path.
		/// </summary>
		private string[] Files;
		private System.Windows.Forms.ListBox listBoxFiles;
		private System.Windows.Forms.Button buttonOK;

		public FileChooser(ChooserType Type)
		{
			this.listBoxFiles = new System.Windows.Forms.ListBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.listBoxFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.listBoxFiles.Location = new System.Drawing.Point(2, 2);
			this.listBoxFiles.Size = new System.Drawing.Size(214, 122);
			// A double-click on an entry takes the same path as the OK button.
			this.listBoxFiles.DoubleClick += new System.EventHandler(this.buttonOK_Click);
			this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonOK.Location = new System.Drawing.Point(143, 129);
			this.buttonOK.Size = new System.Drawing.Size(72, 20);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.ClientSize = new System.Drawing.Size(219, 153);
			this.Controls.Add(this.listBoxFiles);
			this.Controls.Add(this.buttonOK);
			this.Text = "Open";

			Files = Directory.GetFiles(Directory.GetCurrentDirectory());
			// Sorting before the list is filled keeps Files and the list box items index for
			// index, so the third name shown is Files[2].
			System.Array.Sort(Files);
			foreach (string aFile in Files)
			{
				listBoxFiles.Items.Add(Path.GetFileName(aFile));
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			SelectedIndex = listBoxFiles.SelectedIndex;
			// With nothing selected the list box gives -1, so SelectedFile keeps its earlier
			// value, which is null on a new form, and the form still closes.
			if (SelectedIndex > -1) SelectedFile = Files[SelectedIndex];
			Close();
		}
	} // FileChooser
} // namespace
