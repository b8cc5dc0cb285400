/*
 * Drives the environment and config classes from the console. It builds a space of four elements,
 * moves one of them and prints every element's middle. It then sorts the elements, selects the
 * last two and browses the indexed ones. It writes each element's angles and depth to the XML file
 * named by the first argument and reads that file back with the same serializer. A second argument
 * goes to AutoUpdater.Check and its result is printed. It returns 1 when no file argument is given
 * and 0 after a full run.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using sk.allanix.sphere.config;
using sk.allanix.sphere.environment;
using sk.allanix.sphere.updating;

namespace sk.allanix.sphere.example
{
    /// <summary>
    ///  Short example of a caller of the library
    /// </summary>
    public class Program
    {
        // Product name and version that the example asks updates for
        private const string PRODUCT = "Sphere";
        private const string VERSION = "1.2";

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: Example.exe DATAFILE [UPDATEURL]");
                return 1;
            }

            // build a space with a few elements of different sizes around the viewer
            Space space = new Space(new Element(null));
            string[] names = { "clock", "notes", "browser", "mail" };
            float[] sizes = { 2, 4, 9, 5 };
            for (int i = 0; i < names.Length; i++)
            {
                Element e = new Element(space);
                e.name = names[i];
                e.width = sizes[i];
                e.height = sizes[i] * 0.75f;
                // Only the clock (i = 0) is left out of browsing.
                e.indexed = (i != 0);
                // Horizontal angles of -90, -30, 30 and 90 spread the four elements apart.
                e.Move(i * 60 - 90, 0);
                space.AddElement(e);
            }

            // move, rotate and zoom one of them
            Element notes = space.GetElement("notes");
            // Move adds to the current angles, as ElementTests shows, so the notes end at 15 and
            // 20. MoveZ then adds 5 to the depth, kept within the space's depth limits.
            notes.Move(45, 20);
            notes.Rotate(30, 0);
            notes.MoveZ(5);
            foreach (Element e in space.Elements)
            {
                Console.WriteLine("{0} at {1}", e.name, e.GetMiddle());
            }

            // sort by size
            ArrayList sorted = new ArrayList(space.Elements);
            // ElementTests expects ComparerOfElements to put smaller elements first, so the two
            // elements selected below are the largest ones.
            sorted.Sort(new ComparerOfElements());
            Console.Write("By size:");
            foreach (Element e in sorted)
            {
                Console.Write(" " + e.name);
            }
            Console.WriteLine();

            // select the two largest
            space.AddToSelection((Element)sorted[sorted.Count - 1]);
            space.AddToSelection((Element)sorted[sorted.Count - 2]);
            Console.WriteLine("Selected: {0}", space.SelectionCount());

            // browse the indexed windows from the notes on
            space.SetBrowsingIndex(notes);
            // Going by SpaceTests, browsing skips elements whose indexed is false and wraps
            // around, so from the notes this prints browser, then mail, then browser again.
            Console.WriteLine("Next: {0}", space.GetNextElement().name);
            Console.WriteLine("Next: {0}", space.GetNextElement().name);
            Console.WriteLine("Previous: {0}", space.GetPrevElement().name);

            // write the elements as a data file
            SphereXPDataFile data = new SphereXPDataFile();
            foreach (Element e in space.Elements)
            {
                SphereObject obj = new SphereObject();
                obj.name = e.name;
                // Property keeps each value as text, so the angles and depth read back as strings,
                // as ConfigTests shows.
                obj.props.Add(new Property("ang1", e.ang1));
                obj.props.Add(new Property("ang2", e.ang2));
                obj.props.Add(new Property("depth", e.depth));
                data.objects.Add(obj);
            }
            XmlSerializer serializer = new XmlSerializer(typeof(SphereXPDataFile));
            // StreamWriter creates the file or overwrites it, and the using block closes it before
            // the same path is opened for reading.
            using (StreamWriter writer = new StreamWriter(args[0]))
            {
                serializer.Serialize(writer, data);
            }

            // read it back
            SphereXPDataFile read;
            using (StreamReader reader = new StreamReader(args[0]))
            {
                read = (SphereXPDataFile)serializer.Deserialize(reader);
            }
            Console.WriteLine("Read from {0}:", args[0]);
            foreach (SphereObject obj in read.objects)
            {
                Console.Write("  " + obj.name);
                foreach (Property prop in obj.props)
                {
                    Console.Write(" {0}={1}", prop.name, prop.val);
                }
                Console.WriteLine();
            }

            // ask the update descriptor for a newer version
            if (args.Length > 1)
            {
                Console.WriteLine("Update URL: {0}", AutoUpdater.Check(PRODUCT, VERSION, args[1]));
            }
            return 0;
        }
    }
}
