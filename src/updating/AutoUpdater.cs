using System;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;
using System.Collections;
using System.Reflection;
using System.Security;

namespace sk.allanix.sphere.updating
{
    public class AutoUpdater
    {
        // Update descriptor tag names
        private const string TAG_PRODUCT = "PRODUCTNAME";
        private const string TAG_VERSION = "VERSION";
        private const string TAG_URL = "URL";
        // The file extension of temporary files that are created during an update
        private const string EXT_TMP = "update_tmp";
    
        // Check for upgrade
        // returns - url of dll to upgrade
        //         - empty if none upgrade is needed
        public static string Check(string product, string version, string url)
        {
            // remote stream
            WebClient webclient = new WebClient();
            StreamReader streamreader = null;
            try
            {
                Stream stream = webclient.OpenRead(url);
                streamreader = new StreamReader(stream);

                // remote updater file content
                XmlSerializer deserializer = new XmlSerializer(typeof(UpdaterXMLFile));
                XmlTextReader xmlreader = new XmlTextReader(streamreader);
                xmlreader.XmlResolver = null;
                UpdaterXMLFile xmld = (UpdaterXMLFile)deserializer.Deserialize(xmlreader);

                streamreader.Close();

                string newversion = "";
                string upgradeurl = "";
                Boolean product_equals = false;
                foreach (UpdaterProperty prop in xmld.props)
                {
                    if (prop.name.Equals(TAG_PRODUCT))
                    {
                        if (product.Equals(prop.val))
                        {
                            product_equals = true;
                        }
                    }
                    else if (prop.name.Equals(TAG_VERSION))
                    {
                        newversion = prop.val;
                    }
                    else if (prop.name.Equals(TAG_URL))
                    {
                        upgradeurl = prop.val;
                    }
                }
                
                if (product_equals && AutoUpdater.CompareVersions(newversion, version))
                {
                    return upgradeurl;
                }
                else
                {
                    return "";
                }

            }
            catch
            {
                // Close what was opened before the error
                if (streamreader != null)
                {
                    streamreader.Close();
                }
                webclient.Dispose();
                MessageBox.Show("Error checking for updates");
                return "";
            }
        }

        // Update current dll
        // url - url of remote dll
        // destdir - local dll directory
        // returns - true if update was succesfull
        //         - false in case of error
        public static Boolean Update(string url, string destdir)
        {
            WebClient webclient = new WebClient();
            try
            {
                // download new dll
                webclient.DownloadFile(url, destdir + "\\downloaded." + EXT_TMP);
                AutoUpdater.RenameAndExtractFiles(destdir + "\\downloaded." + EXT_TMP);
                return true;
            }
            catch
            {
                return false;
            }
        }

        // Deletes temp files after update
        public static void CleanupTmps(string baseDir)
        {
            // Get all temporary files in the specified base directory
            string[] tmpFiles = Directory.GetFiles(baseDir, "*." + AutoUpdater.EXT_TMP);
            for (int i = 0; i < tmpFiles.Length; ++i)
            {
                try
                {
                    File.Delete(tmpFiles[i]);
                }
                catch (IOException)
                { }
                catch (UnauthorizedAccessException)
                { }
                catch (SecurityException)
                { }
            }
        }

        // Extracts files from an assembly, renaming the files they replace
        private static void RenameAndExtractFiles(string assemblyFile)
        {
            // Get the assembly from the file
            Assembly a = Assembly.LoadFile(assemblyFile);

            // Get list of names of the resources made of files in the base directory
            string[] resources = a.GetManifestResourceNames();
            // The base directory is the one the assembly was downloaded into
            string baseDir = Path.GetDirectoryName(assemblyFile);
            
            // Rename all existing resource files in the way of being replaced
            Hashtable nameMapping = new Hashtable();

            // Extract all resource files
            // We rename all files in the way of being replaced. When a error occurs, we write all the 
            // files back to their way. See the catch section for this.
            try
            {
                foreach (string resource in resources)
                {
                    // Path of the resource file in the base directory
                    string file = Path.Combine(baseDir, resource);
                    // Check weather the resource file exists. If so, we rename it 
                    // and save the name mapping.
                    if (File.Exists(file))
                    {
                        // Generate a new file name
                        string newName = file + "." + AutoUpdater.EXT_TMP;
                        File.Move(file, newName);
                        // Store the name mapping for reverting when something goes wrong
                        nameMapping[newName] = file;
                    }

                    // Now extract resource
                    using (Stream input = a.GetManifestResourceStream(resource))
                    using (Stream output = new FileStream(file, FileMode.CreateNew)) 
                    {
                        int inputByte;
                        while ((inputByte = input.ReadByte()) != -1)
                        {
                            output.WriteByte((byte)inputByte);
                        }
                    }
                }
            }
            catch
            {
                // Revert renaming
                foreach (DictionaryEntry kv in nameMapping)
                {
                    string oldName = kv.Value as string;
                    if (File.Exists(oldName))
                    {
                        File.Delete(oldName);
                    }
                    File.Move(kv.Key as string, oldName);
                }
                throw; // rethrow an restore call stack
            }
        }

        // Compares version numbers of software
        private static bool CompareVersions(string ver1, string ver2)
        {
            // new version
            string[] dig1 = ver1.Split('.');
            // current version
            string[] dig2 = ver2.Split('.');

            int min = dig1.Length < dig2.Length ? dig1.Length : dig2.Length;            
            for (int i = 0; i < min; i++)
            {
                // new version digit
                int d1 = Convert.ToInt16(dig1[i]);
                // current version digit
                int d2 = Convert.ToInt16(dig2[i]);

                if (d1 > d2)
                {
                    return true;
                }
                else if (d1 < d2)
                {
                    return false;
                }
            }

            // the longer new version is newer only where its extra digits are not all zero
            for (int i = min; i < dig1.Length; i++)
            {
                if (Convert.ToInt16(dig1[i]) > 0)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
