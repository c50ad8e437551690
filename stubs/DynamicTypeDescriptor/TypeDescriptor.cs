/*
 * Stand-in for the dynamic property-grid descriptor library (not served): the members that
 * ApplicationSettings calls. TypeDescriptor gives an instance a list of properties that can be
 * filled at run time, so that a PropertyGrid showing the instance shows exactly those.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DynamicTypeDescriptor
{
    public class TypeDescriptor : CustomTypeDescriptor
    {
        private static readonly ConditionalWeakTable<object, TypeDescriptor> Installed = new ConditionalWeakTable<object, TypeDescriptor>();
        private readonly object instance;
        private readonly PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null, false);

        private TypeDescriptor(ICustomTypeDescriptor parent, object instance) : base(parent)
        {
            this.instance = instance;
        }

        public static void IntallTypeDescriptor(object instance)
        {
            TypeDescriptor descriptor = new TypeDescriptor(System.ComponentModel.TypeDescriptor.GetProvider(instance).GetTypeDescriptor(instance), instance);
            Installed.Remove(instance);
            Installed.Add(instance, descriptor);
            System.ComponentModel.TypeDescriptor.AddProvider(new Provider(descriptor), instance);
        }

        public static TypeDescriptor GetTypeDescriptor(object instance)
        {
            TypeDescriptor descriptor;
            return Installed.TryGetValue(instance, out descriptor) ? descriptor : null;
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return properties;
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return properties;
        }

        public override object GetPropertyOwner(System.ComponentModel.PropertyDescriptor pd)
        {
            return instance;
        }

        private class Provider : TypeDescriptionProvider
        {
            private readonly TypeDescriptor descriptor;

            public Provider(TypeDescriptor descriptor)
            {
                this.descriptor = descriptor;
            }

            public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
            {
                return descriptor;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class DisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
    {
        public DisplayNameAttribute(string displayName) : base(displayName)
        {
        }
    }

    public class ExpandEnumAttribute : Attribute
    {
        public ExpandEnumAttribute(bool expand)
        {
            Expand = expand;
        }

        public bool Expand { get; private set; }
    }

    /// <summary>
    /// Where a converter finds the display texts of a type's values: the resources BaseName of the
    /// assembly AssemblyFullName, under the keys KeyPrefix + value name.
    /// </summary>
    public class ResourceAttribute : Attribute
    {
        public string AssemblyFullName { get; set; }
        public string KeyPrefix { get; set; }
        public string BaseName { get; set; }
    }

    public static class AttributeExt
    {
        /// <summary>
        /// The property's attribute of type T, or null.
        /// </summary>
        public static T GetAttribute<T>(System.ComponentModel.PropertyDescriptor pd) where T : Attribute
        {
            T found = null;
            foreach (Attribute attribute in pd.Attributes)
            {
                if (attribute is T)
                {
                    found = (T)attribute;
                }
            }
            return found;
        }
    }
}
