/*
 * Writes a Panel as a Static control with SS_BLACKFRAME forced into its style, so the panel is
 * written as a frame. Its window flags follow, and the whole is passed to CSRCControl.Serialize.
 */
using System;
using System.Windows.Forms;
using crisp;
using win32;

namespace Reticulata
{
	class CSRCPanel
	{
		private const string CRLF = "\r\n";
		
		public static bool Serialize(Form form, Panel ctrl, string name, CSResID resIDs, out string buf)
		{
			buf = "";
			if (ctrl == null) {
				return false;
			}

			RES.WS gwlStyle = (RES.WS)API.GetWindowLong(ctrl, API.GWL.GWL_STYLE);
			// Only the low word is read as static styles, and SS_BLACKFRAME is added whatever the
			// live value is.
			API.SS ss = (API.SS)((long)gwlStyle & 0xFFFF | (long)API.SS.SS_BLACKFRAME);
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
			
			return CSRCControl.Serialize(form, ctrl, name, resIDs, "Static", style, out buf);
		}
	}
}
