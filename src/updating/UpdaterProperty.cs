/*
 * Holds one name/value pair read from the update descriptor XML as name and value attributes;
 * typed constructors store numbers and booleans as strings.
 */
using System.Xml.Serialization;
 
namespace sk.allanix.sphere.updating
{

    public class UpdaterProperty
    {
    	[XmlAttribute("name")]
        public string name;
        [XmlAttribute("value")]
        public string val;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create instances while reading.
        /// </summary>
        public UpdaterProperty()
        {
        }

        public UpdaterProperty(string _name, string _val)
        {
            this.name = _name;
            this.val = _val;
        }
        public UpdaterProperty(string _name, int _val)
        {
            this.name = _name;
            this.val = "" + _val;
        }
        public UpdaterProperty(string _name, float _val)
        {
            this.name = _name;
            this.val = "" + _val;
        }
        public UpdaterProperty(string _name, bool _val)
        {
            this.name = _name;
            // True is stored as "1", false as "0".
            this.val = (_val) ? "1" : "0";
        }
    }
}
