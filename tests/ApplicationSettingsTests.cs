/*
 * Drives ApplicationSettingsForm through its WinForms controls against a profile XML. Each test
 * writes that profile to applicationsettings.xml beside the form's assembly before opening the
 * form. Find locates controls by name, and Entries flattens the PropertyGrid into a map keyed by
 * label, so the assertions check what the grid shows. One test edits values through property
 * descriptors, then reads the file back with Privilio.Profile.Xml.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ApplicationSettings;
using Xunit;

namespace Tests
{
    public class ApplicationSettingsTests
    {
        /// <summary>
        /// The backslash in the second section's name is expected to show as a child node
        /// "Advanced" under "General". Output uses the $(Root) variable, so it should read
        /// "/srv/out". Hidden and DebugOnly are expected to stay out of the grid, which leaves five
        /// entries.
        /// </summary>
        private const string Settings =
            "<profile>" +
            "<section name=\"General\">" +
            "<entry name=\"Root\" variablename=\"$(Root)\">/srv</entry>" +
            "<entry name=\"Output\" type=\"directory\" tags=\"export\">$(Root)/out</entry>" +
            "<entry name=\"Enabled\" type=\"boolean\">true</entry>" +
            "</section>" +
            "<section name=\"General\\Advanced\">" +
            "<entry name=\"Mode\" type=\"enum\" values=\"Fast;Safe\">Safe</entry>" +
            "<entry name=\"Unite\" values=\"mm;cm\" id=\"unit\">mm</entry>" +
            "<entry name=\"Hidden\" visible=\"false\">x</entry>" +
            "<entry name=\"DebugOnly\" configuration=\"debug\">y</entry>" +
            "</section>" +
            "</profile>";

        private static string SettingsPath
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(ApplicationSettingsForm).Assembly.Location), "applicationsettings.xml"); }
        }

        /// <summary>
        /// Searches nested controls too; if no control has the name, indexing [0] throws and fails
        /// the test.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Climbs from the selected item to the root, then takes the items one level under each
        /// category. A selected item must exist to start from, and Dictionary.Add throws if two
        /// categories show the same label.
        /// </summary>
        private static Dictionary<string, GridItem> Entries(PropertyGrid grid)
        {
            GridItem root = grid.SelectedGridItem;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            var entries = new Dictionary<string, GridItem>();
            foreach (GridItem category in root.GridItems)
            {
                foreach (GridItem item in category.GridItems)
                {
                    entries.Add(item.Label, item);
                }
            }
            return entries;
        }

        [Fact]
        public void ShowsTheSettingsBesideTheExeAndWritesAnEdit()
        {
            File.WriteAllText(SettingsPath, Settings);
            // The image is named after Unite's id "unit"; the ValueImage check below expects it to
            // be found here.
            string images = Path.Combine(Path.GetDirectoryName(SettingsPath), "images");
            Directory.CreateDirectory(images);
            using (var picture = new Bitmap(8, 8))
            {
                picture.Save(Path.Combine(images, "unit.png"), ImageFormat.Png);
            }
            using (var form = new ApplicationSettingsForm())
            {
                form.Show();
                TreeView tree = Find<TreeView>(form, "treeView1");
                Assert.Equal(new[] { "<All Sections>", "General" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("Advanced", tree.Nodes[1].Nodes[0].Text);

                PropertyGrid grid = Find<PropertyGrid>(form, "propertyGrid1");
                Dictionary<string, GridItem> entries = Entries(grid);
                Assert.Equal("/srv/out", entries["Output"].Value);
                Assert.Equal(true, entries["Enabled"].Value);
                // The nested node should narrow the grid to its visible entries, Mode and Unite.
                tree.SelectedNode = tree.Nodes[1].Nodes[0];
                Assert.Equal(new[] { "Mode", "Unite" }, Entries(grid).Keys);
                Assert.NotNull(((DynamicTypeDescriptor.PropertyDescriptor)Entries(grid)["Unite"].PropertyDescriptor).ValueImage);

                tree.SelectedNode = tree.Nodes[0];
                entries = Entries(grid);
                grid.SelectedGridItem = entries["Enabled"];
                // The file is read right after the edit, so the value must be saved at once; it
                // comes back as "False", the text of bool.ToString.
                entries["Enabled"].PropertyDescriptor.SetValue(grid.SelectedObject, false);
                object attributes;
                Assert.Equal("False", new Privilio.Profile.Xml(SettingsPath).GetValue("General", "Enabled", out attributes));

                grid.SelectedGridItem = entries["Root"];
                // Changing the variable should re-expand Output from /srv/out to /data/out;
                // Entries is called again to get the grid's current items.
                entries["Root"].PropertyDescriptor.SetValue(grid.SelectedObject, "/data");
                Assert.Equal("/data/out", Entries(grid)["Output"].Value);
            }
        }

        [Fact]
        public void VariablesThatReferToEachOtherStillLoad()
        {
            // A and B refer to each other, so neither expands to a plain value. The test only
            // checks that the form opens and lists both; the keys are sorted because their order
            // is not asserted.
            File.WriteAllText(SettingsPath, "<profile><section name=\"General\">" +
                "<entry name=\"A\" variablename=\"$(A)\">$(B)/a</entry>" +
                "<entry name=\"B\" variablename=\"$(B)\">$(A)/b</entry>" +
                "</section></profile>");
            using (var form = new ApplicationSettingsForm())
            {
                form.Show();
                Assert.Equal(new[] { "A", "B" }, Entries(Find<PropertyGrid>(form, "propertyGrid1")).Keys.OrderBy(k => k));
            }
        }

        [Fact]
        public void FilterAndHiddenEntriesNarrowTheGrid()
        {
            File.WriteAllText(SettingsPath, Settings);
            using (var form = new ApplicationSettingsForm())
            {
                form.Show();
                PropertyGrid grid = Find<PropertyGrid>(form, "propertyGrid1");
                Assert.Equal(new[] { "Enabled", "Mode", "Output", "Root", "Unite" }, Entries(grid).Keys.OrderBy(k => k));

                // Only Output's tags contain "export", so the upper-case filter must match tags
                // regardless of case.
                Find<TextBox>(form, "filterTextBox").Text = "EXPORT";
                Assert.Equal(new[] { "Output" }, Entries(grid).Keys);
                Find<Button>(form, "filterClearButton").PerformClick();
                Assert.Equal(5, Entries(grid).Count);
            }
        }
    }
}
