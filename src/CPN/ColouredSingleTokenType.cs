/*
 * An integer colour set over the range [MinValue, MaxValue], with optional string aliases for
 * single values. When the type is ordered, values wrap around the range through NormalizeValue.
 * Each instance builds a hidden one-dimensional Descartes type at construction and forwards name
 * and colour changes to it, so the pair stays in step. The type writes itself to PNML as a cyclic
 * enumeration and turns value strings back into numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Drawing;
using PetriNetBase.PNException;

namespace PetriNetBase.CPN
{
    [Serializable()]
    public class ColouredSingleTokenType : AbstractTokenType, IPNMLWriteable
    {
        /// <summary>
        /// The Descartes wrapper is created here, before any name or colour is set, because the
        /// overridden setters write through to it.
        /// </summary>
        public ColouredSingleTokenType(int minValue, int maxValue)
        {
            this.minValue = minValue;
            this.maxValue = maxValue;
            CreateDescartesType();
        }

#region Descartes
        private void CreateDescartesType()
        {
            descartesType = new ColouredDescartesTokenType();
            descartesType.AddDimension(this);
            descartesType.Hidden = true;
        }

        private ColouredDescartesTokenType descartesType;

        public ColouredDescartesTokenType DescartesType
        {
            get
            {
                return this.descartesType;
            }
        }

#endregion

        private int minValue;
        public int MaxValue
        {
            get { return this.maxValue; }
            // The two bound setters keep MaxValue at or above MinValue, so ValueIntervalLength
            // stays at least 1 for changes made through them.
            set 
            {
                if (value < this.minValue) throw new ArgumentOutOfRangeException();
                this.maxValue = value; 
            }
        }

        private int maxValue;
        public int MinValue
        {
            get { return this.minValue; }
            set 
            {
                if (value > this.maxValue) throw new ArgumentOutOfRangeException();
                this.minValue = value; 
            }
        }

        /// <summary>
        /// Number of values in the range. For example, min 1 and max 5 gives 5.
        /// </summary>
        public int ValueIntervalLength
        {
            get { return this.maxValue - this.minValue + 1; }
        }

        /// <summary>
        /// Maps a value to its display name. It stays null until the first alias is set.
        /// </summary>
        private Dictionary<int, string> valueAliases;

        private bool ordered = true;
        public bool Ordered
        {
            get {return this.ordered;}
            set {this.ordered = value;}
        }

        public int this[string str]
        {
            get
            {
                // Returns -1 when no alias matches, also when no alias was ever set. That can be
                // confused with a real value of -1.
                foreach (KeyValuePair<int, string> p in valueAliases ?? new Dictionary<int, string>())
                {
                    if (p.Value == str)
                        return p.Key;
                }
                return -1;
            }
        }

        /// <summary>
        /// Normalizes given value given amount of values representible with this token and maximum and minimum values.
        /// </summary>
        /// <param name="value">Value to be normalized</param>
        /// <returns>Value normalized so it is in interval [MinValue,MaxValue].</returns>
        public int NormalizeValue(int value)
        { 
            // C# % keeps the sign of the dividend, so a value below min is first raised by whole
            // cycles. Trace with min 1, max 5, length 5: for 7, (7-1)%5+1 gives 2. For -3, the
            // first step adds (1+4/5)*5 = 5 to give 2, which then stays 2.
            if (value - minValue < 0) value += ((1 + (minValue - value) / ValueIntervalLength) * ValueIntervalLength);
            value = (value - minValue) % ValueIntervalLength + minValue;
            return value;
        }

        /// <summary>
        /// Reading an ordered type wraps the index. Reading an unordered type with an out-of-range
        /// index gives "error". Otherwise the alias is returned, or the number as text when there
        /// is none. Setting stores an alias only for an in-range index after wrapping, and silently
        /// ignores anything else.
        /// </summary>
        public string this[int idx]
        {
            get 
            {
                if (ordered)
                    idx = NormalizeValue(idx); 
                if(!ordered)
                    if (idx < minValue || idx > maxValue) return "error";

                if (valueAliases == null)
                {
                    return idx.ToString();
                }
                else
                {
                    if (valueAliases.ContainsKey(idx))
                        return valueAliases[idx];
                    else
                        return idx.ToString();
                }
            }

            set 
            {
                if (ordered)
                    idx = NormalizeValue(idx); 
                if (idx >= minValue && idx <= maxValue)
                {   
                    if (valueAliases == null) valueAliases = new Dictionary<int,string>();
                    if (valueAliases.ContainsKey(idx))
                        valueAliases[idx] = value; 
                    else
                        valueAliases.Add(idx, value);
                }
            }
        }

        public override string ToString()
        {
            return LongName;
        }

        /// <summary>
        /// Equality compares the names, the bounds and the order flag, but not the aliases or the
        /// colour. The hash uses only the long name and the bounds, which keeps equal types hashing
        /// alike.
        /// </summary>
        public override bool Equals(object obj)
        {
            ColouredSingleTokenType type = obj as ColouredSingleTokenType;
            if (type == null) return false;
            
            if(type.ShortName == this.ShortName &&
                type.LongName == this.LongName &&
                type.MinValue == this.MinValue &&
                type.MaxValue == this.MaxValue &&
                type.Ordered == this.Ordered) 
                return true;
            return false;
        }

        public override int GetHashCode()
        {
            return (((this.LongName.GetHashCode() + 31) * this.MaxValue.GetHashCode() + 31) * this.MinValue.GetHashCode());
        }

        /// <summary>
        /// Enumerates full domain of this type. Mind the intervals.
        /// </summary>
        /// <returns>Full domain of this type.</returns>
        public IEnumerable<ColouredSingleToken> GetFullDomain()
        {
            // Lazily yields a new token for each value in the range. These values are already in
            // range, so the token's normalisation leaves them unchanged.
            for (int i = MinValue; i <= MaxValue; i++)
            {
                yield return new ColouredSingleToken(this, i);
            }
        }

        /// <summary>
        /// The long name, the short name and the colour setters also update the hidden Descartes
        /// type.
        /// </summary>
        public override string LongName
        {
            get
            {
                return base.LongName;
            }
            set
            {
                base.LongName = value;
                descartesType.LongName = value;
            }
        }

        public override string ShortName
        {
            get
            {
                return base.ShortName;
            }
            set
            {
                base.ShortName = value;
                descartesType.ShortName = value;
            }
        }

        public override Color Color
        {
            get
            {
                return base.Color;
            }
            set
            {
                base.Color = value;
                descartesType.Color = value;
            }
        }

        /// <summary>
        /// Writes PNML definition of this type.
        /// </summary>
        /// <param name="writer">XmlWriter to be used.</param>
        public void WritePNML(XmlWriter writer)
        {
            // Writes a namedsort keyed by the short name. Each value becomes an feconstant with
            // its number as id and its alias or number as name. The colour and the order flag go
            // into the tool-specific section.
            writer.WriteStartElement("namedsort");
            writer.WriteAttributeString("id", ShortName);
            writer.WriteAttributeString("name", LongName);

            writer.WriteStartElement("cyclicenumeration");
            for (int i = MinValue; i <= MaxValue; i++)
            {
                writer.WriteStartElement("feconstant");
                writer.WriteAttributeString("id", i.ToString());
                writer.WriteAttributeString("name", this[i]);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            XmlHelper.WriteToolspecificStart(writer);
            writer.WriteStartElement("graphics");
            writer.WriteStartElement("fill");
            writer.WriteAttributeString("color",ColorTranslator.ToHtml(Color));
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("order");
            writer.WriteAttributeString("ordered", Ordered.ToString());
            writer.WriteEndElement();

            XmlHelper.WriteToolspecificEnd(writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// This usersort declaration is what ColouredPlace reads back to find the type by its short
        /// name.
        /// </summary>
        public void WritePNMLReference(XmlWriter writer)
        {
            writer.WriteStartElement("usersort");
            writer.WriteAttributeString("declaration", ShortName);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Gets value of this type given its string representation.
        /// </summary>
        /// <param name="valstr">Value string</param>
        /// <returns>Integer value of given value string.</returns>
        public int GetValueOfValueString(string valstr)
        {
            try
            {
                // A value string with no matching alias is read as a number of the range, the way
                // WritePNML writes an unaliased value. Anything else reaches the catch.
                var result = from x in valueAliases ?? new Dictionary<int, string>()
                             where x.Value == valstr
                             select x.Key;
                if (result.Any())
                    return result.First();
                int value = int.Parse(valstr);
                if (value < MinValue || value > MaxValue)
                    throw new ArgumentOutOfRangeException("valstr");
                return value;
            }
            catch
            {
                // A failed int.Parse and an out-of-range number both end here, so callers see one
                // exception type for any value string that cannot be matched.
                throw new PNInvalidArgumentException(-1, string.Format("Unable to find value {0} in token type {1}.", valstr, LongName));
            }
        }
    }
}
