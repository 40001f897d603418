/*
 * Writes a LinkLabel as a SysLink control. Its text is the label's escaped text wrapped in anchor
 * tags, and its window flags are read from the live window and passed with it to
 * CSRCControl.Serialize.
 */
using System;
using System.Windows.Forms;
using crisp;
using win32;

namespace Reticulata
{
	class CSRCLinkLabel
	{
		private const string CRLF = "\r\n";

		public static bool Serialize(Form form, LinkLabel ctrl, string name, CSResID resIDs, out string buf)
		{
			buf = "";
			if (ctrl == null) {
				return false;
			}

			RES.WS gwlStyle = (RES.WS)API.GetWindowLong(ctrl, API.GWL.GWL_STYLE);
			
			API.SS ss = API.SS.SS_LEFT;
			gwlStyle &= RES.WS.MASK;

			string style = "";
			if (ss != API.SS.SS_LEFT) {
				style += ss.ToString().Replace(',', '|');
			}
			if (gwlStyle != 0) {
				if (ss != API.SS.SS_LEFT) {
					style += "| ";
				}
				style += gwlStyle.ToString().Replace(',', '|');
			}

			// A label reading Help gives "<a>Help</a>", with the quotes as part of the text.
			string text = "\"<a>" + CSRCFileStream.Escape(ctrl.Text) + "</a>\"";
			
			return CSRCControl.Serialize(form, ctrl, name, resIDs, text, "SysLink", style, out buf);
		}
	}
}
