/*
 * Turns a Windows Forms form into one DIALOGEX block of a resource script. Serialize builds the
 * header, STYLE, optional MENU and FONT lines, then a BEGIN...END body whose lines come from the
 * per-type control serializers. Every IDD_ and IDC_ name made along the way is added to the
 * CSResID passed in. Controls are found by reflection over the form's instance fields, not through
 * its Controls collection, so a control held in no field is not written.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Reticulata
{
    class CSRCDialog
    {
        private const string CRLF = "\r\n";

        /// <summary>
        /// Returns false with an empty buffer if the form is null or any step throws. Names already
        /// added to resIDs before the exception stay there.
        /// </summary>
        public static bool Serialize(Form form, CSResID resIDs, out string buf)
        {
            buf = "";
            if (form == null) { return false; }

            try
            {
                // The parts are appended in the order a DIALOGEX statement expects: the header
                // line, then the STYLE, MENU and FONT options, then the BEGIN...END control block.
                buf += GetIDDLineString(form, resIDs);
                buf += GetStyleString(form);
                buf += GetMenuString(form);
                buf += GetFontString(form);
                buf += GetControlsString(form, resIDs);
                buf += CRLF;
            }
            catch
            {
                buf = "";
                return false;
            }
            return true;
        }

        private static string GetIDDLineString(Form form, CSResID resIDs)
        {
            // The runtime type's name is used, so a form class MainForm gives IDD_MAINFORM, placed
            // at 0, 0 in the dialog.
            string name = form.GetType().Name;

            string id = "IDD_";
            id += name.ToUpper();
            resIDs.Add(id);

            string str = id + " DIALOGEX 0, 0, ";
            // Dialog units come from the form's font, for the dialog size as for every control.
            str += CSRCFileStream.DLUX(form.Width, form) + ", ";
            str += CSRCFileStream.DLUY(form.Height, form);
            str += CRLF;
            return str;
        }
        private static string GetStyleString(Form form)
        {
            string buf = "STYLE ";
            RES.WS ws_style = (RES.WS)win32.API.GetWindowLong(form, win32.API.GWL.GWL_STYLE);
            // The low 16 bits are cast to DS before the WS part is masked, so both halves are read
            // from the full window style. The DS part is left out when those bits are zero.
            win32.API.DS ds_style = (win32.API.DS)((long)ws_style & 0xFFFFL);
            ws_style &= RES.WS.MASK;

            string ws_style_str = ws_style.ToString();
            string ds_style_str = ds_style == 0 ? "" : ds_style.ToString();

            // The separator is added only when both parts are present. For example, "A, B" and "C"
            // give "A| B| C" once the commas are replaced.
            if (ds_style_str.Length > 0 && ws_style_str.Length > 0)
            {
                ws_style_str += "| ";
            }
            buf += ws_style_str.Replace(',', '|');
            buf += ds_style_str.Replace(',', '|');
            buf += CRLF;
            return buf;
        }
        private static string GetMenuString(Form form)
        {
            string buf = "MENU IDR_";
            string menu_name = "";
            // Form.Menu is preferred over MainMenuStrip, and with neither no MENU line is written.
            // The name is upper-cased after IDR_, so menuStrip1 gives MENU IDR_MENUSTRIP1.
            if (form.Menu == null)
            {
                if (form.MainMenuStrip == null)
                {
                    return "";
                }
                menu_name = form.MainMenuStrip.Name;
            }
            else
            {
                menu_name = form.Menu.Name;
            }
            buf += menu_name.ToUpper();
            buf += CRLF;
            return buf;
        }
        private static string GetFontString(Form form)
        {
            string buf = "FONT ";
            // Invariant culture keeps the point size the same in every locale, so 8.25 stays
            // "8.25" even where a comma is the decimal separator. Bold maps to weight 700 and
            // otherwise 400; italic maps to 1 or 0; the charset is written in hex, so 128 becomes
            // 0x80.
            buf += form.Font.SizeInPoints.ToString(System.Globalization.CultureInfo.InvariantCulture);
            buf += ", \"" + form.Font.Name + "\", ";
            buf += form.Font.Bold ? "700, " : "400, ";
            buf += form.Font.Italic ? "1, " : "0, ";
            buf += "0x" + form.Font.GdiCharSet.ToString("X");
            buf += CRLF;
            return buf;
        }
        private static string GetControlsString(Form form, CSResID resIDs)
        {
            string buf = "BEGIN" + CRLF;

            // Public and private instance fields are both read. The control lines come out in the
            // order GetFields returns them, which the runtime does not guarantee.
            FieldInfo[] fields = form.GetType().GetFields(
                                                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

            foreach (FieldInfo field in fields)
            {
                string str = "";
                // The branch is chosen from the field's declared type, not from the object the
                // field holds.
                if (crisp.CSTypeHelper.IsBaseType(field.FieldType, typeof(Control)))
                {
                    string name = field.Name;

                    Control ctrl = (Control)field.GetValue(form);
                    if (crisp.CSTypeHelper.IsDerived(field.FieldType, typeof(ButtonBase)))
                    {
                        // A serializer that returns false, as each does when the field holds null,
                        // skips the field without the unsupported message.
                        if (!CSRCButton.Serialize(form, (ButtonBase)ctrl, name, resIDs, out str)) continue;
                    }
                    else if (crisp.CSTypeHelper.IsDerived(field.FieldType, typeof(ComboBox)))
                    {
                        if (!CSRCComboBox.Serialize(form, (ComboBox)ctrl, name, resIDs, out str)) continue;
                    }
                    else if (crisp.CSTypeHelper.IsDerived(field.FieldType, typeof(ListBox)))
                    {
                        if (!CSRCListBox.Serialize(form, (ListBox)ctrl, name, resIDs, out str)) continue;
                    }
                    else if (crisp.CSTypeHelper.IsDerived(field.FieldType, typeof(Label)))
                    {
                        // LinkLabel derives from Label, so it has to be tested inside the Label
                        // branch or it would be written as a plain label.
                        if (crisp.CSTypeHelper.IsDerived(field.FieldType, typeof(LinkLabel)))
                        {
                            if (!CSRCLinkLabel.Serialize(form, (LinkLabel)ctrl, name, resIDs, out str)) continue;
                        }
                        else
                        {
                            if (!CSRCLabel.Serialize(form, (Label)ctrl, name, resIDs, out str)) continue;
                        }
                    }
                    else if (crisp.CSTypeHelper.IsDerived(field.FieldType, typeof(TextBoxBase)))
                    {
                        // A TextBoxBase that is neither a TextBox nor a RichTextBox leaves str
                        // empty and is logged as unsupported below.
                        if (crisp.CSTypeHelper.IsDerived(field.FieldType, typeof(TextBox)))
                        {
                            if (!CSRCTextBox.Serialize(form, (TextBox)ctrl, name, resIDs, out str)) continue;
                        }
                        else if (crisp.CSTypeHelper.IsDerived(field.FieldType, typeof(RichTextBox)))
                        {
                            if (!CSRCRichTextBox.Serialize(form, (RichTextBox)ctrl, name, resIDs, out str)) continue;
                        }
                    }
                    else if (crisp.CSTypeHelper.IsDerived(field.FieldType, typeof(ScrollBar)))
                    {
                        if (!CSRCScrollBar.Serialize(form, (ScrollBar)ctrl, name, resIDs, out str)) continue;
                    }
                    else if (crisp.CSTypeHelper.IsDerived(field.FieldType, typeof(GroupBox)))
                    {
                        if (!CSRCGroupBox.Serialize(form, (GroupBox)ctrl, name, resIDs, out str)) continue;
                    }
                    else if (crisp.CSTypeHelper.IsDerived(field.FieldType, typeof(ProgressBar)))
                    {
                        if (!CSRCProgressBar.Serialize(form, (ProgressBar)ctrl, name, resIDs, out str)) continue;
                    }
                    else if (crisp.CSTypeHelper.IsDerived(field.FieldType, typeof(ListView)))
                    {
                        if (!CSRCListView.Serialize(form, (ListView)ctrl, name, resIDs, out str)) continue;
                    }
                    else if (crisp.CSTypeHelper.IsDerived(field.FieldType, typeof(TreeView)))
                    {
                        if (!CSRCTreeView.Serialize(form, (TreeView)ctrl, name, resIDs, out str)) continue;
                    }
                    else if (crisp.CSTypeHelper.IsDerived(field.FieldType, typeof(TabControl)))
                    {
                        if (!CSRCTabControl.Serialize(form, (TabControl)ctrl, name, resIDs, out str)) continue;
                    }
                    else if (crisp.CSTypeHelper.IsDerived(field.FieldType, typeof(PictureBox)))
                    {
                        if (!CSRCPictureBox.Serialize(form, (PictureBox)ctrl, name, resIDs, out str)) continue;
                    }
                    else if (crisp.CSTypeHelper.IsDerived(field.FieldType, typeof(TrackBar)))
                    {
                        if (!CSRCTrackBar.Serialize(form, (TrackBar)ctrl, name, resIDs, out str)) continue;
                    }
                    else if (crisp.CSTypeHelper.IsDerived(field.FieldType, typeof(DateTimePicker)))
                    {
                        if (!CSRCDateTimePicker.Serialize(form, (DateTimePicker)ctrl, name, resIDs, out str)) continue;
                    }
                    else if (crisp.CSTypeHelper.IsDerived(field.FieldType, typeof(MonthCalendar)))
                    {
                        if (!CSRCMonthCalendar.Serialize(form, (MonthCalendar)ctrl, name, resIDs, out str)) continue;
                    }
                    else if (crisp.CSTypeHelper.IsDerived(field.FieldType, typeof(Panel)))
                    {
                        // TabPage derives from Panel and is excluded here. Its str stays empty, so
                        // it is logged as unsupported.
                        if (!crisp.CSTypeHelper.IsDerived(field.FieldType, typeof(TabPage)))
                        {
                            if (!CSRCPanel.Serialize(form, (Panel)ctrl, name, resIDs, out str)) continue;
                        }
                    }
                    else if (crisp.CSTypeHelper.IsDerived(field.FieldType, typeof(UpDownBase)))
                    {
                        // An UpDownBase that is neither NumericUpDown nor DomainUpDown leaves str
                        // empty and is logged below.
                        if (crisp.CSTypeHelper.IsDerived(field.FieldType, typeof(NumericUpDown)))
                        {
                            if (!CSRCNumericUpDown.Serialize(form, (NumericUpDown)ctrl, name, resIDs, out str)) continue;
                        }
                        else if (crisp.CSTypeHelper.IsDerived(field.FieldType, typeof(DomainUpDown)))
                        {
                            if (!CSRCDomainUpDown.Serialize(form, (DomainUpDown)ctrl, name, resIDs, out str)) continue;
                        }
                    }
                    // An empty str marks a field no branch wrote, whether no type test matched or
                    // an inner test failed. The declared type name is logged and nothing is
                    // appended.
                    if (str.Length == 0)
                    {
                        crisp.CSConsole.WriteLine(field.FieldType.Name + " is not support.");
                    }
                    else
                    {
                        buf += str;
                    }
                }
            }
            // Together with the CRLF that Serialize appends afterwards, this leaves two blank
            // lines after END.
            buf += "END" + CRLF + CRLF;
            return buf;
        }
    }
}
