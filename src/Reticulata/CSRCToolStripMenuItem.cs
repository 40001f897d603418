/*
 * Writes one menu entry, and through recursion all entries below it, as resource-script menu lines
 * indented by four spaces per depth level. Separators become MENUITEM SEPARATOR lines. Items
 * without a drop-down become MENUITEM lines with an IDR_ identifier registered in resIDs. Items
 * with children become POPUP blocks whose children are written at depth plus one.
 */
using System;
using System.Windows.Forms;
using crisp;

namespace Reticulata
{
	class CSRCToolStripMenuItem
	{
		private const string CRLF = "\r\n";

		public static bool Serialize(ToolStripItem dropItem, int depth, CSResID resIDs, out string buf)
		{
			buf = "";
			if (dropItem == null) {
				return false;
			}
			
			string space ="";
			for (int i = 0; i < depth; ++i) {
				space += "    ";
			}
			
			//セパレータ
			ToolStripSeparator separator = dropItem as ToolStripSeparator;
			if (separator != null) {
				buf += (space);
				buf += ("MENUITEM SEPARATOR");
				buf += (CRLF);
				return true;
			}
			
			ToolStripMenuItem item = dropItem as ToolStripMenuItem;
			// Any other ToolStripItem kind writes nothing and returns false, and callers skip that
			// item.
			if (item == null) {
				return false;
			}
			
			//最深でのアイテム
			if (item.DropDownItems.Count == 0) {
				buf += (space);
				buf += ("MENUITEM ");
				// Image-only items leave out the caption and write just the identifier.
				if (item.DisplayStyle == ToolStripItemDisplayStyle.Text ||
					item.DisplayStyle == ToolStripItemDisplayStyle.ImageAndText) {
					buf += ("\"" + CSRCFileStream.Escape(item.Text) + "\",    ");
				}
				string resID = "IDR_"+CSCharctors.StripAlphaNumber(item.Name).ToUpper();
				resIDs.Add(resID);
				buf += (resID);
				buf += (CRLF);
			}
			else {
				buf += (space);
				buf += ("POPUP ");
				buf += ("\""+CSRCFileStream.Escape(item.Text)+"\"");
				buf += (CRLF);
				buf += (space);
				buf += ("BEGIN");
				buf += (CRLF);
				
				foreach (ToolStripItem i in item.DropDownItems) {
					string tmp = "";
					if (Serialize(i, depth+1, resIDs, out tmp)) {
						buf += (tmp);
					}
				}
				
				buf += (space);
				buf += ("END");
				buf += (CRLF);
			}
			
			return true;
		}
	}
}
