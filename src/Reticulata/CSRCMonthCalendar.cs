/*
 * Writes a MonthCalendar as a SysMonthCal32 control. The low byte of its live window style gives
 * the calendar flags and the masked rest gives the window flags, both passed to
 * CSRCControl.Serialize.
 */
using System;
using System.Windows.Forms;
using crisp;
using win32;

namespace Reticulata
{
	class CSRCMonthCalendar
	{
		private const string CRLF = "\r\n";

		public static bool Serialize(Form form, MonthCalendar ctrl, string name, CSResID resIDs, out string buf)
		{
			buf = "";
			if (ctrl == null) {
				return false;
			}

			RES.WS gwlStyle = (RES.WS)API.GetWindowLong(ctrl, API.GWL.GWL_STYLE);
			
			API.MCS mcs = (API.MCS)((long)gwlStyle & 0xFF);
			gwlStyle &= RES.WS.MASK;

			string style = "";
			// Zero calendar flags write nothing. When both parts exist, they are joined by "| ".
			if (mcs != 0) {
				style += mcs.ToString().Replace(',', '|');
			}
			if (gwlStyle != 0) {
				if (mcs != 0) {
					style += "| ";
				}
				style += gwlStyle.ToString().Replace(',', '|');
			}

			return CSRCControl.Serialize(form, ctrl, name, resIDs, "SysMonthCal32", style, out buf);
		}
	}
}
