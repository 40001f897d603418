/*
 * Writes a TabControl as a SysTabControl32 control. Tab flags come from the low word of its live
 * window style and window flags from the masked rest, and both go to CSRCControl.Serialize.
 */
using System;
using System.Windows.Forms;
using crisp;
using win32;

namespace Reticulata
{
	class CSRCTabControl
	{
		private const string CRLF = "\r\n";

		public static bool Serialize(Form form, TabControl ctrl, string name, CSResID resIDs, out string buf)
		{
			buf = "";
			if (ctrl == null) {
				return false;
			}

			RES.WS gwlStyle = (RES.WS)API.GetWindowLong(ctrl, API.GWL.GWL_STYLE);
			
			API.TCS tcs = (API.TCS)((long)gwlStyle & 0xFFFF);
			gwlStyle &= RES.WS.MASK;

			string style = "";
			// TCS_TABS is omitted as the default, so the style may hold window flags only.
			if (tcs != API.TCS.TCS_TABS) {
				style += tcs.ToString().Replace(',', '|');
			}
			if (gwlStyle != 0) {
				if (tcs != API.TCS.TCS_TABS) {
					style += "| ";
				}
				style += gwlStyle.ToString().Replace(',', '|');
			}
			
			return CSRCControl.Serialize(form, ctrl, name, resIDs, "SysTabControl32", style, out buf);
		}
	}
}
