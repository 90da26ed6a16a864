/*
 * Exercises the accounting data model, where accounts data holds periods, a period holds named
 * groups, a group holds roundings and a rounding holds items that may nest sub-items. One test
 * builds such a tree, sends it through XmlSerializer and reads it back through the interfaces.
 * Others fix the rules for period lookups by date, for a single default and unique values among
 * roundings, and for item codes being unique across nesting levels. A theory runs Insert and
 * CopyTo against six collection types, with Make pairing each list with a typed insert delegate.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using Garrirel.Integration.Common.AccountingData;
using Garrirel.Integration.Common.AccountingData.Interfaces;
using Garrirel.Integration.Common.TrackerData;
using Xunit;

public class AccountingDataTests
{
	[Fact]
	public void AccountsDataRoundTripsThroughXml()
	{
		AccountsData data = new AccountsData();
		AccountsDataPeriod period = new AccountsDataPeriod(new DateTime(2023, 7, 1), new DateTime(2024, 6, 30));
		AccountsDataPeriodGroup group = new AccountsDataPeriodGroup("Income");
		// Passing true makes this rounding the group's default, so GetDefault below returns it
		// rather than the 1000 rounding added after it.
		AccountsDataPeriodGroupRounding rounding = new AccountsDataPeriodGroupRounding(1m, true);
		AccountsDataPeriodItem sales = new AccountsDataPeriodItem("Sales", "Sales of goods", 1200.50m);
		// Retail exists only under Sales, so reading it back at the end needs the recursive lookup
		// with true.
		sales.SubItems.Add(new AccountsDataPeriodItem("Retail", "Retail", 800.50m));
		rounding.Items.Add(sales);
		group.Roundings.Add(rounding);
		group.Roundings.Add(new AccountsDataPeriodGroupRounding(1000m));
		period.Groups.Add(group);
		data.Periods.Add(period);

		XmlSerializer serializer = new XmlSerializer(typeof(AccountsData));
		StringWriter w = new StringWriter();
		serializer.Serialize(w, data);
		IAccountsData read = (IAccountsData)serializer.Deserialize(new StringReader(w.ToString()));

		IAccountsDataPeriod p = read.Periods.GetPeriod(new DateTime(2023, 7, 1), new DateTime(2024, 6, 30));
		IAccountsDataPeriodGroup g = p.Groups.GetByName("Income");
		Assert.Equal(2, g.Roundings.Count);
		IAccountsDataPeriodGroupRounding r = g.Roundings.GetDefault();
		Assert.Equal(1m, r.Rounding);
		Assert.Equal(1200.50m, r.Items.GetItemByCode("Sales").Value);
		Assert.Equal("Retail", r.Items.GetItemByCode("Retail", true).Name);
	}

	[Fact]
	public void PeriodLookupsMatchDatesExactlyAndEarliestWins()
	{
		AccountsDataPeriodCollection periods = new AccountsDataPeriodCollection();
		AccountsDataPeriod a = new AccountsDataPeriod(new DateTime(2023, 1, 1), new DateTime(2023, 12, 31));
		AccountsDataPeriod b = new AccountsDataPeriod(new DateTime(2023, 7, 1), new DateTime(2023, 12, 31));
		periods.Add(a);
		periods.Add(b);

		// Both periods end on 31 December; only b also starts on 1 July, so the two-date lookup
		// picks b. The end-date lookup returns a, which was added first and also starts earlier,
		// so the test does not tell those two orders apart.
		Assert.Same(b, periods.GetPeriod(new DateTime(2023, 7, 1), new DateTime(2023, 12, 31)));
		Assert.Same(a, periods.GetPeriodEnding(new DateTime(2023, 12, 31)));
		Assert.Same(b, periods.GetPeriodStarting(new DateTime(2023, 7, 1)));
		// The end date differs only by twelve hours and that is enough for no match, so the time
		// of day takes part in the comparison.
		Assert.Null(periods.GetPeriod(new DateTime(2023, 1, 1), new DateTime(2023, 12, 31, 12, 0, 0)));
		Assert.Null(periods.GetPeriodStarting(new DateTime(2022, 1, 1)));
	}

	[Fact]
	public void GroupRoundingsStayUniqueWithOneDefaultAndFinestIsSmallest()
	{
		AccountsDataPeriodGroupRoundingCollection roundings = new AccountsDataPeriodGroupRoundingCollection();
		Assert.Null(roundings.GetFinest());
		Assert.Equal(0, roundings.Add(new AccountsDataPeriodGroupRounding(1000m, true)));
		AccountsDataPeriodGroupRounding second = new AccountsDataPeriodGroupRounding(0.01m, true);
		Assert.Equal(1, roundings.Add(second));
		// The first default keeps its flag; the second rounding is still added, but its flag is
		// cleared.
		Assert.False(second.Default);
		Assert.Equal(2, roundings.Add(new AccountsDataPeriodGroupRounding(1m)));
		// 1.00m equals 1m as a decimal despite the different scale, so Add returns the existing
		// index 2, adds nothing and does not apply the default flag passed here.
		Assert.Equal(2, roundings.Add(new AccountsDataPeriodGroupRounding(1.00m, true)));

		Assert.Equal(3, roundings.Count);
		Assert.Equal(0.01m, roundings.GetFinest().Rounding);
		Assert.Equal(1000m, roundings.GetDefault().Rounding);
	}

	[Fact]
	public void ItemAddRejectsACodeAnywhereBelowAndLookupRecurses()
	{
		AccountsDataPeriodItemsCollection items = new AccountsDataPeriodItemsCollection();
		AccountsDataPeriodItem parent = new AccountsDataPeriodItem("P", "Parent", 1m);
		parent.SubItems.Add(new AccountsDataPeriodItem("C", "Child", 2m));
		items.Add(parent);

		// The code C already exists as a child of P, so Add returns -1 and the list keeps its
		// single item.
		Assert.Equal(-1, items.Add(new AccountsDataPeriodItem("C", "Again", 3m)));
		Assert.Single(items);
		Assert.Null(items.GetItemByCode("C"));
		Assert.Equal("Child", items.GetItemByCode("C", true).Name);
	}

	/// <summary>
	/// Returns the collection as a plain IList and, through insert, a delegate that calls its typed
	/// Insert. Each element takes a value from the index (G0, C1, a rounding of 1), so the rounding
	/// and item collections do not reject the second element as a duplicate. Any kind not listed,
	/// here template, falls to the template collection.
	/// </summary>
	static IList Make(string kind, out Action<int> insert)
	{
		switch(kind)
		{
			case "period":
				AccountsDataPeriodCollection periods = new AccountsDataPeriodCollection();
				insert = i => periods.Insert(i, new AccountsDataPeriod());
				return periods;
			case "group":
				AccountsDataPeriodGroupCollection groups = new AccountsDataPeriodGroupCollection();
				insert = i => groups.Insert(i, new AccountsDataPeriodGroup("G" + i));
				return groups;
			case "rounding":
				AccountsDataPeriodGroupRoundingCollection roundings = new AccountsDataPeriodGroupRoundingCollection();
				insert = i => roundings.Insert(i, new AccountsDataPeriodGroupRounding(i));
				return roundings;
			case "item":
				AccountsDataPeriodItemsCollection items = new AccountsDataPeriodItemsCollection();
				insert = i => items.Insert(i, new AccountsDataPeriodItem("C" + i, "N", i));
				return items;
			case "task":
				TrackerDataTaskCollection tasks = new TrackerDataTaskCollection();
				insert = i => tasks.Insert(i, new TrackerDataTask("T" + i));
				return tasks;
			default:
				TrackerDataTemplateCollection templates = new TrackerDataTemplateCollection();
				insert = i => templates.Insert(i, new TrackerDataTemplate("T" + i));
				return templates;
		}
	}

	[Theory]
	[InlineData("period")]
	[InlineData("group")]
	[InlineData("rounding")]
	[InlineData("item")]
	[InlineData("task")]
	[InlineData("template")]
	public void InsertAppendsAndCopyToChecksTheDestination(string kind)
	{
		Action<int> insert;
		IList list = Make(kind, out insert);
		// Inserting at the current count appends, so the list holds the index-0 element first and
		// then the index-1 element.
		insert(0);
		insert(1);
		Assert.Equal(2, list.Count);

		object[] target = new object[4];
		list.CopyTo(target, 2);
		Assert.Same(list[0], target[2]);
		Assert.Same(list[1], target[3]);

		// With three slots, offset 2 leaves room for only one of the two elements. The test
		// expects no exception and no partial copy, so slot 2 stays null.
		target = new object[3];
		list.CopyTo(target, 2);
		Assert.Null(target[2]);
	}
}
