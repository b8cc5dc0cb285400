/*
 * Round-trips the config and data file classes through XmlSerializer in memory and checks what
 * comes back. RoundTrip serializes by the object's runtime type into a string and deserializes
 * that text. AssertProperty compares a Property's name and text value. The expected values show
 * Property keeping every value as a string: integers and floats in their ToString form, and
 * booleans as 1 and 0.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using sk.allanix.sphere.config;
using Xunit;

namespace sk.allanix.sphere.tests
{
    public class ConfigTests
    {
        private static object RoundTrip(object file)
        {
            XmlSerializer serializer = new XmlSerializer(file.GetType());
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, file);
            return serializer.Deserialize(new StringReader(writer.ToString()));
        }

        private static void AssertProperty(string name, string val, object prop)
        {
            Assert.Equal(name, ((Property)prop).name);
            Assert.Equal(val, ((Property)prop).val);
        }

        [Fact]
        public void SettingsFileKeepsItsMiscProperties()
        {
            SphereXPConfigFile file = new SphereXPConfigFile();
            file.misc.Add(new Property("depth", 12));
            file.misc.Add(new Property("fov", 1.5f));
            file.misc.Add(new Property("fullscreen", true));
            file.misc.Add(new Property("startup", false));
            file.misc.Add(new Property("background", "sky.jpg"));

            SphereXPConfigFile read = (SphereXPConfigFile)RoundTrip(file);
            Assert.Equal(5, read.misc.Count);
            AssertProperty("depth", "12", read.misc[0]);
            // The expected text is built with ToString, so it matches under the current culture's
            // decimal separator.
            AssertProperty("fov", 1.5f.ToString(), read.misc[1]);
            AssertProperty("fullscreen", "1", read.misc[2]);
            AssertProperty("startup", "0", read.misc[3]);
            AssertProperty("background", "sky.jpg", read.misc[4]);
        }

        [Fact]
        public void DataFileKeepsObjectsAndTheirProperties()
        {
            SphereXPDataFile file = new SphereXPDataFile();
            foreach (string name in new string[] { "clock", "notes" })
            {
                SphereObject obj = new SphereObject();
                obj.name = name;
                // Each object's depth is its name's length, so the notes object, written second,
                // must read back 5.
                obj.props.Add(new Property("depth", name.Length));
                file.objects.Add(obj);
            }

            SphereXPDataFile read = (SphereXPDataFile)RoundTrip(file);
            Assert.Equal(2, read.objects.Count);
            SphereObject notes = (SphereObject)read.objects[1];
            Assert.Equal("notes", notes.name);
            AssertProperty("depth", "5", notes.props[0]);
        }
    }
}
