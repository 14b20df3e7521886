/*
 * Feeds XML strings to TaskParser through a TextAsset and checks the Course fields, its tasks, the
 * defaults left when parts are absent, and the exception for a wrong or unclosed root.
 */
using System;
using UnityEngine;
using Xunit;

// TaskParser reads a tasksystem document from a TextAsset into a Course.
public class TaskTests
{
	static Course Parse(string xml)
	{
		return new TaskParser().Parse(new TextAsset(xml));
	}

	[Fact]
	public void ParsesACourseWithItsTasks()
	{
		// The newline and tab inside description are expected to disappear, giving "Driveslowly".
		Course c = Parse("<tasksystem id=\"3\" name=\"Bridge\" timeLimit=\"90.5\">\r\n\t<vehicle name=\"Tow\"/>\n\t<cargo name=\"Logs\"/>\n"
			+ "\t<weather type=\"Rain\"/>\n\t<tasks>\n\t\t<task id=\"1\" objective=\"Reach\" vehicle=\"Tow\" damageLimit=\"20\" lostCargo=\"true\" description=\"Drive\n\tslowly\">"
			+ "<complete>true</complete></task>\n\t\t<task id=\"2\" objective=\"Unload\"/>\n\t</tasks>\n</tasksystem>");
		Assert.Equal(new object[] { 3, "Bridge", 90.5f, "Tow", "Logs", "Rain" }, new object[] { c.id, c.name, c.timeLimit, c.vehicle.name, c.cargo.name, c.weather.type });
		Assert.Equal(2, c.tasks.Length);
		Task t = c.tasks[0];
		Assert.Equal(new object[] { 1, "Reach", "Tow", 20, true, "Driveslowly", true }, new object[] { t.id, t.objective, t.vehicle, t.damageLimit, t.lostCargo, t.description, t.complete });
		// An absent vehicle attribute reads as an empty string, and an absent complete element
		// reads as false.
		Assert.Equal(new object[] { 2, "", false }, new object[] { c.tasks[1].id, c.tasks[1].vehicle, c.tasks[1].complete });
	}

	[Fact]
	public void MissingPartsKeepTheirDefaults()
	{
		Course c = Parse("<tasksystem id=\"1\"/>");
		// An absent timeLimit stays -1, and absent tasks and vehicle stay null.
		Assert.Equal(-1f, c.timeLimit);
		Assert.Null(c.tasks);
		Assert.Null(c.vehicle);
	}

	[Theory]
	[InlineData("<course id=\"1\"/>")]
	[InlineData("<tasksystem id=\"1\">")]
	public void AnotherRootOrBrokenDocumentThrows(string xml)
	{
		Assert.Throws<InvalidOperationException>(() => Parse(xml));
	}
}
