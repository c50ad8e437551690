/*
 * Edits an application's settings file through a tree of sections and a property grid. Loading
 * finds a .xml, .ini or .exe.config file beside the running assembly, builds a table of $(...)
 * path variables, and turns backslash-separated section names into a tree. Selecting a node fills
 * the grid with one dynamic property per entry in that section and its subsections. Each entry's
 * XML attributes supply its editor, description, icons and expanded variables. Grid edits are
 * written back to the loaded settings object, and editing a variable definition rebuilds
 * everything; InitAll must run after the settings object exists, since the variable table reads
 * its file name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml;


using Privilio.Profile; // for settings file management

using DynamicTypeDescriptor;

using System.Drawing;
using System.Drawing.Design;

namespace ApplicationSettings
{
    public class ApplicationSettingsForm : Form
    {
        /// <summary>
        /// Both separators are the backslash, so section names and tree paths share one form and
        /// IniKey2PathSeparator and Path2IniKeySeparator leave strings unchanged; the tree's
        /// default path separator is also a backslash, which lets TreeNode.FullPath match section
        /// names.
        /// </summary>
        private const char SectionKeyCharSeparator = '\\';
        private const char PathCharSeparator = '\\';

        #region declarations
        
        #region Xml fields
        #endregion

        #region Internal variables
        /// <summary>
        /// The loaded settings source (xml, ini or config); null until LoadSettingsFromExeName
        /// finds a file, and replaced on every reload.
        /// </summary>
        Profile Settings = null;
        /// <summary>
        /// Optional strings file whose Strings section supplies descriptions for entries carrying
        /// an ids attribute; null when no such file exists.
        /// </summary>
        Xml Localizer = null;
        
        #endregion
        
        #region Nested types
        /// <summary>
        /// Variable table mapping a literal token such as $(MyDir) to its replacement text; keys
        /// compare case-sensitively, so $(mydir) is not a match.
        /// </summary>
        class Dico : Dictionary<string, string>
        {
            public Dico()
            {
            }
        }
        #endregion

        #region private members
        
        /// <summary>
        /// Maps a tree node's FullPath, such as a\b, to the node, so a section name can be turned
        /// back into a selection; rebuilt by InitAll.
        /// </summary>
        Dictionary<string, TreeNode> FullPath2TreeNode = null;
        /// <summary>
        /// Variables used to expand values in the grid; rebuilt on each InitAll, so edits to
        /// variable entries take effect after a reload.
        /// </summary>
        Dico ValueVariables = null;

        #endregion
        #endregion
        
        #region Constructor
        /// <summary>
        /// Registers, once per form instance, a resource attribute and a boolean converter on the
        /// type named Boolean before any grid is filled.
        /// </summary>
        public ApplicationSettingsForm()
        {
            InitializeComponent();

            ResourceAttribute ra = new ResourceAttribute();
            ra.AssemblyFullName = this.GetType().Assembly.FullName;
            ra.KeyPrefix = "BuiltinBool_";
            ra.BaseName = "ApplicationSettings.Properties.Resources";

            TypeConverterAttribute ta = new TypeConverterAttribute(typeof(DynamicTypeDescriptor.BooleanConverter));
            // Inside this class typeof(Boolean) names the nested Boolean enum, not System.Boolean,
            // so these attributes reach properties of the booleanenum kind, which
            // SetUIEditorFromAttributes types as that enum.
            System.ComponentModel.TypeDescriptor.AddAttributes(typeof(Boolean), ra, ta);
            
        }
        #endregion

        #region Load data section
        
        /// <summary>
        /// Empty component the grid shows; each construction installs a dynamic descriptor and
        /// clears its property list, so every FillPropertyGrid call starts from no properties and
        /// adds one descriptor per shown entry.
        /// </summary>
        [DynamicTypeDescriptor.DisplayName("AppSettings")]
        internal class AppSettings { public AppSettings() {
                       
            // Prepare instance for property grid and attach PropertyDescriptors to it
            DynamicTypeDescriptor.TypeDescriptor.IntallTypeDescriptor(this);
            // Reset PropertyDescriptors, they will be fill by FillPropertyGrid
            DynamicTypeDescriptor.TypeDescriptor.GetTypeDescriptor(this).GetProperties().Clear();
               
                } }
        /// <summary>
        /// Builds everything with no section, then selects the first root node, which is the
        /// &lt;All Sections&gt; node; that selection raises AfterSelect and fills the grid.
        /// </summary>
        void ApplicationSettingsForm_Load(object sender, EventArgs e)
        {            
            InitAll(null);
            // When no settings file was found the tree is empty, nothing is selected and the grid
            // stays empty.
            if (treeView1.Nodes.Count>0)
            {
                treeView1.SelectedNode = treeView1.Nodes[0];
            }            
        }
        /// <summary>
        /// Rebuilds the node map, variable table, tree and, when a section is given, the grid.
        /// Returns false when no settings file is found, leaving the tree empty.
        /// </summary>
        bool InitAll(string section)
        {            
            // Init data structure
            FullPath2TreeNode = new Dictionary<string,TreeNode>();
            ValueVariables = new Dico();

            // Reset display
            treeView1.Nodes.Clear();
            treeView1.SelectedNode = null;


            // Init data sources
            if (!InitSettingsData())
                return false;
            // The variable table is built after the settings are loaded because its first entries
            // come from Settings.Name, and before the grid is filled because the grid expands
            // values through it.
            InitDico(ref ValueVariables,"variablename");

            // Filling display
            FillTree(treeView1.Nodes, Settings);
            // Null or empty means the caller selects a node itself; otherwise the section is
            // reselected, and SelectNodefromSection may reset it to empty when it no longer
            // exists, in which case the grid shows all sections.
            if (!String.IsNullOrEmpty(section))
            {
                SelectNodefromSection(ref section);
                FillPropertyGrid(Settings, section);
            }
            return true;
        }
        /// <summary>
        /// Clears both sources, then looks for settings files named after the assembly that holds
        /// this form. Localizer is reset here and not in LoadSettingsFromExeName, so a strings file
        /// removed between reloads is dropped.
        /// </summary>
        bool LoadSettings()
        {
            Settings = null;
            Localizer = null;
            // Look for standard configuration file: exe.xml or exe.ini
            string location = System.Reflection.Assembly.GetExecutingAssembly().Location;

            return LoadSettingsFromExeName(location);
        }
        #region Functions
        /// <summary>
        /// Fills the table in a fixed order: settings and assembly folders, then special folders,
        /// then entries carrying the given attribute. AddInDico keeps the first value for a key, so
        /// an XML variable can't override a built-in name such as $(Desktop).
        /// </summary>
        void InitDico(ref Dico dico, string attributename)
        {
            AddInDicoCurrentSettingsPath(ref dico);
            AddInDicoEnvironmentVariables(ref dico);
            AddInDicoXmlVariables(Settings, ref dico, attributename);
        }

        /// <summary>
        /// Returns true for entries to leave out: any whose configuration attribute is debug (any
        /// case), and, when ifInvisible is set, any whose visible attribute is false. With neither
        /// attribute the entry is kept.
        /// </summary>
        bool AvoidEntry(XmlAttributeCollection attributes, bool ifInvisible)
        {
            
            XmlAttribute conf = attributes["configuration"];
            if (conf != null &&!String.IsNullOrEmpty(conf.Value) && conf.Value.ToLower() == "debug")
                return true;

            if (ifInvisible)
            {
                XmlAttribute visible = attributes["visible"];
                if (visible != null && visible.Value.ToLower() == "false")                
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Adds a variable for each entry whose attribute named attributename is non-empty; the key
        /// is that attribute's value verbatim and the value is the entry's value when it is a
        /// string, null otherwise.
        /// </summary>
        void AddInDicoXmlVariables(Profile settings, ref Dico dico,string attributename)
        {
            // An empty filter returns every section, so variables may be defined anywhere in the
            // file.
            string[] sections = GetFilteredSectionNames(settings,"") ;
            if (sections == null)
                return;
            foreach (string section in sections)
            {
                foreach (string entry in settings.GetEntryNames(section))
                {
                    object attributeobject = null;
                    object value = settings.GetValue(section, entry, out attributeobject);
                    // Entries whose attributes are not an XML collection can't carry a variable
                    // name and are passed over.
                    if (attributeobject is XmlAttributeCollection)
                    {
                        try
                        {
                            XmlAttributeCollection attributes = (XmlAttributeCollection)attributeobject;

                            // Only debug entries are excluded here; hidden entries still define
                            // variables even though the grid does not show them.
                            if (AvoidEntry(attributes,false))
                                continue;
                            XmlAttribute variablename = attributes[attributename];
                            if (variablename == null || String.IsNullOrEmpty(variablename.Value))
                                continue;
                            // A second entry with the same variable name is ignored, so the first
                            // one met wins.
                            AddInDico(ref dico, variablename.Value, value as string);
                        }
                        catch (Exception e)
                        {
                            // A failure on one entry is reported with the attribute name and the
                            // loop moves on to the next entry.
                            MessageBox.Show(e.Message + Environment.NewLine + attributename);
                        }
                    }
                }                

            }
        }
        /// <summary>
        /// $(MyDir) is the folder of the settings file and $(AssemblyPath) the folder of the
        /// assembly holding this form; Settings must be non-null here.
        /// </summary>
        void AddInDicoCurrentSettingsPath(ref Dico dico)
        {
            string settingspath = Path.GetDirectoryName(Settings.Name);
            string appdata = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            AddInDico(ref dico, "$(MyDir)",settingspath);
            AddInDico(ref dico, "$(AssemblyPath)", appdata);
        }

        /// <summary>
        /// Each special folder becomes a $(Name) token holding the path Environment.GetFolderPath
        /// returns on this machine; $(Personal) and $(MyDocuments) map to the same folder.
        /// </summary>
        void AddInDicoEnvironmentVariables(ref Dico dico)
        {
            AddInDico(ref dico, "$(Desktop)", Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop));
            AddInDico(ref dico, "$(Programs)", Environment.GetFolderPath(System.Environment.SpecialFolder.Programs));
            AddInDico(ref dico, "$(Personal)", Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));
            AddInDico(ref dico, "$(MyDocuments)", Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));
            AddInDico(ref dico, "$(Favorites)", Environment.GetFolderPath(System.Environment.SpecialFolder.Favorites));
            AddInDico(ref dico, "$(Startup)", Environment.GetFolderPath(System.Environment.SpecialFolder.Startup));
            AddInDico(ref dico, "$(Recent)", Environment.GetFolderPath(System.Environment.SpecialFolder.Recent));
            AddInDico(ref dico, "$(SendTo)", Environment.GetFolderPath(System.Environment.SpecialFolder.SendTo));
            AddInDico(ref dico, "$(StartMenu)", Environment.GetFolderPath(System.Environment.SpecialFolder.StartMenu));
            AddInDico(ref dico, "$(MyMusic)", Environment.GetFolderPath(System.Environment.SpecialFolder.MyMusic));
            AddInDico(ref dico, "$(MyVideos)", Environment.GetFolderPath(System.Environment.SpecialFolder.MyVideos));
            AddInDico(ref dico, "$(DesktopDirectory)", Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory));
            AddInDico(ref dico, "$(MyComputer)", Environment.GetFolderPath(System.Environment.SpecialFolder.MyComputer));
            AddInDico(ref dico, "$(NetworkShortcuts)", Environment.GetFolderPath(System.Environment.SpecialFolder.NetworkShortcuts));
            AddInDico(ref dico, "$(Fonts)", Environment.GetFolderPath(System.Environment.SpecialFolder.Fonts));
            AddInDico(ref dico, "$(Templates)", Environment.GetFolderPath(System.Environment.SpecialFolder.Templates));
            AddInDico(ref dico, "$(CommonStartMenu)", Environment.GetFolderPath(System.Environment.SpecialFolder.CommonStartMenu));
            AddInDico(ref dico, "$(CommonPrograms)", Environment.GetFolderPath(System.Environment.SpecialFolder.CommonPrograms));
            AddInDico(ref dico, "$(CommonStartup)", Environment.GetFolderPath(System.Environment.SpecialFolder.CommonStartup));
            AddInDico(ref dico, "$(CommonDesktopDirectory)", Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDesktopDirectory));
            AddInDico(ref dico, "$(ApplicationData)", Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData));
            AddInDico(ref dico, "$(PrinterShortcuts)", Environment.GetFolderPath(System.Environment.SpecialFolder.PrinterShortcuts));
            AddInDico(ref dico, "$(LocalApplicationData)", Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData));
            AddInDico(ref dico, "$(InternetCache)", Environment.GetFolderPath(System.Environment.SpecialFolder.InternetCache));
            AddInDico(ref dico, "$(Cookies)", Environment.GetFolderPath(System.Environment.SpecialFolder.Cookies));
            AddInDico(ref dico, "$(History)", Environment.GetFolderPath(System.Environment.SpecialFolder.History));
            AddInDico(ref dico, "$(CommonApplicationData)", Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData));
            AddInDico(ref dico, "$(Windows)", Environment.GetFolderPath(System.Environment.SpecialFolder.Windows));
            AddInDico(ref dico, "$(System)", Environment.GetFolderPath(System.Environment.SpecialFolder.System));
            AddInDico(ref dico, "$(ProgramFiles)", Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles));
            AddInDico(ref dico, "$(MyPictures)", Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures));
            AddInDico(ref dico, "$(UserProfile)", Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile));
            AddInDico(ref dico, "$(SystemX86)", Environment.GetFolderPath(System.Environment.SpecialFolder.SystemX86));
            AddInDico(ref dico, "$(ProgramFilesX86)", Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86));
            AddInDico(ref dico, "$(CommonProgramFiles)", Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles));
            AddInDico(ref dico, "$(CommonProgramFilesX86)", Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFilesX86));
            AddInDico(ref dico, "$(CommonTemplates)", Environment.GetFolderPath(System.Environment.SpecialFolder.CommonTemplates));
            AddInDico(ref dico, "$(CommonDocuments)", Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments));
            AddInDico(ref dico, "$(CommonAdminTools)", Environment.GetFolderPath(System.Environment.SpecialFolder.CommonAdminTools));
            AddInDico(ref dico, "$(AdminTools)", Environment.GetFolderPath(System.Environment.SpecialFolder.AdminTools));
            AddInDico(ref dico, "$(CommonMusic)", Environment.GetFolderPath(System.Environment.SpecialFolder.CommonMusic));
            AddInDico(ref dico, "$(CommonPictures)", Environment.GetFolderPath(System.Environment.SpecialFolder.CommonPictures));
            AddInDico(ref dico, "$(CommonVideos)", Environment.GetFolderPath(System.Environment.SpecialFolder.CommonVideos));
            AddInDico(ref dico, "$(Resources)", Environment.GetFolderPath(System.Environment.SpecialFolder.Resources));
            AddInDico(ref dico, "$(LocalizedResources)", Environment.GetFolderPath(System.Environment.SpecialFolder.LocalizedResources));
            AddInDico(ref dico, "$(CommonOemLinks)", Environment.GetFolderPath(System.Environment.SpecialFolder.CommonOemLinks));
            AddInDico(ref dico, "$(CDBurning)", Environment.GetFolderPath(System.Environment.SpecialFolder.CDBurning));
        }

        /// <summary>
        /// Adds the pair only when the key is new and reports whether it did; an existing key keeps
        /// its earlier value.
        /// </summary>
        bool AddInDico(ref Dico dico, string key, string value)
        {
            if (dico.ContainsKey(key))
                return false;
            dico.Add(key, value);
            return true;
        }

        /// <summary>
        /// Repeatedly replaces every key found in the text with its value, so variables whose
        /// values use other variables get resolved. Example with $(A) = $(B)\x and $(B) = C:\d: the
        /// text $(A)\f becomes C:\d\x\f within two passes, whatever order the keys are visited in.
        /// Returns true only when the result differs from the input.
        /// </summary>
        bool ApplyDico(Dico dico, string value, out string translated)
        {
            translated = value;
            // Text without $( skips the loop and is returned unchanged; value must not be null
            // here.
            bool replace = value.Contains("$(");
            // Each pass resolves one level: variables that refer to each other stop after one pass per variable
            int passes = 0;
            // The pass count is capped at the number of variables, so chains that keep producing
            // matches still end.
            while (replace && passes++ < dico.Count)
            {
                replace = false;
                foreach (KeyValuePair<string, string> str in dico)
                {
                    bool contains = translated.Contains(str.Key);
                    if (contains)
                    {
                        // A variable whose value contains its own key is left in place and its
                        // match clears the flag; replacing it would bring the key back on every
                        // pass.
                        if (str.Value.Contains(str.Key))
                            replace = false;
                        else
                        {
                            translated = translated.Replace(str.Key, str.Value);
                            replace = true;
                        }
                    }
                }
            }
            // An unknown token such as $(Nope) leaves the text unchanged, so the method returns
            // false for it.
            return (translated != value);
        }
        
        /// <summary>
        /// Expands a value through ValueVariables. Non-string values, null included, return false
        /// with an empty translation; strings with nothing to expand return false with translated
        /// holding the original text.
        /// </summary>
        bool TryApplyValueVariablesDico(object value, out string translated)
        {
            translated = string.Empty;
            if (!(value is string))
                return false;
            string str = value as string;
            translated = str;
            
            if (!ApplyDico(this.ValueVariables, str, out translated))
                return false;
            return true;
        }

        /// <summary>
        /// Derives candidate names from the lowercased executable name in its folder and loads the
        /// first settings file found, preferring xml, then ini, then config. Example:
        /// tool.settings.exe gives tool.settings.xml, tool.settings.ini, tool.exe.config and
        /// tool.settings.strings.xml. Returns true only when a settings file was loaded.
        /// </summary>
        bool LoadSettingsFromExeName(string path)
        {
            Settings = null;
            // Look for standard configuration file: exe.xml or exe.ini
            string directory = Path.GetDirectoryName(path);
            // Lowercasing lets the .exe replacements below match an upper-case name such as
            // TOOL.EXE; the derived file names are lowercase too.
            string execname = Path.GetFileName(path).ToLower();

            string xmlfilename = string.Empty;
            string filename = string.Empty;
            string inifilename = string.Empty;
            string localizedresourcefile = string.Empty; 

            string newxmlfilename = execname.Replace(".exe", ".xml");
            string newinifilename = execname.Replace(".exe", ".ini");
            // Replaces .settings.exe with .exe.config, so tool.settings.exe points at
            // tool.exe.config.
            string newconfigfilename = execname.Replace(".settings.exe", ".exe.config");
            string localizedresourcename = execname.Replace(".exe", ".strings.xml");


            xmlfilename = Path.Combine(directory, newxmlfilename);
            inifilename = Path.Combine(directory, newinifilename);
            filename = Path.Combine(directory, newconfigfilename);
            localizedresourcefile = Path.Combine(directory, localizedresourcename);
            // Look for config file

            if (File.Exists(xmlfilename))
            {
                // An xml file wins when several candidates exist; the ini and config files are
                // only tried when it is absent.
                Settings = new Privilio.Profile.Xml(xmlfilename);
            }

            else if (File.Exists(inifilename))
            {
                Settings = new Ini(inifilename);
            }
            else if (File.Exists(filename))
            {
                Settings = new Config(filename);
                ((Config)Settings).GroupName = null;
            }
            // The strings file is looked for independently of the settings file; its object is
            // created empty and then given the file name.
            if (File.Exists(localizedresourcefile))
            {
                Localizer = new Privilio.Profile.Xml();
                Localizer.Name = localizedresourcefile;
            }



            return (Settings != null);
        }
        /// <summary>
        /// Loads the sources and puts the settings file name in the title bar, with the strings
        /// file name appended directly after it when one exists. Returns false when no settings
        /// file was found.
        /// </summary>
        bool InitSettingsData()
        {
            if (!LoadSettings())
                return false;

            if (Settings != null)
                Text = Settings.Name;
            if (Localizer != null)
            {
                Text += Localizer.Name;
            }

            return true;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Returns the section of the selected node, or of the first node at depth one when nothing
        /// is selected, and the empty string when the tree is empty. Selecting the &lt;All
        /// Sections&gt; node yields that label itself.
        /// </summary>
        string ActiveSection()
        {
            TreeNode node = null;
            string section = string.Empty;
            if (treeView1.SelectedNode != null)
                node = treeView1.SelectedNode;
            else
            {
                node = SelectFirstNodeAtLevel(1);
            }

            if (node != null)
                section = Path2IniKeySeparator(node.FullPath);
            return section;
        }
        /// <summary>
        /// Walks down the first child at each depth from the roots, expanding each node passed, and
        /// stops early when a level is empty. With level 1 and the &lt;All Sections&gt; root first,
        /// the walk stops after that root because it has no children, so the root is returned.
        /// </summary>
        TreeNode SelectFirstNodeAtLevel(int level)
        {
            TreeNodeCollection nodes = treeView1.Nodes;
            TreeNode node = null;
            for (int i = 0; i <= level; ++i)
            {
                if (nodes.Count == 0)
                    break;
                node = nodes[0];
                node.Expand();
                nodes = node.Nodes;
            }
            return node;
        }

        string IniKey2PathSeparator(string input)
        {
            return input.Replace(SectionKeyCharSeparator, PathCharSeparator);
        }
        string Path2IniKeySeparator(string input)
        {
            return input.Replace(PathCharSeparator, SectionKeyCharSeparator);
        }
        /// <summary>
        /// Splits at the first separator: a\b\c gives a and b\c with true; text without a separator
        /// gives itself and an empty right part with false.
        /// </summary>
        bool SplitString(string input, char separator, out string left, out string right)
        {
            left = string.Empty;
            right = string.Empty;
            int i = input.IndexOf(separator);
            if (i == -1)
            {
                left = input;
                return false;
            }

            left = input.Remove(i);
            right = input.Substring(i + 1);

            return true;
        }
        /// <summary>
        /// Adds an &lt;All Sections&gt; node first, then one chain of nodes per section name. That
        /// extra node has no Name and no map entry; selecting it makes the grid show every section.
        /// </summary>
        void FillTree(TreeNodeCollection root, Profile settings)
        {
            if (settings == null)
                return;
            string[] sections = settings.GetSectionNames();
            if (sections == null)
                return;
            root.Add("<All Sections>");
            foreach (string section in sections)
            {
                string the_section = IniKey2PathSeparator(section);
                FillTree(root, the_section);
            }
        }

        /// <summary>
        /// Creates or reuses the node for the first path part under parent and recurses with the
        /// rest. Example: sections a\b and a\c share node a, yielding a with children b and c. An
        /// empty rest ends the recursion.
        /// </summary>
        void FillTree(TreeNodeCollection parent, string sectionPath)
        {
            if (string.IsNullOrEmpty(sectionPath))
                return;

            // The remaining path is compared with the recorded full paths; at the top level this
            // skips a section whose node chain already exists, such as a after a\b.
            if (FullPath2TreeNode.ContainsKey(sectionPath))
                return;

            string left, right;

            SplitString(sectionPath, PathCharSeparator, out left, out right);

            TreeNode child = null;
            // ContainsKey and Find look nodes up by Name, which is set below right after a node is
            // created.
            if (parent.ContainsKey(left))
            {
                TreeNode[] t = parent.Find(left, false);
                if (t != null)
                    child = t[0];
            }
            if (child == null)
            {
                child = parent.Add(left);
                // The map is keyed by FullPath, which joins node texts with the tree's backslash
                // separator, so keys match section names.
                FullPath2TreeNode.Add(child.FullPath, child);
                child.Name = left;
            }
            FillTree(child.Nodes, right);
        }

        /// <summary>
        /// Selects the node for the section, taking the active section when none is given. Unknown
        /// sections, including the &lt;All Sections&gt; label, select the first root and set
        /// section to empty, which the caller then uses as the grid filter.
        /// </summary>
        void SelectNodefromSection(ref string section)
        {
            if (string.IsNullOrEmpty(section))
                section = ActiveSection();

            if (FullPath2TreeNode.ContainsKey(section))
            {
                TreeNode node;
                FullPath2TreeNode.TryGetValue(section, out node);
                // Setting SelectedNode raises AfterSelect, which fills the grid before InitAll
                // fills it again.
                treeView1.SelectedNode = node;
                treeView1.Select();
            }
            else
            {
                if (treeView1.Nodes.Count > 0)
                {
                    section = "";
                    treeView1.SelectedNode = treeView1.Nodes[0];
                }
            }
        }

        /// <summary>
        /// Fills the grid for a node's section; a null node gives an empty filter, which shows
        /// every section.
        /// </summary>
        void FillPropertyGridFromNode(Profile settings, TreeNode node)
        {
            string section = string.Empty;
            if (node != null)
            {
                section = Path2IniKeySeparator(node.FullPath);
            }
            FillPropertyGrid(settings, section);
        }

        /// <summary>
        /// Returns the sections matching the filter: all of them for an empty filter or the &lt;All
        /// Sections&gt; label, otherwise the section itself and its descendants. Example: filter a
        /// matches a and a\b but not ab. Returns null when there are no settings or reading names
        /// fails, after showing the error.
        /// </summary>
        string[] GetFilteredSectionNames(Profile settings, string sectionFilter = "")
        {
            // Retrieve current sections
            if (settings == null)
                return null;
            string[] loadedSections = null;
            try
            {
                loadedSections = settings.GetSectionNames();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            if (loadedSections == null)
                return null;

            // Filter current sections
            if (sectionFilter == "<All Sections>")
                return loadedSections;

            List<string> filteredsections = new List<string>();
            foreach (string section in loadedSections)
            {
                if ((String.IsNullOrEmpty(sectionFilter)) || (section == sectionFilter) || (section.StartsWith(sectionFilter + SectionKeyCharSeparator)))
                    filteredsections.Add(section);
            }
            return filteredsections.ToArray();
        }

        /// <summary>
        /// Rebuilds the grid from scratch: one property per entry of the matched sections, narrowed
        /// by the search box, typed and decorated from the entry's XML attributes, and hooked to
        /// OnPropChanged so edits reach the settings object.
        /// </summary>
        void FillPropertyGrid(Profile settings, string sectionFilter = "")
        {
            selectedNodeText.Text = sectionFilter;
            string filter = filterTextBox.Text;


            // Filter current sections for property node corresponding to selected tree node
            string[] filteredsections = GetFilteredSectionNames(settings,sectionFilter);
            if (filteredsections == null)
                return;
            
            
            // A new instance comes with an empty property list, so properties from the previous
            // selection don't linger.
            AppSettings rawSettings = new AppSettings();

            foreach (string section in filteredsections)
            {
                // Fill property node SubNodes
                foreach (string entryname in settings.GetEntryNames(section))
                {
                    object attributeobject;
                    object value = settings.GetValue(section, entryname, out attributeobject);
                    XmlAttributeCollection attributes = attributeobject as XmlAttributeCollection;
                    // A null value is reported and the entry skipped, so one bad line doesn't stop
                    // the rest of the grid.
                    if (value == null)
                    {
                        MessageBox.Show("[" + section + "\\" + entryname + "] : badly formated. It can be an ending whitespace, a special or unexpected character");
                        continue;
                    }
                    
                    // Filter sub nodes
                    if (string.IsNullOrEmpty(filter) == false)
                    {
                        // The search is case-insensitive and matches the entry name, the value
                        // text or the tags attribute; entries matching none are left out.
                        bool filtermatch=false;
                        string f = filter.ToLower();
                        if (entryname.ToLower().Contains(f))                        
                            filtermatch = true;                        
                        if (value.ToString().ToLower().Contains(f))                        
                            filtermatch = true;                        
                        if (!filtermatch && attributes != null)
                            foreach (XmlAttribute attr in attributes)
                            {
                                if ((attr.Name == "tags") && (attr.Value.ToLower().Contains(f)))
                                    filtermatch = true;                                
                            }

                        if (!filtermatch)
                            continue;
                    }
                    Type type = value.GetType();
                    
                    
                    DynamicTypeDescriptor.TypeDescriptor td = DynamicTypeDescriptor.TypeDescriptor.GetTypeDescriptor(rawSettings);                    
                    // The display name is the entry name and the category is the section;
                    // OnPropChanged writes back using these two, so both must keep this form.
                    DynamicTypeDescriptor.PropertyDescriptor pd = new DynamicTypeDescriptor.PropertyDescriptor(typeof(AppSettings),section, type, value,
                        new BrowsableAttribute(true),
                        new System.ComponentModel.DisplayNameAttribute(entryname),
                        new DefaultValueAttribute(value),
                        new CategoryAttribute(section)
                        );

                    
                    if (attributes != null)
                    {

                        try
                        {

                            // Debug and hidden entries leave the loop before their descriptor is
                            // added, so they never appear in the grid.
                            if (AvoidEntry(attributes, true))
                                continue; // No attribute information : no visibility
                       // Update info from attributes
                        SetUIEditorFromAttributes(pd, value,attributes);
                        }
                        catch (Exception e)
                        {
                            // If typing from attributes throws, the property falls back to a plain
                            // string holding the value text and the error is shown.
                            pd.SetPropertyType(typeof(string));
                            pd.SetValue(value.ToString(), true);
                            MessageBox.Show(e.Message);
                        }
                        System.ComponentModel.TypeDescriptor.Refresh(pd);
                    }
                    else if ( value!=null)
                        {
                        // Entries whose attributes are not an XML collection are shown as plain
                        // strings holding the value text.
                        pd.SetPropertyType(typeof(string));
                        pd.SetValue( value.ToString(), true);
                    }                                            
                        // Every shown property reports value changes to OnPropChanged.
                        pd.AddValueChanged(rawSettings, OnPropChanged);
                        
                     
                    td.GetProperties().Add(pd);
                }
            }
            propertyGrid1.SelectedObject = rawSettings;
            propertyGrid1.PropertySort = PropertySort.CategorizedAlphabetical;
            propertyGrid1.Refresh();
        }

        /// <summary>
        /// Types the property from the type attribute, then applies the other attributes, then
        /// expands variables. The type value is lowercased; a missing or unrecognised type gives a
        /// string.
        /// </summary>
        void SetUIEditorFromAttributes(DynamicTypeDescriptor.PropertyDescriptor pd, object value,XmlAttributeCollection attributes)
        {            
            bool variablevalue = false;
            XmlAttribute typeattribute = attributes["type"];
            string type = typeattribute == null ? string.Empty : typeattribute.Value.ToLower();
            switch (type)
            {
                // The values attribute, when it converts to a sequence of strings, becomes a
                // drop-down offering those strings as choices.
                default:
                    pd.SetPropertyType(typeof(string));
                    XmlAttribute values = attributes["values"];
                    if (values != null)
                    {                       
                        IEnumerable<string> collection = Privilio.StringsHelper.ConvertFromString(values.Value) as IEnumerable<string>;
                        if (collection != null)
                        {
                            foreach (string str in collection)
                            {
                                pd.StandardValues.Add(new StandardValue(str, str));
                            }

                            pd.Attributes.Add(new EditorAttribute(typeof(EditorWithStandardValuesAsSimpleDropdown), typeof(UITypeEditor)));
                        }
                    }
                    break;

                // File and directory entries get a browse editor, and their icon shows whether the
                // path exists at fill time.
                case "file":
                    // Change value editor GUI                    
                    pd.Attributes.Add(new EditorAttribute(typeof(UIFileTypeEditor), typeof(UITypeEditor)));
                    UpdateIconFromEditorAttributeAndValue(pd, value.ToString());
                    break;
                case "directory":
                    pd.Attributes.Add(new EditorAttribute(typeof(UIDirectoryTypeEditor), typeof(UITypeEditor)));
                    UpdateIconFromEditorAttributeAndValue(pd, value.ToString());
                    break;
                // The value is converted to a Color only when the converter accepts its type;
                // otherwise it keeps its loaded value under the Color type.
                case "color":
                    // Change value type to color
                    pd.Attributes.Add(new EditorAttribute(typeof(System.Drawing.Design.ColorEditor), typeof(UITypeEditor)));
                    pd.Attributes.Add(new TypeConverterAttribute(typeof(DynamicTypeDescriptor.ColorConverter)));
                    pd.SetPropertyType(typeof(Color));
                    if (!pd.Converter.CanConvertFrom(value.GetType()))
                        break;

                    value = pd.Converter.ConvertFrom(value);
                    pd.SetValue(value, true);
                    break;
                case "boolean":
                    pd.SetPropertyType(typeof(bool));
                    pd.SetValue(Privilio.StringTools.Convert.ToBoolean(value.ToString()), true);
                    break;
                // Uses the nested Boolean enum with false and true as its two choices; the value
                // starts as True and is then set from the text converted to a boolean.
                case "booleanenum":
                    pd.SetPropertyType(typeof(Boolean));
                    pd.SetValue(Boolean.True, true);
                    
                    if (Privilio.StringTools.Convert.ToBoolean(value.ToString()) == true)
                        pd.SetValue( Boolean.True, true);
                    else if (Privilio.StringTools.Convert.ToBoolean(value.ToString()) == false)
                        pd.SetValue( Boolean.False, true);
                    
                    
                    pd.StandardValues.Add(new StandardValue(Boolean.False,"false"));
                    pd.StandardValues.Add(new StandardValue(Boolean.True,"true"));
                            
                    pd.Attributes.Add(new EditorAttribute(typeof(StandardValueEditor), typeof(UITypeEditor)));
                    pd.Attributes.Add(new TypeConverterAttribute(typeof(StandardValueConverter)));

                    break;
                // Enum entries offer the items of the values attribute; without that attribute no
                // editor or converter is added.
                case "enum":
                    pd.SetPropertyType(typeof(System.Enum));
                    XmlAttribute enumvalues = attributes["values"];
                    if (enumvalues != null)
                    {                        
                        string[] collection = Privilio.StringsHelper.ConvertFromString(enumvalues.Value) as string[];
                        if (collection != null)
                        {
                            foreach (string str in collection)
                                pd.StandardValues.Add(new StandardValue(str, str));
                        }

                        pd.Attributes.Add(new EditorAttribute(typeof(StandardValueEditor), typeof(UITypeEditor)));
                        pd.Attributes.Add(new TypeConverterAttribute(typeof(StandardValueConverter)));
                        pd.Attributes.Add(new TypeConverterAttribute(typeof(DynamicTypeDescriptor.EnumConverter)));
                        pd.Attributes.Add(new ExpandEnumAttribute(true));
                    }
                    break;
                // Offers fixed choices built from the LogLevel flags: 1 user errors, 2 technical
                // errors, 3 all errors, 4 infos, 8 technical info, 12 all infos, 15 all. An empty
                // value is set to None (0).
                case "loglevel":
                    pd.SetPropertyType(typeof(int));
                    if (String.IsNullOrEmpty (value.ToString () ))
                        pd.SetValue(LogLevel.None, true);
                    pd.StandardValues.Add(new StandardValue((int)LogLevel.LogError2User, ((int)LogLevel.LogError2User).ToString(), "User Errors"));
                    pd.StandardValues.Add(new StandardValue((int)LogLevel.LogError2Dev, ((int)LogLevel.LogError2Dev).ToString(), "Technical Errors"));
                    pd.StandardValues.Add(new StandardValue((int)LogLevel.LogError2Dev + (int)LogLevel.LogError2User, ((int)(LogLevel.LogError2Dev + (int)LogLevel.LogError2User )).ToString(), "All Errors"));
                    pd.StandardValues.Add(new StandardValue((int)LogLevel.LogInfo2User, ((int)LogLevel.LogInfo2User).ToString(), "Infos"));
                    pd.StandardValues.Add(new StandardValue((int)LogLevel.LogInfo2Dev, ((int)LogLevel.LogInfo2Dev).ToString(), "Technical Info"));
                    pd.StandardValues.Add(new StandardValue((int)LogLevel.LogInfo2Dev + (int)LogLevel.LogInfo2User, ((int)(LogLevel.LogInfo2Dev + (int)LogLevel.LogInfo2User )).ToString(), "All Infos"));
                    pd.StandardValues.Add(new StandardValue((int)LogLevel.LogInfo2Dev + (int)LogLevel.LogError2Dev + (int)LogLevel.LogInfo2User + (int)LogLevel.LogError2User, ((int)(LogLevel.LogInfo2Dev + (int)LogLevel.LogError2Dev + (int)LogLevel.LogInfo2User + (int)LogLevel.LogError2User)).ToString(), "All"));
                    pd.Attributes.Add(new EditorAttribute(typeof(StandardValueEditor), typeof(UITypeEditor)));
                    pd.Attributes.Add(new TypeConverterAttribute(typeof(StandardValueConverter)));
                    pd.Attributes.Add(new ExpandEnumAttribute(true));
                    break;
                // The text is converted to a string array only when StringsConverter accepts the
                // value's type.
                case "strings":
                    pd.SetPropertyType(typeof(string[]));
                    pd.Attributes.Add(new TypeConverterAttribute(typeof(StringsConverter)));
                    if (!pd.Converter.CanConvertFrom(value.GetType()))
                        break;
                    pd.SetValue( pd.Converter.ConvertFrom(value), true);
                    
                    break;
            }

            // Hides the image pane; propertyGrid1_SelectedGridItemChanged shows it again for a
            // selected entry that has an image.
            splitContainer2.Panel2Collapsed = true;
            splitContainer2.Panel2.Hide();
            // Attributes are handled in document order, with names compared lowercased.
            foreach (XmlAttribute attr in attributes)
            {
                type = attr.Name.ToLower();
                switch (type)
                {
                    // Nothing is added when no strings file was loaded or the id has no entry in
                    // its Strings section.
                    case "ids":
                        // This id is used to search in a resource with the Strings section
                        if (Localizer == null)
                            break;
                        object stringattributes;
                        object description=Localizer.GetValue("Strings", attr.Value, out stringattributes);
                        if (description==null)
                            break;
                        pd.Attributes.Add(new DescriptionAttribute(description.ToString()), true);
                        break;
                    case "description":
                        pd.Attributes.Add(new DescriptionAttribute(attr.Value), true);
                        break;
                    // Marks the entry as a variable definition; later its raw text is kept and the
                    // expansion is only noted in the description.
                    case "variablename":
                        variablevalue = true;
                        pd.ValueImage = Properties.Resources.Variable;
                                               
                        pd.Attributes.Add(new EditorAttribute(typeof(PropertyValueVariableEditor), typeof(UITypeEditor)));
                        break;
                    case "readonly":
                        pd.Attributes.Add(new ReadOnlyAttribute(Privilio.StringTools.Convert.ToBoolean(attr.Value)));
                        break;
                    // Looks for images\<id>.png beside the assembly and uses it as the value icon
                    // when it exists, replacing any file or directory validity icon set earlier.
                    case "id":
                        string id = attr.Value;
                        string exepath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                        string path = Path.Combine(exepath, "images", id + ".png");
                        if (System.IO.File.Exists(path))
                            pd.ValueImage = new Bitmap(path);
                        break;
                    // Stores a path relative to the assembly folder; the bitmap itself is loaded
                    // only when the entry is selected.
                    case "image":
                        string img = attr.Value;
                        string exe = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                        string imagepath = Path.Combine(exe, img);
                        if (System.IO.File.Exists(imagepath))
                            pd.ImagePath = imagepath;
                        break;
                }
            }
            
            // Handle variables
            
            string translatedvalue = string.Empty;

            // Runs only for string values that contain a known variable. Example: $(MyDir)\data
            // with $(MyDir) = C:\app shows C:\app\data and adds value : [$(MyDir)\data] to the
            // description.
            if (value is string && TryApplyValueVariablesDico(value, out translatedvalue))
            {
                // For file and directory editors the validity icon is recomputed on the expanded
                // path after ConvertToLocalPath turns it into a local path.
                EditorAttribute ed = DynamicTypeDescriptor.AttributeExt.GetAttribute<EditorAttribute>(pd);
                if (ed != null)
                    if (ed.EditorTypeName.Contains(typeof(UIFileTypeEditor).Name) || ed.EditorTypeName.Contains(typeof(UIDirectoryTypeEditor).Name))
                    {
                        translatedvalue = Privilio.IO.Path.ConvertToLocalPath(translatedvalue);
                        UpdateIconFromEditorAttributeAndValue(pd, translatedvalue);
                    }
                string expandedvariablevaluestring = string.Empty;
                if (!variablevalue)
                {
                    pd.SetValue(translatedvalue, true);
                    expandedvariablevaluestring += "value : [" + (value as string) + "]";
                }
                else
                    expandedvariablevaluestring += "interpreted as  [" + translatedvalue + "] ";
                // Update description
                string description = string.Empty;
                // Any existing description is removed and rebuilt with the expansion note after a
                // line break, so the note appears once per fill.
                DescriptionAttribute des = DynamicTypeDescriptor.AttributeExt.GetAttribute<DescriptionAttribute>(pd);
                if (des != null)
                {
                    description = des.Description;
                    pd.Attributes.Remove(des);
                    description += "\n\r";

                }
                description += expandedvariablevaluestring;

                pd.Attributes.Add(new DescriptionAttribute(description));

            }
        }
        
        void SaveAsConfigFiles()
        {
            string location = System.Reflection.Assembly.GetExecutingAssembly().Location;
 
        }

        #endregion

        #endregion
        #region UI callback
        /// <summary>
        /// Sets the valid or alert icon for file and directory editors, testing the path with
        /// File.Exists or Directory.Exists; other editors and properties without an editor are left
        /// unchanged.
        /// </summary>
        void UpdateIconFromEditorAttributeAndValue(DynamicTypeDescriptor.PropertyDescriptor pd,string value)
        {
           

            EditorAttribute ed = 
                AttributeExt.GetAttribute<EditorAttribute>(pd);
            if (ed != null)
                if (ed.EditorTypeName.Contains(typeof(UIFileTypeEditor).Name))
                     UpdateFileIconFromPath(pd,value);
            else if (ed.EditorTypeName.Contains(typeof(UIDirectoryTypeEditor).Name))
                     UpdateDirectoryOrFileIconFromValue(pd,value);
        }
        /// <summary>
        /// The check runs only when called, so the icon stays as it is if the file appears or
        /// disappears later.
        /// </summary>
        void UpdateFileIconFromPath(DynamicTypeDescriptor.PropertyDescriptor pd,string path)
        {
            // Update iconmarker
            if (System.IO.File.Exists(path))
                pd.ValueImage = Properties.Resources.ValidIcon;                            
            else
                pd.ValueImage = Properties.Resources.AlertIcon;     

        }
        void UpdateDirectoryOrFileIconFromValue(DynamicTypeDescriptor.PropertyDescriptor pd, string path)
        {
            if (System.IO.Directory.Exists( path))
                pd.ValueImage = Properties.Resources.ValidIcon;
            else
                pd.ValueImage = Properties.Resources.AlertIcon;
        }
        /// <summary>
        /// Writes the selected grid item back into Settings, using the property's category as the
        /// section and its label as the entry. It reads propertyGrid1's selected item, not the
        /// sender, so it depends on the edited item being the selected one.
        /// </summary>
        void OnPropChanged(object sender, EventArgs e)
        {

            DynamicTypeDescriptor.PropertyDescriptor pd = propertyGrid1.SelectedGridItem.PropertyDescriptor as DynamicTypeDescriptor.PropertyDescriptor;
            if (pd == null)
                return;

            string  section =treeView1.SelectedNode.FullPath;
            section = Path2IniKeySeparator(section);
            
            string label =propertyGrid1.SelectedGridItem.Label;
            object value = propertyGrid1.SelectedGridItem.Value;

            // Values are stored as text when the converter can produce it, so colors, booleans and
            // arrays are written in their string form.
            if (pd.Converter.CanConvertTo(typeof(string)))
                value = pd.Converter.ConvertTo(value, typeof(string));
            Settings.SetValue(pd.Category, label, value);
            
            
            // Editing a variable definition rebuilds everything, so values that use the variable
            // are expanded again with the new text.
            EditorAttribute ed = AttributeExt.GetAttribute<EditorAttribute>(pd);
            if (ed != null)
                if (ed.EditorTypeName.Contains(typeof(PropertyValueVariableEditor).Name))
                    ReloadFromActiveSection();
        }

        /// <summary>
        /// Every tree selection refills the grid for that node's section, keeping the current
        /// search text.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            FillPropertyGridFromNode(Settings, e.Node);
        }

        private void reloadButton_Click(object sender, EventArgs e)
        {
            ReloadFromActiveSection();
        }
        /// <summary>
        /// Rebuilds the whole form from the settings file and reselects the active section, or the
        /// first root if that section is gone.
        /// </summary>
        void ReloadFromActiveSection()
        {
            string section = ActiveSection();
            InitAll(section);
        }
        private void saveButton_Click(object sender, EventArgs e)
        {
            SaveAsConfigFiles();
        }

        /// <summary>
        /// After an edit, refreshes the file or directory validity icon using the new value's text.
        /// </summary>
        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            System.ComponentModel.PropertyDescriptor pd = e.ChangedItem.PropertyDescriptor;
            if (pd == null) return;
            if (!(pd is DynamicTypeDescriptor.PropertyDescriptor))
                return;


            DynamicTypeDescriptor.PropertyDescriptor changedpd = (DynamicTypeDescriptor.PropertyDescriptor)e.ChangedItem.PropertyDescriptor;

            UpdateIconFromEditorAttributeAndValue(changedpd, e.ChangedItem.Value.ToString ()  );
            

        }

        /// <summary>
        /// Refills the grid on each text change, so filtering applies as the user types.
        /// </summary>
        private void filterTextBox_TextChanged(object sender, EventArgs e)
        {
            FillPropertyGridFromNode(Settings, treeView1.SelectedNode);
        }

        /// <summary>
        /// Clearing a non-empty box already raises TextChanged and refills the grid; the explicit
        /// call below refills it again.
        /// </summary>
        private void filterClearButton_Click(object sender, EventArgs e)
        {
            filterTextBox.Text = String.Empty;
            FillPropertyGridFromNode(Settings, treeView1.SelectedNode);
        }

        private void splitContainer2_Panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Shows the image pane only for entries whose ImagePath points to an existing file;
        /// otherwise it stays collapsed.
        /// </summary>
        private void propertyGrid1_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
            
            // handle the splitter that shows the image
            splitContainer2.Panel2Collapsed = true;
            splitContainer2.Panel2.Hide();

            DynamicTypeDescriptor.PropertyDescriptor pd = propertyGrid1.SelectedGridItem.PropertyDescriptor as DynamicTypeDescriptor.PropertyDescriptor;
            if (pd == null)
                return;

             // handle the image
            if ((pd.ImagePath != null) && (File.Exists(pd.ImagePath)))
            {
                // The picture box is sized to the bitmap so the image shows at full size.
                Bitmap b = new Bitmap(pd.ImagePath);
                splitContainer2.Panel2Collapsed = false;
                splitContainer2.Panel2.Show();
                imageBox.Height = b.Height;
                imageBox.Width = b.Width;

                // The previous bitmap is disposed before being replaced, so at most one selection
                // image stays loaded.
                imageBox.Image?.Dispose();
                imageBox.Image = b;
            }
        }
        #endregion

        #region UI
        /// <summary>
        /// Disposes the designer's component container only when called with disposing true, then
        /// lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {            
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplicationSettingsForm));
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.imageBox = new System.Windows.Forms.PictureBox();
            this.Reload = new System.Windows.Forms.Button();
            this.filterPanel = new System.Windows.Forms.Panel();
            this.filterTextBox = new System.Windows.Forms.TextBox();
            this.filterClearButton = new System.Windows.Forms.Button();
            this.filterLabel = new System.Windows.Forms.Label();
            this.selectedNodeLabel = new System.Windows.Forms.Label();
            this.selectedNodeText = new System.Windows.Forms.TextBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageBox)).BeginInit();
            this.filterPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGrid1.Location = new System.Drawing.Point(4, 4);
            this.propertyGrid1.Margin = new System.Windows.Forms.Padding(4);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(391, 527);
            this.propertyGrid1.TabIndex = 0;
            this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            this.propertyGrid1.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.propertyGrid1_SelectedGridItemChanged);
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.Location = new System.Drawing.Point(4, 4);
            this.treeView1.Margin = new System.Windows.Forms.Padding(4);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(204, 762);
            this.treeView1.TabIndex = 3;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(16, 72);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(4);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(627, 770);
            this.splitContainer1.SplitterDistance = 213;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 6;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer2.Location = new System.Drawing.Point(3, 4);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.propertyGrid1);
            this.splitContainer2.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer2_Panel1_Paint);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.imageBox);
            this.splitContainer2.Size = new System.Drawing.Size(399, 762);
            this.splitContainer2.SplitterDistance = 535;
            this.splitContainer2.TabIndex = 1;
            // 
            // imageBox
            // 
            this.imageBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.imageBox.Location = new System.Drawing.Point(7, 9);
            this.imageBox.Name = "imageBox";
            this.imageBox.Size = new System.Drawing.Size(388, 197);
            this.imageBox.TabIndex = 0;
            this.imageBox.TabStop = false;
            // 
            // Reload
            // 
            this.Reload.Location = new System.Drawing.Point(16, 7);
            this.Reload.Margin = new System.Windows.Forms.Padding(4);
            this.Reload.Name = "Reload";
            this.Reload.Size = new System.Drawing.Size(64, 28);
            this.Reload.TabIndex = 7;
            this.Reload.Text = "Reload";
            this.Reload.UseVisualStyleBackColor = true;
            this.Reload.Click += new System.EventHandler(this.reloadButton_Click);
            // 
            // filterPanel
            // 
            this.filterPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.filterPanel.Controls.Add(this.filterTextBox);
            this.filterPanel.Controls.Add(this.filterClearButton);
            this.filterPanel.Controls.Add(this.filterLabel);
            this.filterPanel.Location = new System.Drawing.Point(313, 40);
            this.filterPanel.Name = "filterPanel";
            this.filterPanel.Size = new System.Drawing.Size(330, 22);
            this.filterPanel.TabIndex = 1;
            // 
            // filterTextBox
            // 
            this.filterTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterTextBox.Location = new System.Drawing.Point(80, 0);
            this.filterTextBox.Name = "filterTextBox";
            this.filterTextBox.Size = new System.Drawing.Size(227, 20);
            this.filterTextBox.TabIndex = 1;
            this.filterTextBox.TextChanged += new System.EventHandler(this.filterTextBox_TextChanged);
            // 
            // filterClearButton
            // 
            this.filterClearButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.filterClearButton.Image = ((System.Drawing.Image)(resources.GetObject("filterClearButton.Image")));
            this.filterClearButton.Location = new System.Drawing.Point(307, 0);
            this.filterClearButton.Name = "filterClearButton";
            this.filterClearButton.Size = new System.Drawing.Size(23, 22);
            this.filterClearButton.TabIndex = 2;
            this.filterClearButton.UseVisualStyleBackColor = true;
            this.filterClearButton.Click += new System.EventHandler(this.filterClearButton_Click);
            // 
            // filterLabel
            // 
            this.filterLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.filterLabel.Location = new System.Drawing.Point(0, 0);
            this.filterLabel.Name = "filterLabel";
            this.filterLabel.Size = new System.Drawing.Size(80, 22);
            this.filterLabel.TabIndex = 0;
            this.filterLabel.Text = "Search item";
            this.filterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // selectedNodeLabel
            // 
            this.selectedNodeLabel.AutoSize = true;
            this.selectedNodeLabel.Location = new System.Drawing.Point(136, 15);
            this.selectedNodeLabel.Name = "selectedNodeLabel";
            this.selectedNodeLabel.Size = new System.Drawing.Size(78, 13);
            this.selectedNodeLabel.TabIndex = 8;
            this.selectedNodeLabel.Text = "Selected Node";
            // 
            // selectedNodeText
            // 
            this.selectedNodeText.Location = new System.Drawing.Point(220, 12);
            this.selectedNodeText.Name = "selectedNodeText";
            this.selectedNodeText.ReadOnly = true;
            this.selectedNodeText.Size = new System.Drawing.Size(423, 20);
            this.selectedNodeText.TabIndex = 9;
            // 
            // ApplicationSettingsForm
            // 
            this.ClientSize = new System.Drawing.Size(659, 857);
            this.Controls.Add(this.selectedNodeText);
            this.Controls.Add(this.selectedNodeLabel);
            this.Controls.Add(this.filterPanel);
            this.Controls.Add(this.Reload);
            this.Controls.Add(this.splitContainer1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ApplicationSettingsForm";
            this.Text = "Application Settings";
            this.Load += new System.EventHandler(this.ApplicationSettingsForm_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageBox)).EndInit();
            this.filterPanel.ResumeLayout(false);
            this.filterPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button Reload;
        private System.Windows.Forms.Panel filterPanel;
        private System.Windows.Forms.TextBox filterTextBox;
        private System.Windows.Forms.Label filterLabel;
        private System.Windows.Forms.Button filterClearButton;
        private System.Windows.Forms.Label selectedNodeLabel;
        private System.Windows.Forms.TextBox selectedNodeText;
        private System.Windows.Forms.SplitContainer splitContainer2;
        /// <summary>
        /// Displays the bitmap named by the selected entry's image attribute inside the lower pane
        /// of splitContainer2.
        /// </summary>
        private System.Windows.Forms.PictureBox imageBox;

        #endregion
        #endregion
/// <summary>
/// Flag values for the loglevel editor; its choices are sums of these, for example 3 for both error
/// kinds and 15 for all four.
/// </summary>
public enum LogLevel : ulong
{
 None=0,
 LogError2User=1,
LogError2Dev=2,
LogInfo2User=4,
LogInfo2Dev=8,
}

        /// <summary>
        /// Two-value enum used for booleanenum entries; the constructor attaches its converter and
        /// resource attribute.
        /// </summary>
        public enum Boolean
        {
            True=1,
            False=0
        };
    }
}
