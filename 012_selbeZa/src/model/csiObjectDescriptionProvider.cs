// What the property sheets show of a model object: its properties, but those marked [Extended(true)] only when the editor
// settings of its type (303, ProprietàEstese: "Proprietà estese") ask for them.
using System;
using System.ComponentModel;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Wraps the default type descriptor of each csiObject instance so its property list can be
    /// filtered; for a null instance or any other type, the default descriptor is returned
    /// unchanged.
    /// </summary>
    public class csiObjectDescriptionProvider : TypeDescriptionProvider
    {
        /// <summary>
        /// Chaining to the provider of object makes base.GetTypeDescriptor return the default
        /// descriptor, which the wrapper then filters.
        /// </summary>
        public csiObjectDescriptionProvider() : base(TypeDescriptor.GetProvider(typeof(object))) { }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            ICustomTypeDescriptor d = base.GetTypeDescriptor(objectType, instance);
            csiObject obj = instance as csiObject;
            return obj == null ? d : new descriptor(d, obj);
        }

        class descriptor : CustomTypeDescriptor
        {
            readonly csiObject obj;

            public descriptor(ICustomTypeDescriptor parent, csiObject obj) : base(parent) { this.obj = obj; }

            /// <summary>
            /// The parameterless overload goes through the filtered one, so both return the same
            /// list.
            /// </summary>
            public override PropertyDescriptorCollection GetProperties() { return GetProperties(null); }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                PropertyDescriptorCollection all = base.GetProperties(attributes);
                // When showExtended is true, every property is shown, extended ones included.
                if (obj.showExtended()) return all;
                return new PropertyDescriptorCollection(all.Cast<PropertyDescriptor>().Where(p =>
                {
                    // A property is kept when it has no ExtendedAttribute or its bExtended is
                    // false, so only [Extended(true)] properties are hidden.
                    ExtendedAttribute e = (ExtendedAttribute)p.Attributes[typeof(ExtendedAttribute)];
                    return e == null || !e.bExtended;
                }).ToArray());
            }
        }
    }
}
