/*
 * Parses the arguments into a tree, attaching each one to the most recent period, group, rounding
 * or item before it. It then writes the tree to the file through XmlSerializer, reads it back, and
 * prints what came back.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using Garrirel.Integration.Common.AccountingData;

namespace Examples
{
	/// <summary>
	/// Accounts data (009): builds an AccountsData from the arguments, writes it to an XML file,
	/// reads it back and prints the tree.
	/// Arguments: file.xml, then in order period:START:END (yyyy-MM-dd), group:NAME,
	/// rounding:VALUE[:default], CODE=VALUE[:NAME] (an item) and &gt;CODE=VALUE[:NAME] (a sub item
	/// of the last item); each goes into the last period, group, rounding or item before it.
	/// </summary>
	public static class Accounts
	{
		public static void Run(string[] args)
		{
			CultureInfo inv = CultureInfo.InvariantCulture;
			AccountsData data = new AccountsData();
			AccountsDataPeriod period = null;
			AccountsDataPeriodGroup group = null;
			AccountsDataPeriodGroupRounding rounding = null;
			AccountsDataPeriodItem item = null;
			// args[0] is the output file, so parsing starts at index 1.
			for(int i = 1; i < args.Length; i++)
			{
				// Splitting on ':' gives the kind and its fields; for example,
				// "rounding:1:default" becomes rounding, 1, default.
				string[] p = args[i].Split(':');
				if(p[0] == "period")
					data.Periods.Add(period = new AccountsDataPeriod(DateTime.ParseExact(p[1], "yyyy-MM-dd", inv), DateTime.ParseExact(p[2], "yyyy-MM-dd", inv)));
				else if(p[0] == "group")
					period.Groups.Add(group = new AccountsDataPeriodGroup(p[1]));
				else if(p[0] == "rounding")
				{
					// The default flag is set only when a third field is exactly "default".
					rounding = new AccountsDataPeriodGroupRounding(decimal.Parse(p[1], inv), p.Length > 2 && p[2] == "default");
					int index = group.Roundings.Add(rounding);
					// The rounding is re-read at the index Add returns, so later items attach to
					// the collection's entry at that index.
					rounding = group.Roundings[index];
				}
				else
				{
					bool sub = p[0].StartsWith(">");
					string[] cv = p[0].TrimStart('>').Split('=');
					// ">1=250:Rent" gives sub item code 1, value 250 and name Rent; without a name
					// the code is used as the name.
					AccountsDataPeriodItem added = new AccountsDataPeriodItem(cv[0], p.Length > 1 ? p[1] : cv[0], decimal.Parse(cv[1], inv));
					int index = sub ? item.SubItems.Add(added) : rounding.Items.Add(added);
					// A negative index is reported as a duplicate code, and only an accepted
					// top-level item becomes the parent of later sub items.
					if(index < 0)
						Console.WriteLine("rejected duplicate code " + cv[0]);
					else if(!sub)
						item = added;
				}
			}

			// One serializer both writes and reads, so the printed tree is what survived the XML
			// round trip.
			XmlSerializer serializer = new XmlSerializer(typeof(AccountsData));
			using(StreamWriter w = new StreamWriter(args[0]))
				serializer.Serialize(w, data);
			Console.WriteLine("wrote " + args[0]);

			AccountsData read;
			using(StreamReader r = new StreamReader(args[0]))
				read = (AccountsData)serializer.Deserialize(r);
			foreach(AccountsDataPeriod rp in read.Periods)
			{
				Console.WriteLine(rp);
				foreach(AccountsDataPeriodGroup g in rp.Groups)
				{
					// When a group has no finest or default rounding, "none" is printed; otherwise
					// the value is printed in the invariant culture.
					Console.WriteLine("  " + g + ", finest rounding " + (g.Roundings.GetFinest() == null ? "none" : g.Roundings.GetFinest().Rounding.ToString(inv))
						+ ", default " + (g.Roundings.GetDefault() == null ? "none" : g.Roundings.GetDefault().Rounding.ToString(inv)));
					foreach(AccountsDataPeriodGroupRounding gr in g.Roundings)
					{
						Console.WriteLine("    " + gr + (gr.Default ? " default" : ""));
						foreach(AccountsDataPeriodItem it in gr.Items)
						{
							Console.WriteLine("      " + it.Code + ": " + it);
							foreach(AccountsDataPeriodItem si in it.SubItems)
								Console.WriteLine("        " + si.Code + ": " + si);
						}
					}
				}
			}
		}
	}
}
