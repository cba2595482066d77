/*
 * Saves any object to a file as XML, and loads a file back as T, using an XmlSerializer for the
 * object's runtime type or for T.
 */
using System.IO;
using System.Xml.Serialization;

public class SaveData
{
	public static string extension = ".xml";

	public static void SaveToFile(object data, string filePath)
	{
		using (FileStream stream = File.Create(filePath))
			new XmlSerializer(data.GetType()).Serialize(stream, data);
	}

	public static T LoadFromFile<T>(string filePath)
	{
		using (FileStream stream = File.OpenRead(filePath))
			return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
	}
}
