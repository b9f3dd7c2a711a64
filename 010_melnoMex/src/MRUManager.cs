using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace melnoMex
{
	/// <summary>
	/// The list of the models used last, newest first, at most maxNumberOfFiles. It is read from the
	/// registry key given to Initialize (values MRU1, MRU2 ... under the current user) and written
	/// back there when the owner window closes. With a parent menu item given, its submenu lists
	/// the files and opens the one clicked.
	/// </summary>
	public class MRUManager
	{
		public static MRUManager mruManager;
		public List<string> mruList = new List<string>();
		const int maxNumberOfFiles = 10;
		string regSubKey = "";
		ToolStripMenuItem parentMenuItem;

		public void Initialize(Form ownerForm, ToolStripMenuItem parentMenuItem, string regSubKey)
		{
			this.parentMenuItem = parentMenuItem;
			this.regSubKey = regSubKey;
			mruList.Clear();
			RegistryKey key = Registry.CurrentUser.OpenSubKey(regSubKey);
			if (key != null)
			{
				for (int i = 1; i <= maxNumberOfFiles; i++)
				{
					string s = key.GetValue("MRU" + i.ToString()) as string;
					if (string.IsNullOrEmpty(s)) break;
					mruList.Add(s);
				}
				key.Close();
			}
			loadMenu();
		}

		/// <summary>Puts the file at the top; a file already listed moves there, the oldest beyond the limit drops out.</summary>
		public void Add(string file)
		{
			if (string.IsNullOrEmpty(file)) return;
			mruList.RemoveAll(s => string.Equals(s, file, StringComparison.OrdinalIgnoreCase));
			mruList.Insert(0, file);
			if (mruList.Count > maxNumberOfFiles) mruList.RemoveRange(maxNumberOfFiles, mruList.Count - maxNumberOfFiles);
			loadMenu();
		}

		public void Remove(string file)
		{
			mruList.RemoveAll(s => string.Equals(s, file, StringComparison.OrdinalIgnoreCase));
			loadMenu();
		}

		/// <summary>Writes the list to the registry.</summary>
		public void OnOwnerClosing(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(regSubKey)) return;
			RegistryKey key = Registry.CurrentUser.CreateSubKey(regSubKey);
			if (key == null) return;
			for (int i = 1; i <= maxNumberOfFiles; i++)
			{
				if (i <= mruList.Count) key.SetValue("MRU" + i.ToString(), mruList[i - 1]);
				else key.DeleteValue("MRU" + i.ToString(), false);
			}
			key.Close();
		}

		void loadMenu()
		{
			if (parentMenuItem == null) return;
			parentMenuItem.DropDownItems.Clear();
			foreach (string file in mruList)
			{
				ToolStripMenuItem item = new ToolStripMenuItem(file);
				item.Click += delegate { if (selbeZa.csiTaskManager.OpenCsiComponent(selbeZa.csiTaskManager.mainForm, file, false, false) != null) Add(file); };
				parentMenuItem.DropDownItems.Add(item);
			}
			parentMenuItem.Enabled = mruList.Count > 0;
		}
	}
}
