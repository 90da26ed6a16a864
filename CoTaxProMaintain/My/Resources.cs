/*
 * Loads scripts embedded in this assembly as byte arrays. Every property passes its own
 * identifier, through nameof, to Script. Script prefixes that identifier with
 * "CoTaxProMaintain.Scripts.", opens the matching manifest resource and copies the whole stream
 * into a new array. Nothing is cached, so each property read goes back to the assembly and returns
 * a separate array. No property depends on another, and the class fixes no order in which the
 * scripts are read or applied.
 */
using System.IO;

namespace CoTaxProMaintain.My.Resources
{
	/// <summary>
	/// The upgrade scripts, shipped as the files Scripts/&lt;name&gt;.sql embedded in this assembly.
	/// Each property reads a fresh copy of the script's bytes.
	/// </summary>
	[Microsoft.VisualBasic.HideModuleName()]
	internal static class Resources
	{
		/// <summary>
		/// Builds the manifest resource name by plain concatenation and adds no extension, so the
		/// embedded resource must be named exactly "CoTaxProMaintain.Scripts." followed by the
		/// identifier. For example, SQLSCRIPT_101 looks up
		/// "CoTaxProMaintain.Scripts.SQLSCRIPT_101". The name comes from the property's own
		/// identifier, so renaming a property changes which resource it reads.
		/// </summary>
		static byte[] Script(string name)
		{
			// GetManifestResourceStream returns null when no resource carries the name, and the
			// using statement accepts null. A missing resource therefore surfaces at CopyTo below
			// as a NullReferenceException, so each script has to be embedded under the matching
			// name in the build.
			using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("CoTaxProMaintain.Scripts." + name))
			using (MemoryStream bytes = new MemoryStream())
			{
				// CopyTo reads from the stream's current position, which is the start for a
				// freshly opened resource stream, so the whole script is copied; an empty resource
				// yields an empty array.
				stream.CopyTo(bytes);
				// ToArray copies the buffer into an array of exactly the written length, so the
				// result has no trailing padding. Both streams are disposed when the using blocks
				// exit, including when CopyTo throws.
				return bytes.ToArray();
			}
		}

		/// <summary>
		/// Each property reads the assembly on every access. A caller that needs the bytes more
		/// than once can keep the returned array, which no other caller shares, so changing it
		/// affects only that caller.
		/// </summary>
		internal static byte[] SQLSCRIPT_101 => Script(nameof(SQLSCRIPT_101));
		internal static byte[] SQLSCRIPT_102 => Script(nameof(SQLSCRIPT_102));
		/// <summary>
		/// SQLSCRIPT_102 and SQLSCRIPT_160 are adjacent here, with no properties for the numbers
		/// between them. Adding a script means embedding the resource and declaring a property
		/// whose identifier matches the resource name exactly.
		/// </summary>
		internal static byte[] SQLSCRIPT_160 => Script(nameof(SQLSCRIPT_160));
		internal static byte[] SQLSCRIPT_161 => Script(nameof(SQLSCRIPT_161));
		internal static byte[] SQLSCRIPT_162 => Script(nameof(SQLSCRIPT_162));
		internal static byte[] SQLSCRIPT_163 => Script(nameof(SQLSCRIPT_163));
		internal static byte[] SQLSCRIPT_164 => Script(nameof(SQLSCRIPT_164));
		internal static byte[] SQLSCRIPT_165 => Script(nameof(SQLSCRIPT_165));
		internal static byte[] SQLSCRIPT_166 => Script(nameof(SQLSCRIPT_166));
		internal static byte[] SQLSCRIPT_167 => Script(nameof(SQLSCRIPT_167));
		internal static byte[] SQLSCRIPT_168 => Script(nameof(SQLSCRIPT_168));
		internal static byte[] SQLSCRIPT_169 => Script(nameof(SQLSCRIPT_169));
		internal static byte[] SQLSCRIPT_170 => Script(nameof(SQLSCRIPT_170));
		internal static byte[] SQLSCRIPT_171 => Script(nameof(SQLSCRIPT_171));
		internal static byte[] SQLSCRIPT_172 => Script(nameof(SQLSCRIPT_172));
		internal static byte[] SQLSCRIPT_173 => Script(nameof(SQLSCRIPT_173));
		internal static byte[] SQLSCRIPT_174 => Script(nameof(SQLSCRIPT_174));
		internal static byte[] SQLSCRIPT_175 => Script(nameof(SQLSCRIPT_175));
		internal static byte[] SQLSCRIPT_176 => Script(nameof(SQLSCRIPT_176));
		internal static byte[] SQLSCRIPT_177 => Script(nameof(SQLSCRIPT_177));
		internal static byte[] SQLSCRIPT_178 => Script(nameof(SQLSCRIPT_178));
		/// <summary>
		/// The numeric suffix is only part of the resource name. Script does not parse it, and
		/// nothing in this class ranks SQLSCRIPT_179 after SQLSCRIPT_178.
		/// </summary>
		internal static byte[] SQLSCRIPT_179 => Script(nameof(SQLSCRIPT_179));
		/// <summary>
		/// From here the scripts come in pairs: each name has a companion ending in _Post, read
		/// from its own resource in the same way. This class does not link the two or say which
		/// runs first; that is left to whatever reads them.
		/// </summary>
		internal static byte[] V1510ToV1520 => Script(nameof(V1510ToV1520));
		internal static byte[] V1510ToV1520_Post => Script(nameof(V1510ToV1520_Post));
		internal static byte[] V1520ToV1521 => Script(nameof(V1520ToV1521));
		internal static byte[] V1520ToV1521_Post => Script(nameof(V1520ToV1521_Post));
		internal static byte[] V1521ToV1530 => Script(nameof(V1521ToV1530));
		internal static byte[] V1521ToV1530_Post => Script(nameof(V1521ToV1530_Post));
		internal static byte[] V1530ToV1531 => Script(nameof(V1530ToV1531));
		internal static byte[] V1530ToV1531_Post => Script(nameof(V1530ToV1531_Post));
		internal static byte[] V1531ToV1532 => Script(nameof(V1531ToV1532));
		internal static byte[] V1531ToV1532_Post => Script(nameof(V1531ToV1532_Post));
		internal static byte[] V1532ToV1540 => Script(nameof(V1532ToV1540));
		internal static byte[] V1532ToV1540_Post => Script(nameof(V1532ToV1540_Post));
		internal static byte[] V1540ToV1610 => Script(nameof(V1540ToV1610));
		internal static byte[] V1540ToV1610_Post => Script(nameof(V1540ToV1610_Post));
		internal static byte[] V1610ToV1611 => Script(nameof(V1610ToV1611));
		internal static byte[] V1610ToV1611_Post => Script(nameof(V1610ToV1611_Post));
		internal static byte[] V1611ToV1620 => Script(nameof(V1611ToV1620));
		internal static byte[] V1611ToV1620_Post => Script(nameof(V1611ToV1620_Post));
		internal static byte[] V1620ToV1630 => Script(nameof(V1620ToV1630));
		internal static byte[] V1620ToV1630_Post => Script(nameof(V1620ToV1630_Post));
		internal static byte[] V1630ToV1640 => Script(nameof(V1630ToV1640));
		internal static byte[] V1630ToV1640_Post => Script(nameof(V1630ToV1640_Post));
		internal static byte[] V1640ToV1650 => Script(nameof(V1640ToV1650));
		internal static byte[] V1640ToV1650_Post => Script(nameof(V1640ToV1650_Post));
		internal static byte[] V1650ToV1710 => Script(nameof(V1650ToV1710));
		internal static byte[] V1650ToV1710_Post => Script(nameof(V1650ToV1710_Post));
		internal static byte[] V1710ToV1720 => Script(nameof(V1710ToV1720));
		internal static byte[] V1710ToV1720_Post => Script(nameof(V1710ToV1720_Post));
		internal static byte[] V1720ToV1730 => Script(nameof(V1720ToV1730));
		internal static byte[] V1720ToV1730_Post => Script(nameof(V1720ToV1730_Post));
		internal static byte[] V1730ToV1810 => Script(nameof(V1730ToV1810));
		internal static byte[] V1730ToV1810_Post => Script(nameof(V1730ToV1810_Post));
		/// <summary>
		/// The identifier, Build part included, is used as the resource name as it stands. Script
		/// applies no parsing to it, so a resource whose name differs in any letter is not found.
		/// </summary>
		internal static byte[] V1810Build1592ToV1810 => Script(nameof(V1810Build1592ToV1810));
		internal static byte[] V1810Build1592ToV1810_Post => Script(nameof(V1810Build1592ToV1810_Post));
		/// <summary>
		/// nameof passes the lowercase letters in identifiers such as V1810ToV181a0 through
		/// unchanged, so the embedded resource must use the same case.
		/// </summary>
		internal static byte[] V1810ToV181a0 => Script(nameof(V1810ToV181a0));
		internal static byte[] V1810ToV181a0_Post => Script(nameof(V1810ToV181a0_Post));
		internal static byte[] V181a0ToV181b0 => Script(nameof(V181a0ToV181b0));
		internal static byte[] V181a0ToV181b0_Post => Script(nameof(V181a0ToV181b0_Post));
		internal static byte[] V181b0ToV181c0 => Script(nameof(V181b0ToV181c0));
		internal static byte[] V181b0ToV181c0_Post => Script(nameof(V181b0ToV181c0_Post));
		internal static byte[] V181c0ToV181d0 => Script(nameof(V181c0ToV181d0));
		internal static byte[] V181c0ToV181d0_Post => Script(nameof(V181c0ToV181d0_Post));
		internal static byte[] V181d0ToV181e0 => Script(nameof(V181d0ToV181e0));
		internal static byte[] V181d0ToV181e0_Post => Script(nameof(V181d0ToV181e0_Post));
		internal static byte[] V181e0ToV1820 => Script(nameof(V181e0ToV1820));
		internal static byte[] V181e0ToV1820_Post => Script(nameof(V181e0ToV1820_Post));
		/// <summary>
		/// The properties are expression-bodied getters, so referencing one, even only to check
		/// that a script exists, reads and copies the whole resource.
		/// </summary>
		internal static byte[] V1820ToV1900 => Script(nameof(V1820ToV1900));
		internal static byte[] V1820ToV1900_Post => Script(nameof(V1820ToV1900_Post));
		internal static byte[] V1900ToV1910 => Script(nameof(V1900ToV1910));
		internal static byte[] V1900ToV1910_Post => Script(nameof(V1900ToV1910_Post));
		internal static byte[] V1910ToV1911 => Script(nameof(V1910ToV1911));
		internal static byte[] V1910ToV1911_Post => Script(nameof(V1910ToV1911_Post));
		internal static byte[] V1911ToV1912 => Script(nameof(V1911ToV1912));
		internal static byte[] V1911ToV1912_Post => Script(nameof(V1911ToV1912_Post));
		internal static byte[] V1912ToV1920 => Script(nameof(V1912ToV1920));
		internal static byte[] V1912ToV1920_Post => Script(nameof(V1912ToV1920_Post));
		internal static byte[] V1920ToV1921 => Script(nameof(V1920ToV1921));
		internal static byte[] V1920ToV1921_Post => Script(nameof(V1920ToV1921_Post));
		internal static byte[] V1921ToV2000 => Script(nameof(V1921ToV2000));
		internal static byte[] V1921ToV2000_Post => Script(nameof(V1921ToV2000_Post));
		internal static byte[] V2000ToV2001 => Script(nameof(V2000ToV2001));
		internal static byte[] V2000ToV2001_Post => Script(nameof(V2000ToV2001_Post));
		internal static byte[] V2001ToV2010 => Script(nameof(V2001ToV2010));
		internal static byte[] V2001ToV2010_Post => Script(nameof(V2001ToV2010_Post));
		internal static byte[] V2010ToV2020 => Script(nameof(V2010ToV2020));
		internal static byte[] V2010ToV2020_Post => Script(nameof(V2010ToV2020_Post));
		internal static byte[] V2020ToV2030 => Script(nameof(V2020ToV2030));
		internal static byte[] V2020ToV2030_Post => Script(nameof(V2020ToV2030_Post));
		internal static byte[] V2030ToV2100 => Script(nameof(V2030ToV2100));
		internal static byte[] V2030ToV2100_Post => Script(nameof(V2030ToV2100_Post));
		internal static byte[] V2100ToV2110 => Script(nameof(V2100ToV2110));
		internal static byte[] V2100ToV2110_Post => Script(nameof(V2100ToV2110_Post));
		internal static byte[] V2110ToV2120 => Script(nameof(V2110ToV2120));
		internal static byte[] V2110ToV2120_Post => Script(nameof(V2110ToV2120_Post));
		internal static byte[] V2120ToV2200 => Script(nameof(V2120ToV2200));
		internal static byte[] V2120ToV2200_Post => Script(nameof(V2120ToV2200_Post));
		internal static byte[] V2200ToV2210 => Script(nameof(V2200ToV2210));
		internal static byte[] V2200ToV2210_Post => Script(nameof(V2200ToV2210_Post));
		internal static byte[] V2210ToV2211 => Script(nameof(V2210ToV2211));
		internal static byte[] V2210ToV2211_Post => Script(nameof(V2210ToV2211_Post));
		internal static byte[] V2211ToV2220 => Script(nameof(V2211ToV2220));
		internal static byte[] V2211ToV2220_Post => Script(nameof(V2211ToV2220_Post));
		internal static byte[] V2220ToV2230 => Script(nameof(V2220ToV2230));
		internal static byte[] V2220ToV2230_Post => Script(nameof(V2220ToV2230_Post));
		internal static byte[] V2230ToV2240 => Script(nameof(V2230ToV2240));
		internal static byte[] V2230ToV2240_Post => Script(nameof(V2230ToV2240_Post));
		internal static byte[] V2240ToV2300 => Script(nameof(V2240ToV2300));
		internal static byte[] V2240ToV2300_Post => Script(nameof(V2240ToV2300_Post));
		internal static byte[] V2300ToV2310 => Script(nameof(V2300ToV2310));
		internal static byte[] V2300ToV2310_Post => Script(nameof(V2300ToV2310_Post));
		internal static byte[] V2310ToV2320 => Script(nameof(V2310ToV2320));
		internal static byte[] V2310ToV2320_Post => Script(nameof(V2310ToV2320_Post));
		internal static byte[] V2320ToV2330 => Script(nameof(V2320ToV2330));
		internal static byte[] V2320ToV2330_Post => Script(nameof(V2320ToV2330_Post));
		internal static byte[] V2330ToV2400 => Script(nameof(V2330ToV2400));
		internal static byte[] V2330ToV2400_Post => Script(nameof(V2330ToV2400_Post));
		internal static byte[] V2400ToV2401 => Script(nameof(V2400ToV2401));
		internal static byte[] V2400ToV2401_Post => Script(nameof(V2400ToV2401_Post));
		/// <summary>
		/// The entries from V620ToV621 onward are declared after V2400ToV2401_Post. Declaration
		/// order has no effect at runtime, so callers have to build any sequence for applying the
		/// scripts from the names.
		/// </summary>
		internal static byte[] V620ToV621 => Script(nameof(V620ToV621));
		internal static byte[] V620ToV621_Post => Script(nameof(V620ToV621_Post));
		internal static byte[] V621ToV700 => Script(nameof(V621ToV700));
		internal static byte[] V621ToV700_Post => Script(nameof(V621ToV700_Post));
		internal static byte[] V700ToV710 => Script(nameof(V700ToV710));
		internal static byte[] V700ToV710_Post => Script(nameof(V700ToV710_Post));
		internal static byte[] V710ToV720 => Script(nameof(V710ToV720));
		internal static byte[] V710ToV720_Post => Script(nameof(V710ToV720_Post));
		internal static byte[] V720ToV730 => Script(nameof(V720ToV730));
		internal static byte[] V720ToV730_Post => Script(nameof(V720ToV730_Post));
		internal static byte[] V730ToV740 => Script(nameof(V730ToV740));
		internal static byte[] V730ToV740_Post => Script(nameof(V730ToV740_Post));
		internal static byte[] V740ToV741 => Script(nameof(V740ToV741));
		internal static byte[] V740ToV741_Post => Script(nameof(V740ToV741_Post));
		internal static byte[] V741ToV750 => Script(nameof(V741ToV750));
		internal static byte[] V741ToV750_Post => Script(nameof(V741ToV750_Post));
		internal static byte[] V750ToV760 => Script(nameof(V750ToV760));
		internal static byte[] V750ToV760_Post => Script(nameof(V750ToV760_Post));
		internal static byte[] V760ToV761 => Script(nameof(V760ToV761));
		internal static byte[] V760ToV761_Post => Script(nameof(V760ToV761_Post));
		internal static byte[] V761ToV800 => Script(nameof(V761ToV800));
		internal static byte[] V761ToV800_Post => Script(nameof(V761ToV800_Post));
		internal static byte[] V800ToV810 => Script(nameof(V800ToV810));
		internal static byte[] V800ToV810_Post => Script(nameof(V800ToV810_Post));
		internal static byte[] V810ToV820 => Script(nameof(V810ToV820));
		internal static byte[] V810ToV820_Post => Script(nameof(V810ToV820_Post));
		internal static byte[] V820ToV830 => Script(nameof(V820ToV830));
		internal static byte[] V820ToV830_Post => Script(nameof(V820ToV830_Post));
		internal static byte[] V830ToV831 => Script(nameof(V830ToV831));
		internal static byte[] V830ToV831_Post => Script(nameof(V830ToV831_Post));
		internal static byte[] V831ToV832 => Script(nameof(V831ToV832));
		internal static byte[] V831ToV832_Post => Script(nameof(V831ToV832_Post));
		internal static byte[] V832ToV833 => Script(nameof(V832ToV833));
		internal static byte[] V832ToV833_Post => Script(nameof(V832ToV833_Post));
		/// <summary>
		/// V833ToV1510 and its _Post companion end the list. A new script, added here or anywhere
		/// else, needs only its own property line and an embedded resource of the same name.
		/// </summary>
		internal static byte[] V833ToV1510 => Script(nameof(V833ToV1510));
		internal static byte[] V833ToV1510_Post => Script(nameof(V833ToV1510_Post));
	}
}
