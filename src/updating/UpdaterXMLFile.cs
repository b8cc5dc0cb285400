/*
 * Maps the update descriptor's root element: each Property child of its Properties element is read
 * into props as an UpdaterProperty, and the constructor starts props empty.
 */
using System.Collections;
using System.Xml.Serialization;

namespace sk.allanix.sphere.updating
{
    // Update descriptor file flow
    [XmlRoot("UpdaterXMLFile")]
    public class UpdaterXMLFile
    {
        [XmlArray("Properties")]
        [XmlArrayItem(typeof(UpdaterProperty), ElementName = "Property")]
        public ArrayList props;

        public UpdaterXMLFile()
        {
            this.props = new ArrayList();
        }
    }
}
