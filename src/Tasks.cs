/*
 * Defines XML tag names and serializable task, vehicle and weather records. TaskParser strips
 * carriage returns, newlines and tabs from a text asset and passes the rest to
 * Course.FromXmlString.
 */
using UnityEngine;
using Pathfinding.Serialization.JsonFx;
using System.Xml;
using System.Xml.Serialization;
using Pathfinding.Ionic.Zip;

public class TaskTags
{
    public static string TASKSYSTEM = "tasksystem";
    public static string TASK = "task";
    public static string OBJECTIVE = "objective";
    public static string DESCRIPTION = "description";
    public static string CONDITION = "condition";
}

public class TaskParser
{
    public TaskParser()
    {
    }

    public Course Parse(TextAsset doc)
    {
        // The characters are removed everywhere, including inside attribute values, so
        // descriptions lose their line breaks and tabs.
        return Course.FromXmlString(doc.text.Replace("\r", string.Empty).Replace("\n", string.Empty).Replace("\t", string.Empty));
    }
}

[System.Serializable]
public sealed class Task
{
    // Attributes
    [XmlAttribute("id")]
    public int id;

    [XmlAttribute("objective"),]
    public string objective;

    [XmlAttribute("vehicle")]
    public string vehicle = string.Empty;

    [XmlAttribute("damageLimit")]
    public int damageLimit;

    [XmlAttribute("lostCargo")]
    public bool lostCargo;


    [XmlAttribute("description")]
    public string description;

    /// <summary>
    /// Has no XmlAttribute, so XmlSerializer treats it as an element rather than an attribute.
    /// </summary>
    public bool complete;
}

[System.Serializable]
public sealed class Vehicle
{
    [XmlAttribute("name")]
    public string name;
}

[System.Serializable]
public sealed class WeatherElement
{
    [XmlAttribute("type")]
    public string type;
}
