/*
 * Describes a product colour set as an ordered list of single-colour types, with Dimension being
 * their count. It can list every tuple token in the set, build a display string, and write itself
 * to PNML as a named product sort that carries a tool-specific fill colour. A hidden type writes
 * nothing as a declaration but can still be referenced. Equality needs matching names and equal
 * component types in the same order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace PetriNetBase.CPN
{
    [Serializable]
    public class ColouredDescartesTokenType : AbstractTokenType, IPNMLWriteable
    {
        public int Dimension
        {
            get
            {
                return types.Count;
            }
        }

        private bool hidden = false;
        public bool Hidden
        {
            get
            {
                return hidden;
            }
            set
            {
                hidden = value;
            }
        }

        /// <summary>
        /// The list order is the component order: token slot i and GetFullDomain position i both
        /// refer to types[i].
        /// </summary>
        private IList<ColouredSingleTokenType> types = new List<ColouredSingleTokenType>();

        public ColouredDescartesTokenType()
        {
        }

        public void AddDimension(ColouredSingleTokenType cstt)
        {
            types.Add(cstt);
        }
        public void RemoveDimension(int index)
        {
            types.RemoveAt(index);
        }
        public void ClearTypes()
        {
            types.Clear();
        }
        public void InsertDimension(int index, ColouredSingleTokenType cstt)
        {
            types.Insert(index, cstt);
        }

        public ColouredSingleTokenType this[int idx]
        {
            get
            {
                return types[idx];
            }
        }

        /// <summary>
        /// For a type named P with components named A and B, this gives "P: A × B".
        /// </summary>
        public string GUIStringRepresentation
        {
            get
            {
                string result = LongName + ": ";
                for (int i = 0; i < Dimension; i++)
                {
                    result += this[i].LongName;
                    if (i < Dimension - 1)
                    {
                        result += " × ";
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Enumerates lazily like an odometer, with one counter per dimension and the last
        /// dimension changing fastest. Each component value is its counter plus that component's
        /// MinValue. For interval lengths 2 and 3 with MinValue 0, it yields (0,0), (0,1), (0,2),
        /// (1,0), (1,1), (1,2): six new token objects. With zero dimensions, exactly one empty
        /// token is yielded.
        /// </summary>
        public IEnumerable<ColouredDescartesToken> GetFullDomain()
        {
            int[] counter;
            int[] cards;

            counter = new int[Dimension];
            cards = new int[Dimension];

            for (int i = 0; i < Dimension; i++)
            {
                cards[i] = this[i].ValueIntervalLength;
                counter[i] = 0;
            }

            while (true)
            {
                ColouredDescartesToken result = new ColouredDescartesToken(this);
                for (int i = 0; i < Dimension; i++)
                {
                    result[i] = new ColouredSingleToken(this[i], counter[i] + this[i].MinValue);
                }

                yield return result;

                int j;
                // Increments the rightmost counter. A counter that reaches its interval length
                // resets to 0 and carries into the dimension to its left.
                for (j = Dimension - 1; j >= 0; j--)
                {
                    (counter[j])++;
                    if (counter[j] < cards[j])
                    {
                        break;
                    }
                    counter[j] = 0;
                }

                // j drops below zero only when every counter has wrapped, which means all
                // combinations have been produced.
                if (j < 0)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Writes a namedsort whose productsort holds one reference per component, in list order,
        /// followed by tool-specific graphics giving the fill colour as an HTML colour string. The
        /// first WriteEndElement closes productsort, the next two close fill and graphics, and the
        /// last closes namedsort. Dropping or reordering any of them breaks the nesting.
        /// </summary>
        public void WritePNML(XmlWriter writer)
        {
            if (Hidden)
            {
                return;
            }

            writer.WriteStartElement("namedsort");
            writer.WriteAttributeString("id", ShortName);
            writer.WriteAttributeString("name", LongName);
            writer.WriteStartElement("productsort");
            foreach (ColouredSingleTokenType cstt in types)
            {
                cstt.WritePNMLReference(writer);
            }
            writer.WriteEndElement();
            XmlHelper.WriteToolspecificStart(writer);
            writer.WriteStartElement("graphics");
            writer.WriteStartElement("fill");
            writer.WriteAttributeString("color", ColorTranslator.ToHtml(Color));
            writer.WriteEndElement();
            writer.WriteEndElement();
            XmlHelper.WriteToolspecificEnd(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Refers to the sort by ShortName in a usersort declaration attribute. This reference is
        /// written even when the type is Hidden.
        /// </summary>
        public void WritePNMLReference(XmlWriter writer)
        {
            writer.WriteStartElement("usersort");
            writer.WriteAttributeString("declaration", ShortName);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Checks reference identity first as a shortcut, then ShortName, LongName and Dimension,
        /// and finally each component type in order.
        /// </summary>
        public override bool Equals(object obj)
        {
            ColouredDescartesTokenType cdtt = obj as ColouredDescartesTokenType;

            if (cdtt == null)
            {
                return false;
            }

            if (cdtt == this)
            {
                return true;
            }

            if (cdtt.ShortName != ShortName ||
                cdtt.LongName != LongName ||
                cdtt.Dimension != Dimension)
            {
                return false;
            }

            for (int i = 0; i < Dimension; i++)
            {
                if (!this[i].Equals(cdtt[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Hashes only the component types, not the names. Objects that Equals accepts still hash
        /// alike because their components are equal. A type with zero dimensions hashes to 1.
        /// </summary>
        public override int GetHashCode()
        {
            int result = 1;
            for (int i = 0; i < Dimension; i++)
            {
                result *= this[i].GetHashCode();
                result += 31;
            }

            return result;
        }
    }
}
