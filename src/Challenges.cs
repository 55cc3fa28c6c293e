/*
 * Holds one challenge as read from the XML attributes id, DataType and DataValue; XmlSerializer
 * needs the parameterless constructor.
 */
using System.Xml;
using System.Xml.Serialization;

public class Challenges {
	[XmlAttribute("id")]
	public int id;
	[XmlAttribute("DataType")]
	public string _dataType;
	[XmlAttribute("DataValue")]
	public int _dataValue;

	public Challenges (int id, string _dataType, int _dataValue) {
		this.id = id;
		this._dataType = _dataType;
		this._dataValue = _dataValue;
	}

	public Challenges () { }
}
