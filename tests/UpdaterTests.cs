/*
 * Tests the updater using throwaway temp folders, with descriptors and assemblies passed as file
 * URIs built from local paths. The version test writes a descriptor XML per case and expects Check
 * to return the descriptor's URL only for a newer version of the same product. The update test
 * runs Update against this test assembly, then CleanupTmps, and restores the current folder
 * afterwards.
 */
using System;
using System.IO;
using sk.allanix.sphere.updating;
using Xunit;

// The update and render tests change the current folder and the GL context: run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace sk.allanix.sphere.tests
{
    public class UpdaterTests
    {
        private const string URL = "http://127.0.0.1/Sphere.dll";

        private static string NewFolder()
        {
            // The Guid makes each folder unique, so tests and repeated runs never share files.
            string dir = Path.Combine(Path.GetTempPath(), "sphere-tests-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static string Descriptor(string product, string version)
        {
            string path = Path.Combine(NewFolder(), "update.xml");
            File.WriteAllText(path, "<UpdaterXMLFile><Properties>"
                + "<Property name=\"PRODUCTNAME\" value=\"" + product + "\" />"
                + "<Property name=\"VERSION\" value=\"" + version + "\" />"
                + "<Property name=\"URL\" value=\"" + URL + "\" />"
                + "</Properties></UpdaterXMLFile>");
            return new Uri(path).AbsoluteUri;
        }

        [Fact]
        public void CheckAnswersANewerVersionOfTheSameProductOnly()
        {
            Assert.Equal(URL, AutoUpdater.Check("Sphere", "1.2", Descriptor("Sphere", "1.3")));
            // Versions compare by numeric component, so 1.10 counts as newer than 1.9 even though
            // plain string order says otherwise.
            Assert.Equal(URL, AutoUpdater.Check("Sphere", "1.9", Descriptor("Sphere", "1.10")));
            Assert.Equal(URL, AutoUpdater.Check("Sphere", "1.2", Descriptor("Sphere", "1.2.1")));
            Assert.Equal("", AutoUpdater.Check("Sphere", "1.2", Descriptor("Sphere", "1.2")));
            Assert.Equal("", AutoUpdater.Check("Sphere", "1.2.1", Descriptor("Sphere", "1.2")));
            Assert.Equal("", AutoUpdater.Check("Sphere", "1.10", Descriptor("Sphere", "1.9")));
            Assert.Equal("", AutoUpdater.Check("Sphere", "1.2", Descriptor("Other", "2.0")));
        }

        [Fact]
        public void UpdateExtractsResourcesAndKeepsTheOldFiles()
        {
            string work = NewFolder();
            string current = Directory.GetCurrentDirectory();
            File.WriteAllText(Path.Combine(work, "update-payload.txt"), "old");
            // Anything written relative to the current folder goes to a fresh folder; finally
            // switches back.
            Directory.SetCurrentDirectory(NewFolder());
            try
            {
                string assembly = new Uri(typeof(UpdaterTests).Assembly.Location).AbsoluteUri;
                Assert.True(AutoUpdater.Update(assembly, work));
                Assert.Equal("new", File.ReadAllText(Path.Combine(work, "update-payload.txt")).Trim());
                // The replaced file is kept under a .update_tmp suffix with its old contents.
                Assert.Equal("old", File.ReadAllText(Path.Combine(work, "update-payload.txt.update_tmp")));

                AutoUpdater.CleanupTmps(work);
                Assert.False(File.Exists(Path.Combine(work, "update-payload.txt.update_tmp")));
                Assert.True(File.Exists(Path.Combine(work, "update-payload.txt")));

                // A URI to a file that does not exist makes Update return false rather than throw.
                Assert.False(AutoUpdater.Update(new Uri(Path.Combine(work, "missing.dll")).AbsoluteUri, NewFolder()));
            }
            finally
            {
                Directory.SetCurrentDirectory(current);
            }
        }
    }
}
