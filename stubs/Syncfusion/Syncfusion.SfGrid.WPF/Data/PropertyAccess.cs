// Stand-in for Syncfusion.Data's property access on a grid view (the view's GetPropertyAccessProvider
// and GetItemProperties) and the Syncfusion.Data.Extensions SetValue on the item properties: reading and
// writing a record's property by name, following dotted paths.
using System.Collections;
using System.ComponentModel;
using System.Linq;

namespace Syncfusion.Data
{
    public interface IPropertyAccessProvider
    {
        object GetValue(object record, string propName);

        bool SetValue(object record, string propName, object value);
    }

    /// <summary>The properties of a view's records; SetValue and GetValue reach a record's property by name.</summary>
    public class ItemPropertiesCollection : PropertyDescriptorCollection
    {
        internal ItemPropertiesCollection(PropertyDescriptorCollection properties)
            : base(properties.Cast<PropertyDescriptor>().ToArray())
        {
        }

        public bool SetValue(object component, object value, string propertyName)
        {
            return Extensions.PropertyDescriptorExtensions.Write(component, propertyName, value);
        }

        public object GetValue(object component, string propertyName)
        {
            return Extensions.PropertyDescriptorExtensions.GetValue(this, component, propertyName);
        }
    }

    internal static class ItemProperties
    {
        /// <summary>The properties of the view's records (of the first record, or of the source list's item type).</summary>
        internal static ItemPropertiesCollection Of(System.Collections.IEnumerable source)
        {
            if (source is ITypedList typed)
                return new ItemPropertiesCollection(typed.GetItemProperties(null));
            object first = source?.Cast<object>().FirstOrDefault();
            if (first != null)
                return new ItemPropertiesCollection(TypeDescriptor.GetProperties(first));
            var itemType = source?.GetType().GetInterfaces()
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>))
                .Select(i => i.GetGenericArguments()[0]).FirstOrDefault();
            return new ItemPropertiesCollection(itemType == null ? PropertyDescriptorCollection.Empty : TypeDescriptor.GetProperties(itemType));
        }
    }

    internal class PropertyAccessProvider : IPropertyAccessProvider
    {
        public object GetValue(object record, string propName)
        {
            PropertyDescriptor property;
            object owner = Extensions.PropertyDescriptorExtensions.Resolve(record, propName, out property);
            return property == null ? null : property.GetValue(owner);
        }

        public bool SetValue(object record, string propName, object value)
        {
            return Extensions.PropertyDescriptorExtensions.Write(record, propName, value);
        }
    }
}

namespace Syncfusion.Data.Extensions
{
    public static class PropertyDescriptorExtensions
    {
        /// <summary>Sets the record's property (a dotted path is followed) to the value, converted to the property's type.</summary>
        public static bool SetValue(this PropertyDescriptorCollection properties, object component, object value, string propertyName)
        {
            return Write(component, propertyName, value);
        }

        /// <summary>Reads the record's property (a dotted path is followed).</summary>
        public static object GetValue(this PropertyDescriptorCollection properties, object component, string propertyName)
        {
            PropertyDescriptor property;
            object owner = Resolve(component, propertyName, out property);
            return property == null ? null : property.GetValue(owner);
        }

        internal static object Resolve(object record, string path, out PropertyDescriptor property)
        {
            property = null;
            if (record == null || string.IsNullOrEmpty(path))
                return null;
            object owner = record;
            string[] names = path.Split('.');
            for (int i = 0; i < names.Length; i++)
            {
                if (owner == null)
                    return null;
                property = TypeDescriptor.GetProperties(owner)[names[i]];
                if (property == null)
                    return null;
                if (i < names.Length - 1)
                    owner = property.GetValue(owner);
            }
            return owner;
        }

        internal static bool Write(object record, string path, object value)
        {
            PropertyDescriptor property;
            object owner = Resolve(record, path, out property);
            if (property == null || property.IsReadOnly)
                return false;
            if (value != null && !property.PropertyType.IsInstanceOfType(value))
            {
                var target = System.Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                value = System.Convert.ChangeType(value, target, System.Globalization.CultureInfo.CurrentCulture);
            }
            property.SetValue(owner, value);
            return true;
        }
    }
}
