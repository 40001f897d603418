/*
 * Writes a PictureBox as a Static bitmap control. Its image is named either by the quoted
 * ImageLocation path or by the IDB_ identifier of the matching bitmap property in the form
 * assembly's resources class, found through CSRCResource.
 */
using System;
using System.Windows.Forms;
using crisp;
using win32;

namespace Reticulata
{
	class CSRCPictureBox
	{
		private const string CRLF = "\r\n";

		public static bool Serialize(Form form, PictureBox ctrl, string name, CSResID resIDs, out string buf)
		{
			buf = "";
			if (ctrl == null) {
				return false;
			}

			RES.WS gwlStyle = (RES.WS)API.GetWindowLong(ctrl, API.GWL.GWL_STYLE);
			
			// SS_BITMAP is added to the low word whatever the live style is.
			API.SS ss = (API.SS)((long)gwlStyle & 0xFFFF | (long)API.SS.SS_BITMAP);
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

			string image;
			if (ctrl.ImageLocation == null) {
				Type resType = CSRCResource.GetPropertiesResource(form.GetType().Assembly);
				string resName = CSRCResource.GetResourceName(resType, ctrl.Image);
				// With no resources class or no property whose image bytes match, the name falls
				// back to IDB_BITMAP1. A match on a property named Logo gives IDB_LOGO.
				if (resName == null) {
					image = "IDB_BITMAP1";
				}
				else {
					image = "IDB_" + resName.ToUpper();
				}
			}
			else {
				image = "\"" + ctrl.ImageLocation + "\"";
			}

			return CSRCControl.Serialize(form, ctrl, name, resIDs, image, "Static", style, out buf);
		}
	}
}
