/*
 * Checks that tracker data survives an XML serializer round trip with templates, nested tasks and
 * dates intact, and that a task collection refuses a code already used anywhere beneath it.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Garrirel.Integration.Common.TrackerData;
using Xunit;

public class TrackerDataTests
{
	/// <summary>
	/// Writes to an in-memory string and reads it back with the same serializer, so the assertions
	/// run against a freshly built object graph.
	/// </summary>
	private static TrackerData RoundTrip(TrackerData data)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(TrackerData));
		StringWriter writer = new StringWriter();
		serializer.Serialize(writer, data);
		return (TrackerData)serializer.Deserialize(new StringReader(writer.ToString()));
	}

	[Fact]
	public void TasksAndTemplatesRoundTripThroughXml()
	{
		TrackerData data = new TrackerData();
		data.Templates.Add(new TrackerDataTemplate("T1") { Name = "Return", Type = TrackerType.List });
		TrackerDataTask task = new TrackerDataTask("1") { Code = "A", TemplateID = "T1", TaxYear = 2024, DueDate = new DateTime(2025, 1, 31) };
		task.Tasks.Add(new TrackerDataTask("2") { Code = "B" });
		data.Tasks.Add(task);

		TrackerData back = RoundTrip(data);

		Assert.Equal("Return", back.Templates.GetTemplateByID("T1").Name);
		Assert.Equal(1, back.Templates.GetTemplatesByType(TrackerType.List).Count);
		Assert.Equal(0, back.Templates.GetTemplatesByType(TrackerType.Task).Count);
		Assert.Equal(new DateTime(2025, 1, 31), back.Tasks.GetTaskByCode("A").DueDate);
		// Passing true also searches nested tasks, which finds child "B"; the default lookup on
		// the next line sees only top-level tasks and returns null.
		Assert.Equal("2", back.Tasks.GetTaskByCode("B", true).TaskID);
		Assert.Null(back.Tasks.GetTaskByCode("B"));
	}

	[Fact]
	public void AddRejectsACodeAlreadyUsedInTheSubtree()
	{
		TrackerDataTaskCollection tasks = new TrackerDataTaskCollection();
		TrackerDataTask parent = new TrackerDataTask("1") { Code = "A" };
		parent.Tasks.Add(new TrackerDataTask("2") { Code = "X" });
		tasks.Add(parent);

		// Code "X" already belongs to a child of task "1", so Add returns -1; task "4" is accepted
		// at index 1 because "1" sits at index 0.
		Assert.Equal(-1, tasks.Add(new TrackerDataTask("3") { Code = "X" }));
		Assert.Equal(1, tasks.Add(new TrackerDataTask("4") { Code = "Y" }));
		Assert.Equal("2", tasks.GetTaskByID("2", true).TaskID);
	}
}
