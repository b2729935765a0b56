/*
 * Converts the token multiset of a coloured place to and from text: ConvertTo formats it with
 * Parser.TokensToString, and ConvertFrom parses typed text against the place's own token type.
 */
namespace PetriNetBase.CPN {
	using System;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Globalization;

	using PetriNetBase.CPN.Binding;

	/**
	 * Converter class between the string and the token multiset that appear in the UI.
	 */
	public class TokenMultisetConverter : ExpandableObjectConverter {
		public override bool CanConvertTo (ITypeDescriptorContext context, Type destinationType) {
			if (destinationType == typeof(string) || destinationType == typeof(MultiSet<ColouredDescartesToken>)) {
				return true;
			}

			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Only multiset values going to string are formatted here; any other pair is passed to the
		/// base converter.
		/// </summary>
		public override object ConvertTo (ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			if (destinationType == typeof(string) && value is MultiSet<ColouredDescartesToken>) {
				return Parser.TokensToString(value as MultiSet<ColouredDescartesToken>);
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override bool CanConvertFrom (ITypeDescriptorContext context, Type sourceType) {
			if (sourceType == typeof(string)) {
				return true;
			}

			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom (ITypeDescriptorContext context, CultureInfo culture, object value) {
			// Parsing needs the place's token type, so text is parsed only when the instance being
			// edited is a ColouredPlace with TokenType set; otherwise the base converter handles
			// the value.
			if (value is string && context.Instance is ColouredPlace) {
				ColouredPlace place = context.Instance as ColouredPlace;
				if (place.TokenType != null) {
					return Parser.ParseInitialTokens(place.TokenType, value as string);
				}
			}

			return base.ConvertFrom(context, culture, value);
		}
	}
}
