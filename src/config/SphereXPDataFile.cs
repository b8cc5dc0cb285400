/*
 * Root of the data XML: an Objects element holding SphereObject entries as Object elements; the
 * constructor starts the list empty.
 */
using System.Collections;
using System.Xml.Serialization;

namespace sk.allanix.sphere.config
{
    // Serializer file flow
    [XmlRoot("SphereXPDataFile")]
    public class SphereXPDataFile
    {
        [XmlArray("Objects")]
        [XmlArrayItem(typeof(SphereObject), ElementName="Object")]
        public ArrayList objects;
    	
        public SphereXPDataFile()
        {
            this.objects = new ArrayList();
        }
    }
}
