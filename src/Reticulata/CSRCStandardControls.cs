/*
 * Builds the resource-script line for each common Windows Forms control kind. Most serializers
 * follow one sequence: make the IDC_ name, read the window style through win32.API.GetWindowLong
 * and mask it into that control's style enum, add the name to resIDs, and add up container offsets
 * to get a position relative to the form. They then append the keyword, text, name, position, size
 * and style. CSRCWindow joins the positive style names with the NOT clauses. The progress bar and
 * list view instead hand their style to CSRCControl's generic CONTROL form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Reticulata
{
    class CSRCWindow
    {
        public static string GetNotStyleString(Control ctrl)
        {
            string buf = "";
            // Control.Visible also reads false while any parent is hidden, so this clause depends
            // on whether the form is shown when serialization runs.
            if (!ctrl.Visible)
            {
                buf += "NOT WS_VISIBLE";
            }
            return buf;
        }
        /// <summary>
        /// Expects a non-null not_style, while style may be null. Commas from enum text become |,
        /// the NOT part is joined with "| ", and a leading comma is added only when something is
        /// written. For example, "A, B" with "NOT WS_VISIBLE" gives ",A| B| NOT WS_VISIBLE", while
        /// null with "" gives "", so no dangling comma ends the line.
        /// </summary>
        public static string MakeStyleString(string style, string not_style)
        {
            string buf = "";
            if (style != null)
            {
                buf = style.Replace(',', '|');
            }
            if (not_style.Length > 0)
            {
                if (buf.Length > 0)
                {
                    buf += "| ";
                }
                buf += not_style;
            }
            if (buf.Length > 0)
            {
                buf = "," + buf;
            }
            return buf;
        }
    }
    class CSRCButton
    {
        private const string CRLF = "\r\n";

        public static bool Serialize(Form form, ButtonBase ctrl, string name, CSResID resIDs, out string buf)
        {
            buf = "";
            if (ctrl == null) { return false; }

            string id = "IDC_" + name.ToUpper();
            // The low four bits are cleared before the cast; the kind of button is written as the
            // statement keyword below.
            win32.API.BS style = (win32.API.BS)(win32.API.GetWindowLong(ctrl, win32.API.GWL.GWL_STYLE) & 0xFFF0ul);
            // Only the horizontal part of TextAlign counts, so TopRight, MiddleRight and
            // BottomRight all add BS_RIGHT.
            switch (ctrl.TextAlign)
            {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    style |= win32.API.BS.BS_CENTER;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    style |= win32.API.BS.BS_RIGHT;
                    break;
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    style |= win32.API.BS.BS_LEFT;
                    break;
            }

            string not_style = CSRCWindow.GetNotStyleString(ctrl);

            // The name is registered before the type test. A ButtonBase other than Button,
            // CheckBox or RadioButton therefore leaves its ID in resIDs even though it returns
            // false.
            resIDs.Add(id);

            int ctrl_left = ctrl.Left;
            int ctrl_top = ctrl.Top;
            // Container offsets are added until the form is reached, so a button at (5,10) in a
            // group box at (20,30) is placed at (25,40). If the form is not an ancestor, every
            // parent's offset is added.
            for (Control parent = ctrl.Parent;
                parent != null && parent != form;
                parent = parent.Parent)
            {
                ctrl_left += parent.Left;
                ctrl_top += parent.Top;
            }
            // These tests use the runtime type, whereas the dispatch in CSRCDialog uses the
            // field's declared type.
            if (crisp.CSTypeHelper.IsDerived(ctrl.GetType(), typeof(Button)))
            {
                buf += "PUSHBUTTON ";
            }
            else if (crisp.CSTypeHelper.IsDerived(ctrl.GetType(), typeof(CheckBox)))
            {
                buf += "CHECKBOX ";
            }
            else if (crisp.CSTypeHelper.IsDerived(ctrl.GetType(), typeof(RadioButton)))
            {
                buf += "RADIOBUTTON ";
            }
            else
            {
                return false;
            }
            buf += "\"" + CSRCFileStream.Escape(ctrl.Text) + "\",";
            buf += id;
            buf += "," + CSRCFileStream.DLUX(ctrl_left, form) + "," +
                 CSRCFileStream.DLUY(ctrl_top, form);
            buf += "," + CSRCFileStream.DLUX(ctrl.Width, form) + "," +
                 CSRCFileStream.DLUY(ctrl.Height, form);
            // Here the style comes after the size, whereas CSRCControl writes it before the
            // position.
            buf += CSRCWindow.MakeStyleString(style.ToString(), not_style);
            buf += CRLF;

            return true;
        }
    }
    class CSRCComboBox
    {
        private const string CRLF = "\r\n";

        public static bool Serialize(Form form, ComboBox ctrl, string name, CSResID resIDs, out string buf)
        {
            buf = "";
            if (ctrl == null) { return false; }

            string id = "IDC_" + name.ToUpper();
            // Only the low 16 bits of the window style are kept before the cast to CBS.
            win32.API.CBS style = (win32.API.CBS)(win32.API.GetWindowLong(ctrl, win32.API.GWL.GWL_STYLE) & 0xFFFFul);

            string not_style = CSRCWindow.GetNotStyleString(ctrl);

            resIDs.Add(id);

            int ctrl_left = ctrl.Left;
            int ctrl_top = ctrl.Top;
            for (Control parent = ctrl.Parent;
                parent != null && parent != form;
                parent = parent.Parent)
            {
                ctrl_left += parent.Left;
                ctrl_top += parent.Top;
            }
            // No text is written; the COMBOBOX statement starts directly with the name.
            buf += "COMBOBOX ";
            buf += id;
            buf += "," + CSRCFileStream.DLUX(ctrl_left, form) + "," +
                 CSRCFileStream.DLUY(ctrl_top, form);
            buf += "," + CSRCFileStream.DLUX(ctrl.Width, form) + "," +
                 CSRCFileStream.DLUY(ctrl.Height, form);
            buf += CSRCWindow.MakeStyleString(style.ToString(), not_style);
            buf += CRLF;

            return true;
        }
    }
    class CSRCListBox
    {
        private const string CRLF = "\r\n";

        public static bool Serialize(Form form, ListBox ctrl, string name, CSResID resIDs, out string buf)
        {
            buf = "";
            if (ctrl == null) { return false; }

            string id = "IDC_" + name.ToUpper();
            win32.API.LBS style = (win32.API.LBS)(win32.API.GetWindowLong(ctrl, win32.API.GWL.GWL_STYLE) & 0xA0FFFFul);

            string not_style = CSRCWindow.GetNotStyleString(ctrl);

            resIDs.Add(id);

            int ctrl_left = ctrl.Left;
            int ctrl_top = ctrl.Top;
            for (Control parent = ctrl.Parent;
                parent != null && parent != form;
                parent = parent.Parent)
            {
                ctrl_left += parent.Left;
                ctrl_top += parent.Top;
            }
            buf += "LISTBOX ";
            buf += id;
            buf += "," + CSRCFileStream.DLUX(ctrl_left, form) + "," +
                 CSRCFileStream.DLUY(ctrl_top, form);
            buf += "," + CSRCFileStream.DLUX(ctrl.Width, form) + "," +
                 CSRCFileStream.DLUY(ctrl.Height, form);
            buf += CSRCWindow.MakeStyleString(style.ToString(), not_style);
            buf += CRLF;

            return true;
        }
    }

    class CSRCLabel
    {
        private const string CRLF = "\r\n";

        public static bool Serialize(Form form, Label ctrl, string name, CSResID resIDs, out string buf)
        {
            buf = "";
            if (ctrl == null) { return false; }

            string id = "IDC_" + name.ToUpper();

            string not_style = CSRCWindow.GetNotStyleString(ctrl);

            resIDs.Add(id);

            int ctrl_left = ctrl.Left;
            int ctrl_top = ctrl.Top;
            for (Control parent = ctrl.Parent;
                parent != null && parent != form;
                parent = parent.Parent)
            {
                ctrl_left += parent.Left;
                ctrl_top += parent.Top;
            }
            // Every label becomes LTEXT whatever its TextAlign. Only the NOT clauses are passed as
            // style, since MakeStyleString accepts a null style.
            buf += "LTEXT ";
            buf += "\"" + CSRCFileStream.Escape(ctrl.Text) + "\",";
            buf += id;
            buf += "," + CSRCFileStream.DLUX(ctrl_left, form) + "," +
                 CSRCFileStream.DLUY(ctrl_top, form);
            buf += "," + CSRCFileStream.DLUX(ctrl.Width, form) + "," +
                 CSRCFileStream.DLUY(ctrl.Height, form);
            buf += CSRCWindow.MakeStyleString(null, not_style);
            buf += CRLF;

            return true;
        }
    }
    class CSRCTexBoxBase
    {
        /// <summary>
        /// Adds NOT WS_BORDER to the visibility clause when the box has no border, so a hidden
        /// borderless box gives "NOT WS_VISIBLE| NOT WS_BORDER". FixedSingle and Fixed3D add
        /// nothing.
        /// </summary>
        public static string GetNotStyleString(TextBoxBase ctrl)
        {
            string buf = CSRCWindow.GetNotStyleString(ctrl);
            if (ctrl.BorderStyle == BorderStyle.None)
                {
                if (buf.Length > 0)
                {
                    buf += "| ";
                }
                buf += "NOT WS_BORDER";
            }
            return buf;
        }
    }
    class CSRCTextBox
    {
        private const string CRLF = "\r\n";

        public static bool Serialize(Form form, TextBox ctrl, string name, CSResID resIDs, out string buf)
        {
            buf = "";
            if (ctrl == null) { return false; }

            string id = "IDC_" + name.ToUpper();
            win32.API.ES style = (win32.API.ES)(win32.API.GetWindowLong(ctrl, win32.API.GWL.GWL_STYLE) & 0xFFFFul);

            // Uses the text-box variant, so a borderless box also gets NOT WS_BORDER.
            string not_style = CSRCTexBoxBase.GetNotStyleString(ctrl);

            resIDs.Add(id);

            int ctrl_left = ctrl.Left;
            int ctrl_top = ctrl.Top;
            for (Control parent = ctrl.Parent;
                parent != null && parent != form;
                parent = parent.Parent)
            {
                ctrl_left += parent.Left;
                ctrl_top += parent.Top;
            }
            // EDITTEXT carries no text, so the box's contents are not written.
            buf += "EDITTEXT ";
            buf += id;
            buf += "," + CSRCFileStream.DLUX(ctrl_left, form) + "," +
                 CSRCFileStream.DLUY(ctrl_top, form);
            buf += "," + CSRCFileStream.DLUX(ctrl.Width, form) + "," +
                 CSRCFileStream.DLUY(ctrl.Height, form);
            buf += CSRCWindow.MakeStyleString(style.ToString(), not_style);
            buf += CRLF;

            return true;
        }
    }

    class CSRCScrollBar
    {
        private const string CRLF = "\r\n";

        public static bool Serialize(Form form, ScrollBar ctrl, string name, CSResID resIDs, out string buf)
        {
            buf = "";
            if (ctrl == null) { return false; }

            string id = "IDC_" + name.ToUpper();
            // The low 16 bits of the window style are read as SBS flags.
            win32.API.SBS style = (win32.API.SBS)(win32.API.GetWindowLong(ctrl, win32.API.GWL.GWL_STYLE) & 0xFFFFul);

            string not_style = CSRCWindow.GetNotStyleString(ctrl);

            resIDs.Add(id);

            int ctrl_left = ctrl.Left;
            int ctrl_top = ctrl.Top;
            for (Control parent = ctrl.Parent;
                parent != null && parent != form;
                parent = parent.Parent)
            {
                ctrl_left += parent.Left;
                ctrl_top += parent.Top;
            }
            buf += "SCROLLBAR ";
            buf += id;
            buf += "," + CSRCFileStream.DLUX(ctrl_left, form) + "," +
                 CSRCFileStream.DLUY(ctrl_top, form);
            buf += "," + CSRCFileStream.DLUX(ctrl.Width, form) + "," +
                 CSRCFileStream.DLUY(ctrl.Height, form);
            buf += CSRCWindow.MakeStyleString(style.ToString(), not_style);
            buf += CRLF;

            return true;
        }
    }

    class CSRCGroupBox
    {

        private const string CRLF = "\r\n";

        public static bool Serialize(Form form, GroupBox ctrl, string name, CSResID resIDs, out string buf)
        {
            buf = "";
            if (ctrl == null) { return false; }

            string id = "IDC_" + name.ToUpper();
            // The style is read as BS flags, the same enum the button serializer uses, keeping the
            // low 16 bits.
            win32.API.BS style = (win32.API.BS)(win32.API.GetWindowLong(ctrl, win32.API.GWL.GWL_STYLE) & 0xFFFFul);

            string not_style = CSRCWindow.GetNotStyleString(ctrl);

            resIDs.Add(id);

            int ctrl_left = ctrl.Left;
            int ctrl_top = ctrl.Top;
            for (Control parent = ctrl.Parent;
                parent != null && parent != form;
                parent = parent.Parent)
            {
                ctrl_left += parent.Left;
                ctrl_top += parent.Top;
            }
            buf += "GROUPBOX ";
            buf += "\"" + CSRCFileStream.Escape(ctrl.Text) + "\", ";
            buf += id;
            buf += "," + CSRCFileStream.DLUX(ctrl_left, form) + "," +
                 CSRCFileStream.DLUY(ctrl_top, form);
            buf += "," + CSRCFileStream.DLUX(ctrl.Width, form) + "," +
                 CSRCFileStream.DLUY(ctrl.Height, form);
            buf += CSRCWindow.MakeStyleString(style.ToString(), not_style);
            buf += CRLF;

            return true;
        }
    }

    class CSRCProgressBar
    {
        private const string CRLF = "\r\n";

        public static bool Serialize(Form form, ProgressBar ctrl, string name, CSResID resIDs, out string buf)
        {
            buf = "";
            if (ctrl == null) { return false; }

            // The low four bits are taken as PBS before the WS part is masked. Each part is
            // skipped when zero, and "| " joins them only when both are present, with PBS first.
            RES.WS ws_style = (RES.WS)win32.API.GetWindowLong(ctrl, win32.API.GWL.GWL_STYLE);
            win32.API.PBS style = (win32.API.PBS)((long)ws_style & 0xFL);
            ws_style &= RES.WS.MASK;

            string style_str = "";
            if (style != 0)
            {
                style_str += style.ToString().Replace(',', '|');
            }
            if (ws_style != 0)
            {
                if (style != 0)
                {
                    style_str += "| ";
                }
                style_str += ws_style.ToString().Replace(',', '|');
            }

            // The progress bar is written as a generic CONTROL with the window class
            // msctls_progress32 and its Name as text; CSRCControl registers the ID and computes
            // the position.
            return CSRCControl.Serialize(form, ctrl, name, resIDs, "msctls_progress32",
                                            style_str, out buf);
        }
    }
    class CSRCListView
    {
        private const string CRLF = "\r\n";

        public static bool Serialize(Form form, ListView ctrl, string name, CSResID resIDs, out string buf)
        {
            buf = "";
            if (ctrl == null) { return false; }

            RES.WS ws_style = (RES.WS)win32.API.GetWindowLong(ctrl, win32.API.GWL.GWL_STYLE);
            win32.API.LVS style = (win32.API.LVS)((long)ws_style & 0xFFFFL);
            ws_style &= RES.WS.MASK;

            string style_str = "";
            // When the LVS part equals LVS_ICON it is left out and only the WS part is written.
            // The separator is added only when both parts appear.
            if (style != win32.API.LVS.LVS_ICON)
            {
                style_str += style.ToString().Replace(',', '|');
            }
            if (ws_style != 0)
            {
                if (style != win32.API.LVS.LVS_ICON)
                {
                    style_str += "| ";
                }
                style_str += ws_style.ToString().Replace(',', '|');
            }

            // As with the progress bar, CSRCControl writes the line, here with the SysListView32
            // window class.
            return CSRCControl.Serialize(form, ctrl, name, resIDs, "SysListView32",
                                            style_str, out buf);
        }
    }
}
