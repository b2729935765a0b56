/*
 * Holds one SingleValue slot per dimension of a Descartes token type and assembles their tokens
 * into one ColouredDescartesToken on demand. Slots start null and are filled through the indexer.
 */
using System;

namespace PetriNetBase.CPN.Binding
{
    [Serializable()]
    public class MultiValue
    {
        private SingleValue[] values;
        private ColouredDescartesTokenType type;

        public MultiValue(int dimension)
        {
            values = new SingleValue[dimension];
        }

        public MultiValue(ColouredDescartesTokenType type)
        {
            this.type = type;
            values = new SingleValue[type.Dimension];
        }

        public SingleValue this[int idx]
        {
            get
            {
                return values[idx];
            }

            set
            {
                values[idx] = value;
            }
        }

        public int SingleValueCount
        {
            get
            {
                return values.Length;
            }
        }

        /// <summary>
        /// Builds a new token on every read. It needs an instance made with the type constructor,
        /// because the loop reads type.Dimension. It also needs every slot set, because it reads
        /// each slot's Token.
        /// </summary>
        public ColouredDescartesToken Token
        {
            get
            {
                ColouredDescartesToken descToken = new ColouredDescartesToken(type);
                for (int i = 0; i < type.Dimension; i++)
                {
                    descToken[i] = values[i].Token;
                }
                return descToken;
            }
        }

        public ColouredDescartesTokenType TokenType
        {
            get { return type; }
        }
    }
}
