/*
 * Writes a RichTextBox as a RichEdit20A control. The low word of its live style is taken as edit
 * flags and the masked rest as window flags, and both are handed to CSRCControl.Serialize.
 */
using System;
using System.Windows.Forms;
using crisp;
using win32;

namespace Reticulata
{
	class CSRCRichTextBox
	{
		private const string CRLF = "\r\n";

		public static bool Serialize(Form form, RichTextBox ctrl, string name, CSResID resIDs, out string buf)
		{
			buf = "";
			if (ctrl == null) {
				return false;
			}

			RES.WS gwlStyle = (RES.WS)API.GetWindowLong(ctrl, API.GWL.GWL_STYLE);
			
			API.ES es = (API.ES)((long)gwlStyle & 0xFFFF);
			gwlStyle &= RES.WS.MASK;

			string style = "";
			// ES_LEFT is the default and is left out of the style text.
			if (es != API.ES.ES_LEFT) {
				style += es.ToString().Replace(',', '|');
			}
			if (gwlStyle != 0) {
				if (es != API.ES.ES_LEFT) {
					style += "| ";
				}
				style += gwlStyle.ToString().Replace(',', '|');
			}
			
			return CSRCControl.Serialize(form, ctrl, name, resIDs, "RichEdit20A", style, out buf);
		}
	}
}
