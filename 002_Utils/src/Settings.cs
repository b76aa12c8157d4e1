/*
 * Keeps typed values in an XML document under a settings root, each addressed by a slash-separated
 * path below that root. The constructor loads the data at once: first the plain file, then a file
 * of the same name in isolated storage, then an empty root. Each write edits the in-memory
 * document and saves it straight away. Lists are stored as child elements Value0, Value1 and so
 * on, and are read until the first index that is missing. AppSettings is a shared instance on
 * ApplicationSettings.xml.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Utils
{
    public class Settings
    {
        private string name = "";
        /// <summary>
        /// Every path given to Read and Write is prefixed with the settings root before it is
        /// looked up here.
        /// </summary>
        private XmlDocument xmlDocument = new XmlDocument();
        /// <summary>
        /// Set when the file exists but could not be read, so Save leaves it as it is.
        /// </summary>
        private bool keepFile = false;

        public Settings(string name)
        {
            // Appends .xml only when it is missing, so "ApplicationSettings" and
            // "ApplicationSettings.xml" name the same file; this name is the path used for both
            // loading and saving.
            this.name = name + (name.EndsWith(".xml") ? "" : ".xml");
            Load();
        }
        #region read

        /// <summary>
        /// Reads the node text and parses it; value changes only on success, so a default preset by
        /// the caller stays when the node is missing or its text does not parse.
        /// </summary>
        public bool Read(string xPath, ref bool value)
        {
            string text = "";
            bool success = this.Read(xPath, ref text);
            bool newValue = value;
            success = success && Boolean.TryParse(text, out newValue);

            if (success)
                value = newValue;

            return success;
        }

        public bool Read(string xPath, ref double value)
        {
            string text = "";
            bool success = this.Read(xPath, ref text);
            double newValue = value;
            // Parsing uses the invariant culture, as does the matching Write, so files do not
            // depend on the machine's culture.
            success = success && Double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out newValue);

            if (success)
                value = newValue;

            return success;
        }

        public bool Read(string xPath, ref int value)
        {
            string text = "";
            bool success = this.Read(xPath, ref text);
            int newValue = value;
            // Unlike the double read, this parses with the current culture, matching the int
            // Write.
            success = success && Int32.TryParse(text, out newValue);

            if (success)
                value = newValue;

            return success;
        }

        public bool Read(string xPath, ref string value)
        {
            // The path may be any XPath relative to the root; only the first match counts, and
            // InnerText joins the text of any nested children.
            XmlNode node = xmlDocument.SelectSingleNode("settings/" + xPath);

            bool success = (node != null);

            if (success)
                value = node.InnerText;

            return success;
        }

        public void Read(string xPath, ref List<bool> values)
        {
            values.Clear();

            bool value = false;
            // Stops at the first missing or unparseable index; for example, Value0 and Value2
            // alone give a one-item list, since reading stops at the gap.
            while (this.Read(xPath + "/Value" + values.Count, ref value))
            {
                values.Add(value);
            }
        }

        public void Read(string xPath, ref List<double> values)
        {
            values.Clear();

            double value = 0;
            // Same scheme as the bool list; a value that fails to parse also ends the list there.
            while (this.Read(xPath + "/Value" + values.Count, ref value))
            {
                values.Add(value);
            }
        }
                
        public void Read(string xPath, ref List<int> values)
        {
            values.Clear();

            int value = 0;
            while (this.Read(xPath + "/Value" + values.Count, ref value))
            {
                values.Add(value);
            }
        }
                
        public void Read(string xPath, ref List<string> values)
        {
            values.Clear();
            
            string value = "";
            while (this.Read(xPath + "/Value" + values.Count, ref value))
            {
                values.Add(value);
            }
        }


        public void Read(string xPath, ref ObservableCollection<string> values)
        {
            // Clear and each Add raise their own collection-changed events on the
            // ObservableCollection.
            values.Clear();

            string value = "";
            while (this.Read(xPath + "/Value" + values.Count, ref value))
            {
                values.Add(value);
            }
        }

        #endregion

        #region write

        public void Write(string xPath, bool value)
        {
            // Boolean ToString gives "True" or "False", which Boolean.TryParse reads back.
            this.Write(xPath, value.ToString());
        }

        public void Write(string xPath, double value)
        {
            this.Write(xPath, value.ToString(CultureInfo.InvariantCulture));
        }

        public void Write(string xPath, int value)
        {
            this.Write(xPath, value.ToString());
        }

        public void Write(string xPath, string value)
        {
            XmlNode node = xmlDocument.SelectSingleNode("settings/" + xPath);

            // A missing path is created element by element, so writing never fails for lack of
            // parent nodes.
            if (node == null)
                node = createMissingNode("settings/" + xPath);
            node.InnerText = value;
            // The whole file is rewritten on every single write.
            Save();
        }

        /// <summary>
        /// Writes Value0 up to the current count and removes the higher-numbered Value nodes that a
        /// longer earlier list left.
        /// </summary>
        public void Write(string xPath, List<bool> values)
        {
            for (int i = 0; i < values.Count; ++i)
            {
                // Each item goes through the single-value Write, which saves once per item, before
                // the leftovers are trimmed.
                this.Write(xPath + "/Value" + i, values[i]);
            }
            removeValuesFrom(xPath, values.Count);
        }

        public void Write(string xPath, List<double> values)
        {
            for (int i = 0; i < values.Count; ++i)
            {
                this.Write(xPath + "/Value" + i, values[i]);
            }
            removeValuesFrom(xPath, values.Count);
        }

        public void Write(string xPath, List<int> values)
        {
            for (int i = 0; i < values.Count; ++i)
            {
                this.Write(xPath + "/Value" + i, values[i]);
            }
            removeValuesFrom(xPath, values.Count);
        }

        public void Write(string xPath, List<string> values)
        {
            for (int i = 0; i < values.Count; ++i)
            {
                this.Write(xPath + "/Value" + i, values[i]);
            }
            removeValuesFrom(xPath, values.Count);
        }

        public void Write(string xPath, ObservableCollection<string> values)
        {
            for (int i = 0; i < values.Count; ++i)
            {
                this.Write(xPath + "/Value" + i, values[i]);
            }
            removeValuesFrom(xPath, values.Count);
        }


        #endregion

        #region load/save

        private void Load()
        {
            try
            {
                // The reader's XmlResolver is cleared, so no external DTDs or entities are
                // resolved while loading.
                using (XmlTextReader reader = new XmlTextReader(name))
                {
                    reader.XmlResolver = null;
                    xmlDocument.Load(reader);
                    reader.Close();
                }
            }
            catch
            {
                // A file that is there but locked or malformed is not saved over, so its settings
                // are not lost.
                keepFile = File.Exists(name);
                try
                {
                    // Reads from the user's isolated storage for this assembly; that copy is only
                    // ever read, because Save writes the plain file.
                    using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForAssembly())
                    {
                        using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(name, FileMode.Open, FileAccess.Read, isoStore))
                        {
                            using (XmlTextReader reader = new XmlTextReader(stream))
                            {
                                reader.XmlResolver = null;
                                xmlDocument.Load(reader);
                                stream.Close();
                            }
                        }
                    }
                }
                catch
                {
                    // Neither source could be read, so the document starts as an empty settings
                    // root.
                    xmlDocument.LoadXml("<settings></settings>");
                }
            }
        }

        private void Save()
        {
            // Always saves to the plain file, never to isolated storage, even when the load came
            // from there; a file that could not be read is left as it is.
            if (keepFile)
                return;
            // XmlWriter.Create replaces the whole file with the current document.
            using (XmlWriter writer = XmlWriter.Create(name))
            {
                xmlDocument.WriteTo(writer);
                writer.Close();
            }
        }

        #endregion

        /// <summary>
        /// Removes Value nodes from index count on, and saves only when one was there.
        /// </summary>
        private void removeValuesFrom(string xPath, int count)
        {
            // Starts at Value{count}; for example, a list shrunk from 5 to 2 items loses Value2,
            // Value3 and Value4, and the loop ends at the missing Value5.
            XmlNode node = xmlDocument.SelectSingleNode("settings/" + xPath + "/Value" + count);
            if (node == null)
                return;
            do
            {
                node.ParentNode.RemoveChild(node);
                // The pre-increment moves to the next index; a gap stops the loop, so elements
                // above the gap remain.
                node = xmlDocument.SelectSingleNode("settings/" + xPath + "/Value" + ++count);
            }
            while (node != null);
            Save();
        }

        private XmlNode createMissingNode(string xPath)
        {
            // Walks the path one step at a time; for settings/Window/Width it tests settings, then
            // settings/Window, then settings/Window/Width, adding an empty element under the last
            // node found wherever a step is missing.
            string[] parts = xPath.Split('/');
            string parent = "";
            XmlNode node = null, lastNode = xmlDocument.SelectSingleNode("settings");
            foreach (string part in parts)
            {
                parent += part;
                node = xmlDocument.SelectSingleNode(parent);
                if (node == null)
                {
                    // Adding through InnerXml reparses the parent's content, so each part must be
                    // a plain element name.
                    lastNode.InnerXml += "<" + part + "></" + part + ">";
                }
                // Looked up again after the append, because setting InnerXml replaces the parent's
                // children with newly parsed nodes.
                lastNode = xmlDocument.SelectSingleNode(parent);
                parent += "/";
            }
            return lastNode;
        }


        /// <summary>
        /// Created when the class is first used, which loads ApplicationSettings.xml at that point.
        /// </summary>
        public static Settings AppSettings = new Settings("ApplicationSettings");

    }
}
