/*
 * Holds one name/value pair, serialized as name and value XML attributes; typed constructors turn
 * each value into the stored string.
 */
using System.Xml.Serialization;

namespace sk.allanix.sphere.config
{

    public class Property
    {
    	[XmlAttribute("name")]
        public string name;
        [XmlAttribute("value")]
        public string val;

        public Property()
        {
        }
		
        public Property(string _name,string _val)
        {
            this.name = _name;
            this.val = _val;
        }
        public Property(string _name,int _val)
        {
            this.name = _name;
            this.val = "" + _val;
        }
		public Property(string _name,float _val)
        {
            this.name = _name;
            // Float text follows the current culture's decimal separator.
            this.val = "" + _val;
        }
        public Property(string _name,bool _val)
        {
            this.name = _name;
            // Booleans become "1" or "0", not "True" or "False".
            this.val = (_val) ? "1" : "0";
        }
    }
}
