/*
 * Turns a DateTimePicker into a resource-script control of class SysDateTimePick32. It reads the
 * live window style and splits it into picker flags and window flags, then hands the style text to
 * CSRCControl.Serialize, which fills buf.
 */
using System;
using System.Windows.Forms;
using crisp;
using win32;

namespace Reticulata
{
	class CSRCDateTimePicker
	{
		private const string CRLF = "\r\n";

		public static bool Serialize(Form form, DateTimePicker ctrl, string name, CSResID resIDs, out string buf)
		{
			buf = "";
			if (ctrl == null) {
				return false;
			}

			RES.WS gwlStyle = (RES.WS)API.GetWindowLong(ctrl, API.GWL.GWL_STYLE);
			
			// The low byte is read as DTS flags. The style word itself is then cut down by
			// RES.WS.MASK to the window flags.
			API.DTS dts = (API.DTS)((long)gwlStyle & 0xFF);
			gwlStyle &= RES.WS.MASK;

			string style = "";
			// DTS_SHORTDATEFORMAT is left out as the default. Flag names from ToString have their
			// commas turned into pipes, so "A, B" becomes "A| B".
			if (dts != API.DTS.DTS_SHORTDATEFORMAT) {
				style += dts.ToString().Replace(',', '|');
			}
			if (gwlStyle != 0) {
				if (dts != API.DTS.DTS_SHORTDATEFORMAT) {
					style += "| ";
				}
				style += gwlStyle.ToString().Replace(',', '|');
			}
			
			return CSRCControl.Serialize(form, ctrl, name, resIDs, "SysDateTimePick32", style, out buf);
		}
	}
}
