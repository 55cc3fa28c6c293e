using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The challenges read from Resources/Challenges.xml.
/// </summary>
[XmlRoot ("SLData")]
public class SLData {
	[XmlArray ("Challenges"), XmlArrayItem ("Challenge")]
	public Challenges[] challenges;

	public static SLData LoadText (string text) {
		XmlSerializer serializer = new XmlSerializer (typeof(SLData));
		return serializer.Deserialize (new StringReader (text)) as SLData;
	}
}
