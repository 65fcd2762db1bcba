/*
 * Gives a PropertyGrid rows that are not properties of any class. Each PropertySpec in Properties
 * becomes a PropertyDescriptor, built anew on every GetProperties call. Reading or writing a row
 * raises the bag's GetValue or SetValue event with that spec, so whoever handles the events
 * supplies or stores the value. The category, the description and the spec's own attributes go
 * onto each descriptor, and whether a row is read-only is decided there. The rest of
 * ICustomTypeDescriptor falls back to TypeDescriptor's default handling of the bag itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Talratix.SecsToTool.Editor
{
	/// <summary>
	/// One row of a PropertyBag: its name, value type, category and description. Attributes,
	/// such as ReadOnlyAttribute.Yes, apply to the row.
	/// </summary>
	public class PropertySpec
	{
		public string Name;
		public Type Type;
		public string Category;
		public string Description;
		/// <summary>
		/// May be null. When set, these are added after the category and description attributes.
		/// </summary>
		public Attribute[] Attributes;

		public PropertySpec(string name, Type type, string category, string description = null)
		{
			Name = name;
			Type = type;
			Category = category;
			Description = description;
		}
	}

	public class PropertySpecEventArgs : EventArgs
	{
		public PropertySpec Property;
		public object Value;

		public PropertySpecEventArgs(PropertySpec property, object value)
		{
			Property = property;
			Value = value;
		}
	}

	/// <summary>
	/// What a PropertyGrid is given: a row for each PropertySpec, whose value is read and written
	/// through the GetValue and SetValue events.
	/// </summary>
	public class PropertyBag : ICustomTypeDescriptor
	{
		public readonly List<PropertySpec> Properties = new List<PropertySpec>();

		public event PropertySpecEventHandler GetValue;
		public event PropertySpecEventHandler SetValue;

		private class SpecDescriptor : PropertyDescriptor
		{
			private PropertyBag _bag;
			private PropertySpec _spec;

			public SpecDescriptor(PropertyBag bag, PropertySpec spec, Attribute[] attributes)
				: base(spec.Name, attributes)
			{
				_bag = bag;
				_spec = spec;
			}

			public override Type ComponentType { get { return typeof(PropertyBag); } }
			/// <summary>
			/// AttributeCollection.Contains finds the ReadOnlyAttribute and compares it by
			/// equality, so new ReadOnlyAttribute(true) also makes the row read-only.
			/// </summary>
			public override bool IsReadOnly { get { return Attributes.Contains(ReadOnlyAttribute.Yes); } }
			public override Type PropertyType { get { return _spec.Type; } }
			public override bool CanResetValue(object component) { return false; }
			public override void ResetValue(object component) { }
			public override bool ShouldSerializeValue(object component) { return false; }

			/// <summary>
			/// With no handler attached, or a handler that leaves Value alone, the row shows null.
			/// All handlers share one argument object, so the last one to set Value decides.
			/// </summary>
			public override object GetValue(object component)
			{
				PropertySpecEventArgs e = new PropertySpecEventArgs(_spec, null);
				if (_bag.GetValue != null)
				{
					_bag.GetValue(_bag, e);
				}
				return e.Value;
			}

			/// <summary>
			/// With no SetValue handler attached, the new value goes nowhere.
			/// </summary>
			public override void SetValue(object component, object value)
			{
				if (_bag.SetValue != null)
				{
					_bag.SetValue(_bag, new PropertySpecEventArgs(_spec, value));
				}
			}
		}

		/// <summary>
		/// Every spec yields one row, in list order, whatever attributes are passed in.
		/// </summary>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			ArrayList descriptors = new ArrayList();
			foreach (PropertySpec spec in Properties)
			{
				ArrayList attrs = new ArrayList();
				attrs.Add(new CategoryAttribute(spec.Category));
				if (spec.Description != null)
				{
					attrs.Add(new DescriptionAttribute(spec.Description));
				}
				if (spec.Attributes != null)
				{
					attrs.AddRange(spec.Attributes);
				}
				descriptors.Add(new SpecDescriptor(this, spec, (Attribute[])attrs.ToArray(typeof(Attribute))));
			}
			return new PropertyDescriptorCollection((PropertyDescriptor[])descriptors.ToArray(typeof(PropertyDescriptor)));
		}

		public PropertyDescriptorCollection GetProperties() { return GetProperties(null); }
		public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
		public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
		public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
		public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
		public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
		public PropertyDescriptor GetDefaultProperty() { return null; }
		public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
		public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
		public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
		/// <summary>
		/// The bag owns every row, so GetValue and SetValue receive the bag as their component.
		/// </summary>
		public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
	}
}
