/*
 * Builds the Bitmap, Icon and String Table sections of a resource script from the static
 * properties of an assembly's resources class, and writes each image to a file in the given
 * directory as it goes. Serialize first finds that class with GetPropertiesResource, then appends
 * each section whose builder found at least one non-null value. Every identifier written is also
 * added to resIDs. GetResourceName is the reverse lookup used by control writers: it maps an image
 * back to the property that holds the same picture.
 */
using System;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Resources;
using System.Collections;
using crisp;

namespace Reticulata
{
	class CSRCResource
	{
		private const string CRLF = "\r\n";

		/// <summary>
		/// Returns false only when the assembly or its resources class is missing. An assembly with
		/// no bitmaps, icons or strings still returns true, with buf empty.
		/// </summary>
		public static bool Serialize(Assembly asm, CSResID resIDs, string directory, out string buf)
		{
			buf = "";
			if (asm == null) {
				return false;
			}

			Type resType = GetPropertiesResource(asm);
			if (resType == null) {
				return false;
			}
			
			// tmp is reused for each section, and a section whose builder returns false adds
			// nothing.
			string tmp;
			
			//Bitmap
			if (GetBitmapsString(resType, resIDs, directory, out tmp)) {
				buf += (tmp);
			}
			
			//Icon
			if (GetIconsString(resType, resIDs, directory, out tmp)) {
				buf += (tmp);
			}
			
			//String
			if (GetStringTableString(resType, resIDs, out tmp)) {
				buf += (tmp);
			}
			return true;
		}

		public static Type GetPropertiesResource(Assembly asm)
		{
			if (asm == null) {
				return null;
			}

			// The first type with a static ResourceManager field is taken as the resources class;
			// types that fail to load are passed over.
			Type[] ts = CSAssembly.GetTypes(asm);
			foreach (Type type in ts) {
				if (type == null) {
					continue;
				}
				// An exception while reading one type's fields ends the whole search with null;
				// the search does not go on to the next type.
				try {
					FieldInfo[] fs = type.GetFields(BindingFlags.NonPublic|BindingFlags.Public|BindingFlags.Static);
					foreach (FieldInfo f in fs) {
						// The match is on the exact field type, so a field typed as a subclass of
						// ResourceManager is not taken.
						if (f.FieldType == typeof(System.Resources.ResourceManager)) {
							return f.DeclaringType;
						}
					}
				}
				catch (Exception e) {
					CSConsole.WriteLine(e.ToString());
					return null;
				}
			}

			return null;
		}

		public static string GetResourceName(Type resType, object target)
		{
			if (resType == null || target == null) {
				return null;
			}

			// ImageConverter turns the target into bytes, so the target is expected to be an
			// Image.
			Type rType = target.GetType();
			ImageConverter converter = new ImageConverter();
			byte[] bytes = (byte[])converter.ConvertTo(target, typeof(byte[]));
			PropertyInfo[] pis = resType.GetProperties(BindingFlags.NonPublic|BindingFlags.Public|BindingFlags.Static);
			foreach (PropertyInfo pi in pis) {
				// Only properties of the target's exact type are checked. A property may make a
				// new image at each get, so the images are compared by their saved bytes.
				if (pi.PropertyType == rType) {
					//値が一緒なら。。
					object val = pi.GetValue(null, null);
					// The first property returned by GetProperties whose bytes equal the target's
					// wins, so two identical images give the first one's name.
					if (val != null && System.Linq.Enumerable.SequenceEqual((byte[])converter.ConvertTo(val, typeof(byte[])), bytes)) {
						return pi.Name;
					}
				}
			}
			return null;
		}

		private static object[] CollectTypes(Type resType, Type type)
		{
			PropertyInfo[] pis = resType.GetProperties(BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Static);
			ArrayList list = new ArrayList();
			foreach (PropertyInfo pi in pis) {
				if (pi.PropertyType == type) {
					object val = pi.GetValue(null, null);
					if (val != null) {
						list.Add(val);
					}
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// Writes one BITMAP line per non-null Bitmap property and saves each image to a file. The
		/// section banner is written before the first entry, so with no such property there is no
		/// banner and the method returns false.
		/// </summary>
		private static bool GetBitmapsString(Type resType, CSResID resIDs, string directory, out string buf)
		{
			buf = "";
			if (resType == null) {
				return false;
			}

			bool flag = false;
			PropertyInfo[] pis = resType.GetProperties(BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Static);
			foreach (PropertyInfo pi in pis) {
				if (pi.PropertyType == typeof(System.Drawing.Bitmap)) {
					object val = pi.GetValue(null, null);
					if (val != null) {
						Bitmap bmp = (Bitmap)val;
						if (!flag) {
							buf += ("/////////////////////////////////////////////////////////////////////////////\r\n//\r\n// NAME\r\n//\r\n\r\n".Replace("NAME","Bitmap"));
							flag = true;
						}
						
						string name = pi.Name;
						string file = name + ".bmp";
						// A property named logo gives IDB_LOGO and the file logo.bmp. The file
						// name keeps the property's own case.
						string resName = "IDB_"+name.ToUpper();
						resIDs.Add(resName);
						
						// Identifiers are padded to 25 columns to align the statements; longer
						// names get one space.
						for (resName+=" ";resName.Length<25;resName+=" ");
						// IDB_LOGO is 8 characters, so 17 spaces follow it and the keyword starts
						// at column 26.
						buf += resName;
						buf += "BITMAP                  ";
						buf += "\"" + file + "\"" + "\r\n";
						
						// The saved file's name matches the one quoted in the script line just
						// written.
						string filepath = Path.Combine(directory, file);
						
						// Saved as BMP whatever the image's own format; an existing file is
						// replaced.
						bmp.Save(filepath, System.Drawing.Imaging.ImageFormat.Bmp);
					}
				}
			}
			
			if (flag) {
				buf += ("\r\n\r\n");
			}
			
			return flag;
		}

		/// <summary>
		/// Follows the bitmap pattern but uses IDI_ names and .ico files, so a property named app
		/// gives IDI_APP and app.ico.
		/// </summary>
		private static bool GetIconsString(Type resType, CSResID resIDs, string directory, out string buf)
		{
			buf = "";
			if (resType == null) {
				return false;
			}
			
			bool flag = false;
			PropertyInfo[] pis = resType.GetProperties(BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Static);
			foreach (PropertyInfo pi in pis) {
				if (pi.PropertyType == typeof(System.Drawing.Icon)) {
					object val = pi.GetValue(null, null);
					if (val != null) {
						Icon icon = (Icon)val;
						if (!flag) {
							buf += ("/////////////////////////////////////////////////////////////////////////////\r\n//\r\n// NAME\r\n//\r\n\r\n".Replace("NAME","Icon"));
							flag = true;
						}
						
						string name = pi.Name;
						string file = name + ".ico";
						string resName = "IDI_"+name.ToUpper();
						resIDs.Add(resName);
						
						for (resName+=" ";resName.Length<25;resName+=" ");
						buf += resName;
						buf += "ICON                    ";
						buf += "\"" + file + "\"" + "\r\n";
						
						string filepath = Path.Combine(directory, file);
						
						// FileMode.Create replaces any existing file of the same name, and the
						// stream is closed once the icon is written.
						CSFileStream fs = new CSFileStream(filepath, FileMode.Create);
						
						icon.Save(fs.Stream);
						fs.Close();
					}
				}
			}
			
			if (flag) {
				buf += ("\r\n\r\n");
			}

			return flag;
		}
		
		/// <summary>
		/// Writes a STRINGTABLE block with one indented IDS_ line per non-null string property.
		/// BEGIN is written with the banner at the first entry, and END is added only if an entry
		/// was written, so the block is always balanced.
		/// </summary>
		private static bool GetStringTableString(Type resType, CSResID resIDs, out string buf)
		{
			buf = "";
			if (resType == null) {
				return false;
			}
			
			bool flag = false;
			PropertyInfo[] pis = resType.GetProperties(BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Static);
			foreach (PropertyInfo pi in pis) {
				// Every string-typed static property counts, and its quotes, backslashes and line
				// breaks are escaped.
				if (pi.PropertyType == typeof(System.String)) {
					object val = pi.GetValue(null, null);
					if (val != null) {
						string str = (string)val;
						
						if (!flag) {
							buf += ("/////////////////////////////////////////////////////////////////////////////\r\n//\r\n// NAME\r\n//\r\n\r\n".Replace("NAME","String Table"));
							buf += ("STRINGTABLE" + "\r\n" + "BEGIN" + "\r\n");
							flag = true;
						}
						
						string name = pi.Name;
						// A property Title holding Hi gives four spaces, then IDS_TITLE padded to
						// 25 characters, then "Hi".
						string resName = "IDS_"+name.ToUpper();
						resIDs.Add(resName);
						
						for (resName+=" ";resName.Length<25;resName+=" ");
						buf += ("    ");
						buf += resName;
						buf += ("\"");
						buf += CSRCFileStream.Escape(str);
						buf += ("\"" + "\r\n");
					}
				}
			}
			
			if (flag) {
				buf += ("END" +"\r\n"+"\r\n"+"\r\n");
			}
			
			return flag;
		}
	}
}
