/*
 * Builds a VERSIONINFO resource from a FileVersionInfo. It writes a fixed header with the file and
 * product versions in comma form, a Japanese string table of the file's version strings, and a
 * matching translation entry. Serialize writes the header and wraps the two blocks made by
 * GetStringFileInfo and GetVarFileInfo in BEGIN and END.
 */
using System;
using crisp;

namespace Reticulata
{
	class CSRCVersionInfo
	{
		private const string CRLF = "\r\n";

		public static bool Serialize(System.Diagnostics.FileVersionInfo vi, out string buf)
		{
			buf = "";
			if (vi == null) {
				return false;
			}

			buf += ("/////////////////////////////////////////////////////////////////////////////\r\n//\r\n// NAME\r\n//\r\n\r\n".Replace("NAME","Version"));
			buf += ("VS_VERSION_INFO VERSIONINFO" + "\r\n");
			buf += ("FILEVERSION " + vi.FileVersion.Replace('.', ',') + CRLF);
			buf += ("PRODUCTVERSION " + vi.ProductVersion.Replace('.', ',') + CRLF);
			buf += ("FILEFLAGSMASK 0x17L\r\n"
				+"#ifdef _DEBUG\r\n"
				+" FILEFLAGS 0x1L\r\n"
				+"#else\r\n"
				+" FILEFLAGS 0x0L\r\n"
				+"#endif\r\n");
			
			buf += (" FILEOS ");
			// FILEOS is taken from the machine running this code, not from the file being
			// described.
			PlatformID pid = System.Environment.OSVersion.Platform;
			if (pid == PlatformID.WinCE) {
				buf += ("VOS_WINCE");
			}
			else {
				buf += ("VOS__WINDOWS32");
			}
			buf += (CRLF);

			buf += (" FILETYPE 0x01L\r\n");
			buf += (" FILESUBTYPE 0x0L\r\n");

			buf += ("BEGIN\r\n");
			
			buf += (GetStringFileInfo(vi));
			buf += (GetVarFileInfo(vi));
			
			buf += ("END\r\n");
			
			return true;
		}

		private static string GetStringFileInfo(System.Diagnostics.FileVersionInfo vi)
		{
			string str;
			//日本語の場合は、411
			string tableID = "041104b0";
			
			str  = "    BLOCK \"StringFileInfo\"\r\n";
			str += "    BEGIN\r\n";
			// This table ID pairs with the Translation value written by GetVarFileInfo, so the two
			// have to be changed together.
			str += "        BLOCK \""+tableID+"\"" + "\r\n";
			str += "        BEGIN\r\n";
			str += "            VALUE \"Comments\", \""         + vi.Comments         + "\""+ "\r\n";
			str += "            VALUE \"CompanyName\", \""      + vi.CompanyName      + "\""+ "\r\n";
			str += "            VALUE \"FileDescription\", \""  + vi.FileDescription  + "\""+ "\r\n";
			str += "            VALUE \"FileVersion\", \""      + vi.FileVersion      + "\""+ "\r\n";
			str += "            VALUE \"InternalName\", \""     + vi.InternalName     + "\""+ "\r\n";
			str += "            VALUE \"LegalCopyright\", \""   + vi.LegalCopyright   + "\""+ "\r\n";
			str += "            VALUE \"OriginalFilename\", \"" + vi.OriginalFilename + "\""+ "\r\n";
			str += "            VALUE \"ProductName\", \""      + vi.ProductName      + "\""+ "\r\n";
			str += "            VALUE \"ProductVersion\", \""   + vi.ProductVersion   + "\""+ "\r\n";
			// SpecialBuild is written only when it has text. The other values are written even
			// when empty, and a null value becomes "".
			if (vi.SpecialBuild != null && vi.SpecialBuild.Length > 0)
				str += "            VALUE \"SpecialBuild\", \""     + vi.SpecialBuild     + "\"" +"\r\n";
			str += "        END\r\n";
			str += "    END\r\n";
			return str;
		}

		private static string GetVarFileInfo(System.Diagnostics.FileVersionInfo vi)
		{
			string str = "    BLOCK \"VarFileInfo\"\r\n";
			str += "    BEGIN\r\n";
			//1200がUnicode
			str += "        VALUE \"Translation\", 0x411, 1200\r\n";
			str += "    END\r\n";
			return str;
		}
	}
}
