/*
 * A named object whose Property list XmlSerializer writes under a Properties element, one Property
 * element per item; the list starts empty.
 */
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

namespace sk.allanix.sphere.config
{
    public class SphereObject
    {
        [XmlAttribute("name")]
        public string name;
        
        [XmlArray("Properties")]
        [XmlArrayItem(typeof(Property), ElementName = "Property")]
        public ArrayList props;

        public SphereObject ()
		{
            props = new ArrayList();
        }
	}
}
