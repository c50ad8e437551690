/*
 * Stand-in for the dynamic property-grid descriptor library (not served): standard values of a
 * property, the converters that show and read them, and the drop-down editors that offer them.
 * A converter finds the property through the grid's context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DynamicTypeDescriptor
{
    public class StandardValue
    {
        public StandardValue(object value, string name, string description = null)
        {
            Value = value;
            Name = name;
            Description = description;
        }

        public object Value { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }

        internal static List<StandardValue> Of(ITypeDescriptorContext context)
        {
            PropertyDescriptor pd = context == null ? null : context.PropertyDescriptor as PropertyDescriptor;
            return pd == null ? new List<StandardValue>() : pd.StandardValues;
        }
    }

    /// <summary>
    /// Shows a value by the name of its standard value, and reads a name back into the value.
    /// </summary>
    public class StandardValueConverter : TypeConverter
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
            foreach (StandardValue standard in StandardValue.Of(context))
            {
                if (standard.Name == value as string)
                {
                    return standard.Value;
                }
            }
            return value;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            foreach (StandardValue standard in StandardValue.Of(context))
            {
                if (Equals(standard.Value, value))
                {
                    return standard.Name;
                }
            }
            return value == null ? string.Empty : value.ToString();
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return StandardValue.Of(context).Count > 0;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(StandardValue.Of(context).ConvertAll(s => s.Value));
        }
    }

    /// <summary>
    /// An enum-like property whose members are its standard values.
    /// </summary>
    public class EnumConverter : StandardValueConverter
    {
    }

    public class ColorConverter : System.Drawing.ColorConverter
    {
    }

    /// <summary>
    /// Shows true and false (or the values 1 and 0 of an enum) with the texts of the type's
    /// ResourceAttribute, under its KeyPrefix followed by True or False.
    /// </summary>
    public class BooleanConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            Type type = context != null && context.PropertyDescriptor != null ? context.PropertyDescriptor.PropertyType : typeof(bool);
            bool flag = Text(type, true) == (string)value || bool.TrueString.Equals((string)value, StringComparison.OrdinalIgnoreCase);
            return type.IsEnum ? Enum.ToObject(type, flag ? 1 : 0) : (object)flag;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType != typeof(string) || value == null)
            {
                return base.ConvertTo(context, culture, value, destinationType);
            }
            return Text(value.GetType(), System.Convert.ToInt32(value) != 0);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            Type type = context != null && context.PropertyDescriptor != null ? context.PropertyDescriptor.PropertyType : typeof(bool);
            return new StandardValuesCollection(type.IsEnum ? new[] { Enum.ToObject(type, 1), Enum.ToObject(type, 0) } : new object[] { true, false });
        }

        private static string Text(Type type, bool flag)
        {
            string name = flag ? bool.TrueString : bool.FalseString;
            ResourceAttribute resource = System.ComponentModel.TypeDescriptor.GetAttributes(type)[typeof(ResourceAttribute)] as ResourceAttribute;
            if (resource == null)
            {
                return name;
            }
            ResourceManager manager = new ResourceManager(resource.BaseName, System.Reflection.Assembly.Load(resource.AssemblyFullName));
            return manager.GetString(resource.KeyPrefix + name) ?? name;
        }
    }

    /// <summary>
    /// Offers the property's standard values in a drop-down list.
    /// </summary>
    public class StandardValueEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService service = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            List<StandardValue> standards = StandardValue.Of(context);
            if (service == null || standards.Count == 0)
            {
                return value;
            }
            ListBox list = new ListBox();
            foreach (StandardValue standard in standards)
            {
                list.Items.Add(standard.Name);
            }
            list.Click += (s, e) => service.CloseDropDown();
            service.DropDownControl(list);
            return list.SelectedIndex < 0 ? value : standards[list.SelectedIndex].Value;
        }
    }

    /// <summary>
    /// A drop-down of the standard values for a property that keeps a plain value.
    /// </summary>
    public class EditorWithStandardValuesAsSimpleDropdown : StandardValueEditor
    {
    }
}
