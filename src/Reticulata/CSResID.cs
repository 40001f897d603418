/*
 * Collects resource identifier names and gives each a number from a counter chosen by its prefix,
 * then writes them out as a #define header. The dialog and control serializers call Add as they
 * build their lines. DumpFile sorts the list by number before writing it and follows it with the
 * next free counter values.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Reticulata
{
    public class CSResID
    {
        private const string CRLF = "\r\n";

        private List<KeyValuePair<string, int>> m_ResIDs = new List<KeyValuePair<string, int>>();
        /// <summary>
        /// Application.ProductName is read when the object is created.
        /// </summary>
        private string HEADER = "//{{NO_DEPENDENCIES}}" + CRLF + "// " + Application.ProductName + " generated include file." + CRLF;

        /// <summary>
        /// These hold the next number for each family: IDD, IDR, IDI and IDB names share m_IDD,
        /// while IDC, IDS and IDM names each have their own counter. The second constructor sets
        /// the starting values.
        /// </summary>
        private int m_IDD = 100;
        private int m_IDC = 1000;
        private int m_IDS = 10000;
        private int m_IDM = 40000;

        public CSResID()
        {
        }
        public CSResID(int IDD, int IDC, int IDS, int IDM)
        {
            m_IDD = IDD;
            m_IDC = IDC;
            m_IDS = IDS;
            m_IDM = IDM;
        }

        /// <summary>
        /// Sorts by value first, so the header lists identifiers in numeric order rather than in
        /// the order they were added. Returns false, after logging, if the file cannot be written.
        /// The file is closed either way.
        /// </summary>
        public bool DumpFile(string path, string using_rc)
        {
            this.Sort();
            crisp.CSFileStream fs = null;
            try
            {
                string buf = "";
                fs = new crisp.CSFileStream(path, FileMode.Create);
                fs.Write(HEADER);
                buf += "// Used by " + Path.GetFileName(using_rc) + CRLF;
                buf += "//" + CRLF;
                fs.Write(buf);
                foreach (KeyValuePair<string, int> pair in m_ResIDs)
                {
                    string id = pair.Key;
                    buf = "#define " + id;
                    // Pads "#define name" to 40 characters so values line up in a column; a
                    // longer one gets a single space before its value.
                    do
                    {
                        buf += " ";
                    } while (buf.Length < 40);
                    buf += pair.Value;
                    buf += CRLF;
                    fs.Write(buf);
                }
                // The counters now hold the next unused numbers, so after three IDC names starting
                // from 1000 the control value is 1003.
                buf = CRLF + CRLF + "// Next default values for new objects" + CRLF + "// " + CRLF +
                    "#ifdef APSTUDIO_INVOKED" + CRLF +
                    "#ifndef APSTUDIO_READONLY_SYMBOLS" + CRLF + 
                    "#define _APS_NEXT_RESOURCE_VALUE        " + m_IDD + CRLF + 
                    "#define _APS_NEXT_COMMAND_VALUE         " + m_IDM + CRLF + 
                    "#define _APS_NEXT_CONTROL_VALUE         " + m_IDC + CRLF + 
                    "#define _APS_NEXT_SYMED_VALUE           " + m_IDD + CRLF + 
                    "#endif" + CRLF + 
                    "#endif" + CRLF;
                fs.Write(buf);
            }
            catch (Exception e)
            {
                crisp.CSConsole.Write(e.ToString());
                return false;
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
            return true;
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made by callers show up in Sort and
        /// DumpFile.
        /// </summary>
        public List<KeyValuePair<string, int>> IDs
        {
            get
            {
                return m_ResIDs;
            }
        }
        public void Sort()
        {
            m_ResIDs.Sort(CompareIDs);
        }
        public void Add(string strID)
        {
            // Null or empty names are ignored. The prefix must start the name, and a name matching
            // no prefix is stored with -1. A name added twice is stored twice with two numbers, so
            // IDC_OK added twice gets 1000 and 1001 from the default counters.
            if (strID == null || strID.Length == 0)
                return;
            int id = -1;
            if (strID.IndexOf("IDD") == 0 || strID.IndexOf("IDR") == 0 ||
                strID.IndexOf("IDI") == 0 || strID.IndexOf("IDB") == 0)
            {
                id = m_IDD++;
            }
            else if (strID.IndexOf("IDC") == 0)
            {
                id = m_IDC++;
            }
            else if (strID.IndexOf("IDM") == 0)
            {
                id = m_IDM++;
            }
            else if (strID.IndexOf("IDS") == 0)
            {
                id = m_IDS++;
            }
            m_ResIDs.Add(new KeyValuePair<string, int>(strID, id));
        }
        /// <summary>
        /// Orders by value only. List.Sort is not stable, so entries with equal values, such as
        /// several -1 names, may come out in any order.
        /// </summary>
        private static int CompareIDs(KeyValuePair<string, int> x, KeyValuePair<string, int> y)
        {
            if (x.Value == y.Value)
                return 0;
            if (x.Value > y.Value)
                return 1;
            return -1;
        }

    }
}
