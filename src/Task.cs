/*
 * Maps XML rooted at tasksystem onto Course, with its vehicle, cargo, weather and task list;
 * FromXmlString parses a string into one, and Condition and Cargo are name-only records.
 */
using System.Xml;
using System.Xml.Serialization;
using System.IO;

[XmlRoot("tasksystem")]
public sealed class Course {
    [XmlAttribute("id")]
    public int     id;

    [XmlAttribute("name")]
    public string  name;

    [XmlElement("vehicle", typeof(Vehicle))]
    public Vehicle vehicle;

    [XmlElement("cargo", typeof(Cargo))]
    public Cargo   cargo;

    [XmlElement("weather", typeof(WeatherElement))]
    public WeatherElement weather;

    [XmlArray("tasks")]
    [XmlArrayItem("task", typeof(Task))]
    public Task[] tasks;

    /// <summary>
    /// Stays -1 when the XML omits the timeLimit attribute.
    /// </summary>
    [XmlAttribute("timeLimit")]
    public float timeLimit = -1;

    public Course() {
        tasks = null;
    }

    public static Course FromXmlString(string xmlString) {
        TextReader reader = new StringReader(xmlString);
        XmlReaderSettings settings = new XmlReaderSettings();
        // DTD declarations are skipped and no external resources are fetched while parsing.
        settings.DtdProcessing = DtdProcessing.Ignore;
        settings.XmlResolver = null;
        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Course));
        Course course;
        using (XmlReader xmlReader = XmlReader.Create(reader, settings)) {
            // Malformed XML or a different root element makes Deserialize throw
            // InvalidOperationException; the using block still disposes the reader.
            course = (Course)serializer.Deserialize(xmlReader);
        }
        return course;
    }
}

[System.Serializable]
public sealed class Condition {
    [XmlAttribute("name")]
    public string name;
}
[System.Serializable]
public sealed class Cargo {
    [XmlAttribute("name")]
    public string name;
}
