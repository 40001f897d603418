/*
 * Writes one generic CONTROL statement of a resource script for a Windows Forms control and adds
 * its IDC_ name to the shared CSResID. The progress bar and list view serializers call it with a
 * window class and a style string they have built.
 */
using System;
using System.Windows.Forms;
using crisp;

namespace Reticulata
{
	class CSRCControl
	{
		private const string CRLF = "\r\n";

		public static bool Serialize(Form form, Control ctrl, string name, CSResID resIDs, string classname, string style, out string buf)
		{
			// With no text given, the control's Name is quoted and used as the text, without
			// escaping.
			string text = "\"" + ctrl.Name + "\"";

			return Serialize(form, ctrl, name, resIDs, text, classname, style, out buf);
		}
		
		public static bool Serialize(Form form, Control ctrl, string name, CSResID resIDs, string text, string classname, string style, out string buf)
		{
			buf = "";
			if (ctrl == null) {
				return false;
			}

			string resName = "IDC_" + name.ToUpper();
			resIDs.Add(resName);


			string notStyle = CSRCWindow.GetNotStyleString(ctrl);

			int x = ctrl.Left;
			int y = ctrl.Top;
			Control p = ctrl.Parent;
			// Offsets of the containers up to the form are added, so a control at (5,10) inside a
			// box at (20,30) is written at (25,40).
			while (p != null && p != form) {
				x += p.Left;
				y += p.Top;
				p = p.Parent;
			}

			buf += ("CONTROL ");
			buf += (text);
			buf += (", " + resName);
			buf += (", \"" + classname + "\" ");
			buf += (CSRCWindow.MakeStyleString(style, notStyle));
			// Pixels are turned into dialog units of the form's font, the font of the dialog.
			buf += ("," + CSRCFileStream.DLUX(x, form) + "," + CSRCFileStream.DLUY(y, form));
			buf += ("," + CSRCFileStream.DLUX(ctrl.Width, form) + "," + CSRCFileStream.DLUY(ctrl.Height, form));
			buf += (CRLF);

			return true;
		}
	}
}
