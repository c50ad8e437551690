/*
 * The editors and converter that ApplicationSettingsForm gives its entries by their type
 * attribute: file, directory, strings, and the entries that define a variable.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;

namespace ApplicationSettings
{
    /// <summary>
    /// Picks a file, starting from the current value.
    /// </summary>
    public class UIFileTypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.FileName = value as string;
                dialog.CheckFileExists = false;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : value;
            }
        }
    }

    /// <summary>
    /// Picks a folder, starting from the current value.
    /// </summary>
    public class UIDirectoryTypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = value as string;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : value;
            }
        }
    }

    /// <summary>
    /// The editor of an entry that defines a variable: its value is edited as text, and after a
    /// change the form reloads so that the other entries show the new expansion.
    /// </summary>
    public class PropertyValueVariableEditor : UITypeEditor
    {
    }

    /// <summary>
    /// A list of strings, written as its items separated by ';'.
    /// </summary>
    public class StringsConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return value is string ? Privilio.StringsHelper.ConvertFromString((string)value) : base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is string[])
            {
                return string.Join(";", (string[])value);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
