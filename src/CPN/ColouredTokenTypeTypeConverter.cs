/*
 * Supplies a property grid with the complex token types of the net that owns the edited node,
 * shown as a drop-down list, and turns a typed name back into the matching token type.
 * GetTokenTypes finds that net from the edited instance, and both GetStandardValues and
 * ConvertFrom depend on it.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Globalization;

namespace PetriNetBase.CPN
{
    public class ColouredTokenTypeTypeConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Exclusive standard values limit the editor to the listed token types, so free text is
        /// not offered as a value.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// With several nodes selected, the instance is an array and the list comes from the net of
        /// its first element alone.
        /// </summary>
        private ReadOnlyCollection<ColouredDescartesTokenType> GetTokenTypes(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance is Node)
            {
                Node n = context.Instance as Node;
                return n.ContainingNet.ColouredNetData.ComplexTokenTypes;
            }
            else if (context != null && context.Instance is Array)
            {
                Array arr = context.Instance as Array;
                object o = arr.GetValue(0);
                if (o is Node)
                {
                    Node n = o as Node;
                    return n.ContainingNet.ColouredNetData.ComplexTokenTypes;
                }
            }
            // Null when there is no context or the instance is neither a node nor an array
            // starting with one; GetStandardValues and ConvertFrom then throw
            // NotSupportedException.
            return null;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            var types = GetTokenTypes(context);
            if (types != null)
            {
                return new StandardValuesCollection(types);
            }
            else
            {
                throw new NotSupportedException();
            }
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if(sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if(destinationType == typeof(ColouredDescartesTokenType))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// A string is compared exactly with each LongName and the first match is returned. An
        /// unmatched name, a value that is not a string, or a missing token type list falls through
        /// to the base converter.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var types = GetTokenTypes(context);
            if(value is string && types != null)
            {
                foreach (var item in types)
                {
                    if(item.LongName == value as string)
                    {
                        return item;
                    }
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
