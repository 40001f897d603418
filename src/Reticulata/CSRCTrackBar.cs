/*
 * Writes a TrackBar as a msctls_trackbar32 control. Trackbar flags come from the low word of its
 * live window style and window flags from the masked rest, and both go to CSRCControl.Serialize.
 */
using System;
using System.Windows.Forms;
using crisp;
using win32;

namespace Reticulata
{
	class CSRCTrackBar
	{
		private const string CRLF = "\r\n";

		public static bool Serialize(Form form, TrackBar ctrl, string name, CSResID resIDs, out string buf)
		{
			buf = "";
			if (ctrl == null) {
				return false;
			}

			RES.WS gwlStyle = (RES.WS)API.GetWindowLong(ctrl, API.GWL.GWL_STYLE);
			
			API.TBS tbs = (API.TBS)((long)gwlStyle & 0xFFFF);
			gwlStyle &= RES.WS.MASK;

			string style = "";
			// TBS_HORZ is treated as the default and left out of the style text.
			if (tbs != API.TBS.TBS_HORZ) {
				style += tbs.ToString().Replace(',', '|');
			}
			if (gwlStyle != 0) {
				if (tbs != API.TBS.TBS_HORZ) {
					style += "| ";
				}
				style += gwlStyle.ToString().Replace(',', '|');
			}
			
			return CSRCControl.Serialize(form, ctrl, name, resIDs, "msctls_trackbar32", style, out buf);
		}
	}
}
