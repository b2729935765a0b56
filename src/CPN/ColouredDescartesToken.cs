/*
 * Represents one tuple token of a product colour set, holding one single-colour component per
 * dimension of its ColouredDescartesTokenType. The component array is sized from the type's
 * Dimension when the token is built, and its slots are null until filled through the indexer.
 * GetFullDomain fills every slot this way. Equality and hashing look at the type and then each
 * slot in order, and both accept null components.
 */
using System;
using System.Linq;
using System.Text;

using PetriNetBase.CPN.Binding;

namespace PetriNetBase.CPN
{
    [Serializable]
    public class ColouredDescartesToken
    {
        private ColouredSingleToken[] subTokens;
        private ColouredDescartesTokenType type;

        public ColouredDescartesToken(ColouredDescartesTokenType type)
        {
            this.type = type;
            // The array length is fixed at the type's Dimension at this moment, and every slot
            // starts out null.
            subTokens = new ColouredSingleToken[type.Dimension];
        }

        public ColouredSingleToken this[int idx]
        {
            get
            {
                return subTokens[idx];
            }
            set
            {
                subTokens[idx] = value;
            }
        }

        public override string ToString()
        {
            return "[" + String.Join(",", subTokens.ToList<ColouredSingleToken>()) + "]";
        }

        /// <summary>
        /// Uses Parser brackets only when there is more than one component, so a one-dimensional
        /// token prints as its bare component value. With two components a and b, the result is the
        /// opening bracket, a, the first character of descartesSeparator, b, then the closing
        /// bracket. An empty slot prints as "null".
        /// </summary>
        public string ValueString
        {
            get
            {
                if (TokenType == null)
                {
                    return "missing type";
                }

                int dim = TokenType.Dimension;

                StringBuilder result = new StringBuilder();

                if (dim > 1)
                {
                    result.Append(Parser.descartesBracketOpening);
                }

                for (int i = 0; i < dim; i++)
                {
                    if (this[i] == null)
                    {
                        result.Append("null");
                    }
                    else
                    {
                        result.Append(this[i].ValueString);
                    }
                    if (i < dim - 1)
                    {
                        result.Append(Parser.descartesSeparator[0]);
                    }
                }

                if (dim > 1)
                {
                    result.Append(Parser.descartesBracketClosing);
                }

                return result.ToString();
            }
        }

        public ColouredDescartesTokenType TokenType { get { return type; } }

        /// <summary>
        /// Two tokens are equal only if their types are equal and every position matches, where a
        /// null slot matches only another null slot.
        /// </summary>
        public override bool Equals(object obj)
        {
            ColouredDescartesToken other = obj as ColouredDescartesToken;

            if (other == null)
            {
                return false;
            }

            if (!TokenType.Equals(other.TokenType))
            {
                return false;
            }

            for (int i = 0; i < TokenType.Dimension; i++)
            {
                if (this[i] == null)
                {
                    if (other[i] != null)
                    {
                        return false;
                    }
                }
                else if (!this[i].Equals(other[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Each position adds 17, and each non-null component then multiplies the running value by
        /// its hash. A null slot therefore still shifts the result, so the same values in different
        /// positions usually hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            int result = TokenType.GetHashCode();
            for (int i = 0; i < TokenType.Dimension; i++)
            {
                result += 17;
                if (this[i] != null)
                {
                    result *= this[i].GetHashCode();
                }
            }
            return result;
        }
    }
}
