/*
 * Keeps the program's settings as name=value lines in settings.ini in the application's base
 * directory. createNewSettingsFile fills the static iProperties list with defaults and writes it
 * out. getPropertyFromFile creates the file if it is missing, gets the raw text through
 * getProperty and turns it into a typed value with a fallback for each setting. setProperty
 * rewrites or appends one line. Each call opens the file again and nothing is cached, so edits
 * made outside the program show on the next read.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace MD5CHECKSUM2.mSettings
{
    public class settingsFileManager
    {
        /// <summary>
        /// When true, a new file leaves out the MD4, RIPEMD-160, SHA-384, SHA-512 and Tiger flags,
        /// so reads of those fall back to false.
        /// </summary>
        private static bool isFreeVersion = true;
        /// <summary>
        /// Filled only by initListOfProperties as the template for a new file; reads never consult
        /// it.
        /// </summary>
        private static List<pProperty> iProperties = new List<pProperty>();
        public static string fileName = "settings.ini";
        public enum mSettings
        {
            SelectedInputType,
            SelectedItemInput,
            IsMD5Checked,
            IsMD4Checked,
            IsSHA1Checked,
            IsSHA256Checked,
            IsSHA384Checked,
            IsSHA512Checked,
            IsTigerChecked,
            IsCRC32Checked,
            IsRIPEMD160Checked,
            IsSaveLastInputs,
            KeepOnTop,
            windowState
        }
        /// <summary>
        /// One default entry. value is written with ToString, so booleans land in the file as True
        /// or False, and a non-empty description becomes a // line above it.
        /// </summary>
        public class pProperty
        {
            public mSettings name;
            public object value;
            public string description;
            public pProperty(mSettings _name, object _val, string _desc)
            {
                name = _name;
                value = _val;
                description = _desc;
            }
        }
        /// <summary>
        /// Clears the list first so that repeated file creation doesn't duplicate entries in the
        /// shared static list.
        /// </summary>
        private static void initListOfProperties()
        {
            iProperties.Clear();
            iProperties.Add(new pProperty(mSettings.SelectedInputType, "TEXT", "SelectedInputType can be: TEXT, FILE, FOLDER"));
            iProperties.Add(new pProperty(mSettings.SelectedItemInput, "", ""));
            iProperties.Add(new pProperty(mSettings.IsMD5Checked, true, ""));
            iProperties.Add(new pProperty(mSettings.IsSHA1Checked, false, ""));
            iProperties.Add(new pProperty(mSettings.IsSHA256Checked, false, ""));
            iProperties.Add(new pProperty(mSettings.IsCRC32Checked, false, ""));
            if (!isFreeVersion)
            {
                iProperties.Add(new pProperty(mSettings.IsMD4Checked, false, ""));
                iProperties.Add(new pProperty(mSettings.IsRIPEMD160Checked, false, ""));
                iProperties.Add(new pProperty(mSettings.IsSHA384Checked, false, ""));
                iProperties.Add(new pProperty(mSettings.IsSHA512Checked, false, ""));
                iProperties.Add(new pProperty(mSettings.IsTigerChecked, false, ""));
            }
            iProperties.Add(new pProperty(mSettings.KeepOnTop, false, ""));
            iProperties.Add(new pProperty(mSettings.IsSaveLastInputs, true, ""));
            // The eight names in this description are the same ones getPropertyFromFile accepts
            // for windowState.
            iProperties.Add(new pProperty(mSettings.windowState, "default", "Values of window state: default, fill, left, topleft, top, topright, right, bottom"));

        }
        /// <summary>
        /// Overwrites any existing settings file with the defaults. Any failure is swallowed; later
        /// reads then find no file to open and return each setting's fallback.
        /// </summary>
        public static void createNewSettingsFile()
        {
            initListOfProperties();
            try
            {
                string newFiletxt = "///////// SN All Hashes Generator Settings /////////\r\n\r\n";
                foreach (pProperty p in iProperties)
                {
                    if (p.description.Trim() != "")
                    {
                        newFiletxt += "//" + p.description + "\r\n";
                    }
                    // Example: KeepOnTop with value false becomes the line KeepOnTop=False.
                    newFiletxt += p.name.ToString() + "=" + p.value.ToString() + "\r\n";

                }
                // The file goes to the application's base directory, the same path that every read
                // and write builds.
                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "\\" + fileName, newFiletxt);
            }
            catch { }
        }
      
        /// <summary>
        /// Returns the text after the first '=' on the first non-blank, non-comment line that
        /// contains the name anywhere, ignoring case. Returns null when no line matches, when the
        /// matched line has no '=', or when the file can't be read.
        /// </summary>
        private static string getProperty(string propertyName)
        {
            StreamReader SR = null;
            try
            {
                SR = new StreamReader(AppDomain.CurrentDomain.BaseDirectory + "\\" + fileName);
                string s;
                char[] charSpt = { '=' };
                while ((s = SR.ReadLine()) != null)
                {
                    
                    // Comment lines are skipped even when they mention a setting name, as the
                    // written descriptions do.
                    if (s.Trim().StartsWith("//")) continue;
                    if (s.Trim() == "") continue;
                    if (s.ToLower().Contains(propertyName.ToLower()))
                    {
                        // Splitting into at most two parts keeps any later '=' inside the value;
                        // for example, SelectedItemInput=a=b returns a=b.
                        string[] keyAndValue = s.Split(charSpt, 2);
                        if (keyAndValue.Length == 2)
                        {
                            SR.Close();
                            return keyAndValue[1];
                        }
                        else
                        {
                            SR.Close();
                            return null;
                        }
                    }
                }
                SR.Close();
                return null;
            }
            catch
            {
                // Closing is attempted again here because an exception may have left the reader
                // open.
                if (SR != null)
                {
                    try { SR.Close(); }
                    catch { }
                }
                return null;
            }
        }
        /// <summary>
        /// Creates a default file first if none exists, then maps the raw text to a typed value:
        /// bool for the flags and string for the rest. An absent line gives the fallback named in
        /// each case.
        /// </summary>
        public static object getPropertyFromFile(mSettings settings)
        {
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\" + fileName))
            {
                createNewSettingsFile();
            }
            string val = getProperty(settings.ToString());

            switch (settings)
            {
                case mSettings.IsCRC32Checked:
                    if (val == null) return false;
                    else
                    {
                        bool value = false;
                        // TryParse accepts True or False in any case after trimming; on failure it
                        // sets value to false, so unparsable text reads as false.
                        if (Boolean.TryParse(val.Trim(), out value))
                        {
                            return value;
                        }
                        else
                        {
                            return value;
                        }

                    }

                case mSettings.IsMD4Checked:
                    if (val == null) return false;
                    else
                    {
                        bool value = false;
                        if (Boolean.TryParse(val.Trim(), out value))
                        {
                            return value;
                        }
                        else
                        {
                            return value;
                        }

                    }
                // This is the only flag whose fallback for an absent line is true. Unparsable text
                // still reads false, because TryParse overwrites the initial true.
                case mSettings.IsMD5Checked:
                    if (val == null) return true;
                    else
                    {
                        bool value = true;
                        if (Boolean.TryParse(val.Trim(), out value))
                        {
                            return value;
                        }
                        else
                        {
                            return value;
                        }
                    }
                case mSettings.IsRIPEMD160Checked:
                    if (val == null) return false;
                    else
                    {
                        bool value = false;
                        if (Boolean.TryParse(val.Trim(), out value))
                        {
                            return value;
                        }
                        else
                        {
                            return value;
                        }

                    }
                case mSettings.IsSHA1Checked:
                    if (val == null) return false;
                    else
                    {
                        bool value = false;
                        if (Boolean.TryParse(val.Trim(), out value))
                        {
                            return value;
                        }
                        else
                        {
                            return value;
                        }

                    }
                case mSettings.IsSHA256Checked:
                    if (val == null) return false;
                    else
                    {
                        bool value = false;
                        if (Boolean.TryParse(val.Trim(), out value))
                        {
                            return value;
                        }
                        else
                        {
                            return value;
                        }

                    }
                case mSettings.IsSHA384Checked:
                    if (val == null) return false;
                    else
                    {
                        bool value = false;
                        if (Boolean.TryParse(val.Trim(), out value))
                        {
                            return value;
                        }
                        else
                        {
                            return value;
                        }

                    }
                case mSettings.IsSHA512Checked:
                    if (val == null) return false;
                    else
                    {
                        bool value = false;
                        if (Boolean.TryParse(val.Trim(), out value))
                        {
                            return value;
                        }
                        else
                        {
                            return value;
                        }

                    }
                case mSettings.IsTigerChecked:
                    if (val == null) return false;
                    else
                    {
                        bool value = false;
                        if (Boolean.TryParse(val.Trim(), out value))
                        {
                            return value;
                        }
                        else
                        {
                            return value;
                        }

                    }
                // An absent line gives false here, although a newly written file stores True.
                case mSettings.IsSaveLastInputs:
                    if (val == null) return false;
                    else
                    {
                        bool value = false;
                        if (Boolean.TryParse(val.Trim(), out value))
                        {
                            return value;
                        }
                        else
                        {
                            return value;
                        }

                    }
                case mSettings.KeepOnTop:
                    if (val == null) return false;
                    else
                    {
                        bool value = false;
                        if (Boolean.TryParse(val.Trim(), out value))
                        {
                            return value;
                        }
                        else
                        {
                            return value;
                        }

                    }
                // Accepts FILE, TEXT or FOLDER in any case and with surrounding spaces, and
                // returns it uppercased. Anything else, or an absent line, gives FILE, which
                // differs from the TEXT that a new file stores.
                case mSettings.SelectedInputType:
                    if (val == null) return "FILE";
                    else
                    {
                        if((val.Trim().ToUpper() != "FILE") &&
                            (val.Trim().ToUpper() != "TEXT") &&
                            (val.Trim().ToUpper() != "FOLDER"))
                            return "FILE";
                        return val.ToUpper().Trim();
                    }
                case mSettings.SelectedItemInput:
                    // The value is returned as stored, without trimming, so any spaces after '='
                    // are kept.
                    if (val == null) return "";
                    else return val;
                // Lowercases the value and checks it against the eight layout names; for example,
                // " TopLeft " returns topleft and sideways returns default.
                case mSettings.windowState:
                    if (val == null) return "default";
                    string state = val.Trim().ToLower();
                    if ((state== "default") || (state == "fill") || (state == "left") || (state == "topleft") || (state == "top") || (state == "topright") || (state == "right") || (state == "bottom")) return state;
                    else return "default";
                // Reached only by a value outside the named members.
                default: return null;
            }

        }
        /// <summary>
        /// Rewrites the line that mentions the setting, or appends a new name=value line when no
        /// line does. The file must already exist: this method neither creates it nor catches
        /// errors, so a missing file throws from the reader.
        /// </summary>
        public static void setProperty (mSettings property, object newValue)
        {

            string line;
            bool isFound = false;
            //first case: Check if the property already exist
            StreamReader SR = new StreamReader(AppDomain.CurrentDomain.BaseDirectory + "\\" + fileName);
            // Unlike getProperty, this match is case-sensitive.
            while ((line = SR.ReadLine()) != null)
            {
                if (line.TrimStart().StartsWith("//")) continue;
                if (line.Trim() == "") continue;
                if (line.Contains(property.ToString()))
                {
                    isFound = true;
                    // Breaking here keeps the matched text in line for the replacement below; if
                    // no line matches, line ends as null and only the append branch runs.
                    break;
                }
            }
            SR.Close();

            string fileText;
                
            if (isFound)
            {
                fileText = File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "\\" + fileName);
                // String.Replace swaps every occurrence of that exact line text in the file, not
                // just the first.
                fileText = fileText.Replace(line, property.ToString() + "=" + newValue.ToString() + "\r\n");
                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "\\" + fileName, fileText);
            }
            else
            {
                fileText = File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "\\" + fileName);
                // The leading line break keeps the new entry off the end of the previous line when
                // the file lacks a trailing newline.
                fileText = fileText + "\r\n" + property.ToString() + "=" + newValue.ToString() + "\r\n";
                File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "\\" + fileName, fileText);

            }
        }


        private static void loadListOfPropFromFile()
        {

        }

      
    }
}
