/*
 * Writes a MenuStrip as a MENU resource named IDR_ plus the upper-cased name, and registers that
 * ID. Each top-level item is then appended as CSRCToolStripMenuItem writes it at depth 1.
 */
using System;
using System.Windows.Forms;
using crisp;

namespace Reticulata
{
	class CSRCMenuStrip
	{
		private const string CRLF = "\r\n";

		public static bool Serialize(MenuStrip menu, string name, CSResID resIDs, out string buf)
		{
			buf = "";
			if(menu == null) {
				return false;
			}

			// An empty strip writes nothing and returns false, so no empty MENU block is produced.
			if (menu.Items.Count == 0) {
				return false;
			}

			//メニュー定義名
			string resName = "IDR_"+name.ToUpper();
			resIDs.Add(resName);
			buf += (resName + " MENU");
			buf += (CRLF);
			buf += ("BEGIN");
			buf += (CRLF);
			
			foreach (ToolStripItem item in menu.Items) {
				string tmp = "";
				if (CSRCToolStripMenuItem.Serialize(item, 1, resIDs, out tmp)) {
					buf += (tmp);
				}
			}
			
			buf += ("END");
			buf += (CRLF);
			buf += (CRLF);
			
			return true;
		}
	}
}
