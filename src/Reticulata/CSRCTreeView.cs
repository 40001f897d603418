/*
 * Writes a TreeView as a SysTreeView32 control. Its live window style is split into tree flags
 * from the low word and masked window flags, which are joined and passed to CSRCControl.Serialize.
 */
using System;
using System.Windows.Forms;
using crisp;
using win32;

namespace Reticulata
{
	class CSRCTreeView
	{
		private const string CRLF = "\r\n";

		public static bool Serialize(Form form, TreeView ctrl, string name, CSResID resIDs, out string buf)
		{
			buf = "";
			if (ctrl == null) {
				return false;
			}

			RES.WS gwlStyle = (RES.WS)API.GetWindowLong(ctrl, API.GWL.GWL_STYLE);
			
			API.TVS tvs = (API.TVS)((long)gwlStyle & 0xFFFF);
			gwlStyle &= RES.WS.MASK;

			string style = "";
			// Zero tree flags write nothing, leaving only the window flags if there are any.
			if (tvs != 0) {
				style += tvs.ToString().Replace(',', '|');
			}
			if (gwlStyle != 0) {
				if (tvs != 0) {
					style += "| ";
				}
				style += gwlStyle.ToString().Replace(',', '|');
			}
			
			return CSRCControl.Serialize(form, ctrl, name, resIDs, "SysTreeView32", style, out buf);
		}
	}
}
