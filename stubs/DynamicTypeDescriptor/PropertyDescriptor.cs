/*
 * Stand-in for the dynamic property-grid descriptor library (not served): a property whose type,
 * value, attributes and standard values are set at run time. Attributes added after construction
 * take effect: the grid reads them through the base class, and the last one of a kind wins.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace DynamicTypeDescriptor
{
    public class PropertyDescriptor : System.ComponentModel.PropertyDescriptor
    {
        private readonly Type componentType;
        private Type propertyType;
        private object value;

        public PropertyDescriptor(Type componentType, string name, Type type, object value, params Attribute[] attributes)
            : base(name, attributes)
        {
            this.componentType = componentType;
            propertyType = type;
            this.value = value;
            Attributes = new AttributeList(this, attributes);
            StandardValues = new List<StandardValue>();
        }

        /// <summary>
        /// The property's attributes; a change here is what the grid sees.
        /// </summary>
        public new AttributeList Attributes { get; private set; }

        public List<StandardValue> StandardValues { get; private set; }

        /// <summary>
        /// Drawn beside the value in the grid.
        /// </summary>
        public Image ValueImage { get; set; }

        public string ImagePath { get; set; }

        /// <summary>
        /// The given name joined to the display name, so that properties given one name stay apart:
        /// Mono's PropertyGrid tells properties apart by name.
        /// </summary>
        public override string Name
        {
            get { return base.Name + "\\" + DisplayName; }
        }

        public override Type ComponentType
        {
            get { return componentType; }
        }

        public override Type PropertyType
        {
            get { return propertyType; }
        }

        public override bool IsReadOnly
        {
            get { return ((ReadOnlyAttribute)base.Attributes[typeof(ReadOnlyAttribute)]).IsReadOnly; }
        }

        public override TypeConverter Converter
        {
            get
            {
                TypeConverterAttribute attribute = AttributeExt.GetAttribute<TypeConverterAttribute>(this);
                if (attribute == null)
                {
                    return System.ComponentModel.TypeDescriptor.GetConverter(propertyType);
                }
                return (TypeConverter)Activator.CreateInstance(Type.GetType(attribute.ConverterTypeName, true));
            }
        }

        public void SetPropertyType(Type type)
        {
            propertyType = type;
        }

        /// <summary>
        /// Sets the value that the grid shows first; raises no ValueChanged.
        /// </summary>
        public void SetValue(object newValue, bool initial)
        {
            value = newValue;
        }

        public override object GetValue(object component)
        {
            return value;
        }

        public override void SetValue(object component, object newValue)
        {
            value = newValue;
            OnValueChanged(component, EventArgs.Empty);
        }

        public override object GetEditor(Type editorBaseType)
        {
            object editor = base.GetEditor(editorBaseType);
            if (ValueImage == null || editorBaseType != typeof(UITypeEditor))
            {
                return editor;
            }
            return new ValueImageEditor(ValueImage, editor as UITypeEditor);
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        internal void SetAttributes(List<Attribute> attributes)
        {
            List<Attribute> lastOfEachKind = new List<Attribute>();
            foreach (Attribute attribute in attributes)
            {
                lastOfEachKind.RemoveAll(a => a.TypeId.Equals(attribute.TypeId));
                lastOfEachKind.Add(attribute);
            }
            AttributeArray = lastOfEachKind.ToArray();
        }
    }

    /// <summary>
    /// A property's attributes, handed on to the descriptor at each change.
    /// </summary>
    public class AttributeList : List<Attribute>
    {
        private readonly PropertyDescriptor owner;

        internal AttributeList(PropertyDescriptor owner, Attribute[] attributes) : base(attributes)
        {
            this.owner = owner;
        }

        public new void Add(Attribute attribute)
        {
            base.Add(attribute);
            owner.SetAttributes(this);
        }

        /// <summary>
        /// Adds the attribute, first removing those of its kind when replace is true.
        /// </summary>
        public void Add(Attribute attribute, bool replace)
        {
            if (replace)
            {
                RemoveAll(a => a.TypeId.Equals(attribute.TypeId));
            }
            Add(attribute);
        }

        public new bool Remove(Attribute attribute)
        {
            bool removed = base.Remove(attribute);
            owner.SetAttributes(this);
            return removed;
        }
    }

    /// <summary>
    /// Paints a property's ValueImage beside its value, and edits as the property's own editor does.
    /// </summary>
    internal class ValueImageEditor : UITypeEditor
    {
        private readonly Image image;
        private readonly UITypeEditor inner;

        public ValueImageEditor(Image image, UITypeEditor inner)
        {
            this.image = image;
            this.inner = inner;
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            e.Graphics.DrawImage(image, e.Bounds);
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return inner == null ? UITypeEditorEditStyle.None : inner.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return inner == null ? value : inner.EditValue(context, provider, value);
        }
    }
}
