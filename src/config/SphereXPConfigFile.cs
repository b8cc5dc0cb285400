/*
 * Root of the config XML: a Misc element holding Property entries; the constructor leaves the list
 * empty rather than null.
 */
using System.Collections;
using System.Xml.Serialization;

namespace sk.allanix.sphere.config
{
    // Serializer file flow
    [XmlRoot("SphereXPConfigFile")]
    public class SphereXPConfigFile
    {
        [XmlArray("Misc")]
        [XmlArrayItem(typeof(Property), ElementName="Property")]
        public ArrayList misc;
    	
        public SphereXPConfigFile()
        {
            this.misc = new ArrayList();
        }
    }
}
