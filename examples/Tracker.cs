using System;
using Garrirel.Integration.Common.TrackerData;
using Garrirel.Integration.Framework.Functions;

namespace Examples
{
	/// <summary>
	/// J4: tracker &lt;template name&gt; &lt;task code&gt;... builds tracker data with one template and one
	/// task per code (each a subtask of the one before), writes it as XML and reads it back.
	/// </summary>
	public static class Tracker
	{
		public static void Run(string[] args)
		{
			TrackerData data = new TrackerData();
			data.Templates.Add(new TrackerDataTemplate("T1") { Name = args[0], Type = TrackerType.Task });
			TrackerDataTaskCollection tasks = data.Tasks;
			for(int i = 1; i < args.Length; i++)
			{
				TrackerDataTask task = new TrackerDataTask(i.ToString()) { Code = args[i], TemplateID = "T1", DueDate = DateTime.Today };
				Console.WriteLine("Add " + args[i] + ": " + tasks.Add(task));
				tasks = task.Tasks;
			}
			string xml = Serialization.Serialize(data);
			Console.WriteLine(xml);
			TrackerData back = (TrackerData)Serialization.Deserialize(typeof(TrackerData), xml);
			Console.WriteLine("Template: " + back.Templates.GetTemplateByID("T1").Name);
			for(int i = 1; i < args.Length; i++)
				Console.WriteLine("Task " + args[i] + ": " + back.Tasks.GetTaskByCode(args[i], true).TaskID);
		}
	}
}
