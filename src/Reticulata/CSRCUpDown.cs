/*
 * Writes NumericUpDown and DomainUpDown controls as two resource-script controls: an EDITTEXT for
 * the text part and an msctls_updown32 for the arrows. CSRCUpDownBase finds both inner controls by
 * reflecting over the control's instance fields, matching the field type names UpDownEdit and
 * UpDownButtons. It then calls the matching writer for each, while the two typed wrappers only
 * forward to it.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using crisp;
using win32;

namespace Reticulata
{
	class CSRCUpDownEdit
	{
		private const string CRLF = "\r\n";

		public static bool Serialize(Form form, Control ctrl, string name, CSResID resIDs, out string buf)
		{
			buf = "";
			if (ctrl == null) {
				return false;
			}

			// A control named Qty registers IDC_QTY_EDIT here, because the base class passes the
			// name with _EDIT appended.
			string resName = "IDC_" + name.ToUpper();
			API.ES es = (API.ES)(API.GetWindowLong(ctrl, API.GWL.GWL_STYLE) & 0xFFFF);
			
			resIDs.Add(resName);

			int x = ctrl.Left;
			int y = ctrl.Top;
			Control p = ctrl.Parent;
			// The offsets of every container between the edit and the form are summed to give a
			// position relative to the form.
			while (p != null && p != form) {
				x += p.Left;
				y += p.Top;
				p = p.Parent;
			}
			// From here on, ctrl is the parent, so width and height come from the whole up-down
			// control rather than from the inner edit.
			ctrl = ctrl.Parent;
			
			buf += ("EDITTEXT ");
			buf += (resName);
			buf += "," + CSRCFileStream.DLUX(x, form) + "," + CSRCFileStream.DLUY(y, form);
			buf += "," + CSRCFileStream.DLUX(ctrl.Width, form) + "," + CSRCFileStream.DLUY(ctrl.Height, form);
			// Edit flags other than ES_LEFT are appended after the four size values, with commas
			// turned into pipes. Window flags are not written for the edit.
			if (es != API.ES.ES_LEFT) {
				buf += ","+es.ToString().Replace(',', '|');
			}
			buf += (CRLF);
			
			return true;
		}
	}

	class CSRCUpDownButton
	{
		private const string CRLF = "\r\n";

		public static bool Serialize(Form form, Control ctrl, string name, CSResID resIDs, out string buf)
		{
			buf = "";
			if (ctrl == null) {
				return false;
			}

			string resName = "IDC_" + name.ToUpper();
			RES.WS gwlStyle = (RES.WS)API.GetWindowLong(ctrl, API.GWL.GWL_STYLE);
			
			// UDS_AUTOBUDDY is added whatever the live style is, which makes the arrows pair with
			// the control that precedes them.
			API.UDS uds = (API.UDS)((long)gwlStyle & 0xFFFF | (long)API.UDS.UDS_AUTOBUDDY);
			gwlStyle &= RES.WS.MASK;
			string style = "";
			if (uds != 0) {
				style += uds.ToString().Replace(',', '|');
			}
			// Only the window bits of the high word are written as WS flags.
			if (gwlStyle != 0) {
				if (uds != 0) {
					style += "| ";
				}
				style += gwlStyle.ToString().Replace(',', '|');
			}
			
			return CSRCControl.Serialize(form, ctrl, name, resIDs, "msctls_updown32", style, out buf);
		}
	}

	class CSRCUpDownBase
	{
		private const string CRLF = "\r\n";

		public static bool Serialize(Form form, UpDownBase ctrl, string name, CSResID resIDs, out string buf)
		{
			buf = "";
			if (ctrl == null) {
				return false;
			}

			string tmp = "";

			FieldInfo[] finfos = ctrl.GetType().GetFields(BindingFlags.NonPublic |BindingFlags.Public|BindingFlags.Instance);
			foreach (FieldInfo finfo in finfos) {
				// The field order from GetFields decides which part is written first. A null inner
				// control or a failing writer returns false at once. A control with neither field
				// returns true with buf empty.
				if (finfo.FieldType.Name == "UpDownEdit") {
					Control edit = finfo.GetValue(ctrl) as Control;
					if (edit == null) {
						return false;
					}
					if (!CSRCUpDownEdit.Serialize(form, edit, name+"_EDIT", resIDs, out tmp)) {
						return false;
					}
					buf += tmp;
				}
				else if (finfo.FieldType.Name == "UpDownButtons") {
					Control btn = finfo.GetValue(ctrl) as Control;
					if (btn == null) {
						return false;
					}
					if (!CSRCUpDownButton.Serialize(form, btn, name, resIDs, out tmp)) {
						return false;
					}
					buf += tmp;

				}
			}
			
			return true;
		}
	}

	class CSRCNumericUpDown
    {
		private const string CRLF = "\r\n";

		public static bool Serialize(Form form, NumericUpDown ctrl, string name, CSResID resIDs, out string buf)
		{
			buf = "";
			if (ctrl == null) {
				return false;
			}
			
			return CSRCUpDownBase.Serialize(form, ctrl, name, resIDs, out buf);
        }
    }

	class CSRCDomainUpDown
    {
		private const string CRLF = "\r\n";

        public static bool Serialize(Form form, DomainUpDown ctrl, string name, CSResID resIDs, out string buf)
		{
			buf = "";
			if (ctrl == null) {
				return false;
			}
			
			return CSRCUpDownBase.Serialize(form, ctrl, name, resIDs, out buf);
        }
    }
}
