using System;
using System.Collections.Generic;

namespace PetriNetBase.CPN
{
    /// <summary>
    /// A single-dimension coloured token with a value from its type's range. Disposed instances go
    /// into a shared static pool for reuse, which is not thread-safe.
    /// </summary>
    [Serializable()]
    public class ColouredSingleToken : IDisposable
    {
        /// <summary>
        /// Maximum number of disposed instances kept in the pool.
        /// </summary>
        public static int StackMaxSize { get; set; }

        static ColouredSingleToken()
        {
            oldInsts = new Stack<ColouredSingleToken>();
            rand = new Random();
            StackMaxSize = 50;
        }

        private static Stack<ColouredSingleToken> oldInsts;
        /// <summary>
        /// Returns instance of ColouredSingleToken with given parameters. 
        /// Previously Dispose()'d instances are kept in a pool so create
        /// new instance of ColouredSingleToken only if it's certainly necessary.
        /// </summary>
        /// <param name="type">Token type</param>
        /// <param name="value">Token value</param>
        /// <returns>Instance of ColouredSingleToken with given type and value.</returns>
        public static ColouredSingleToken GetInstance(ColouredSingleTokenType type, int value)
        {
            if (oldInsts.Count == 0)
            {
                // Both new and pooled instances go through the Value setter, which normalises
                // ordered values.
                return new ColouredSingleToken(type, value);
            }
            else
            {
                ColouredSingleToken newInst = oldInsts.Pop();
                newInst.type = type;
                newInst.Value = value;
                return newInst;
            }
        }

        /// <summary>
        /// Puts instance into memory pool for later use via GetInstance.
        /// </summary>
        /// <param name="instance"></param>
        private static void PushInstance(ColouredSingleToken instance)
        {
            // The pool holds at most StackMaxSize instances. A pooled instance has a null type and
            // value -1 until it is reused, so an instance disposed twice goes in only once.
            if (oldInsts.Count < StackMaxSize && instance.type != null)
            {
                instance.type = null;
                instance.value = -1;
                oldInsts.Push(instance);
            }
        }

        private ColouredSingleToken() {}

        public ColouredSingleToken(ColouredSingleTokenType type, int value)
        {
            this.type = type;
            this.Value = value;
        }

        public ColouredSingleToken(ColouredSingleTokenType type)
        {
            this.type = type;
            this.value = RandomValue();
        }

        private int RandomValue()
        {
            // Random.Next excludes its upper bound, so it is given MaxValue + 1 and every value of
            // the range can be chosen.
            return rand.Next(this.type.MinValue, this.type.MaxValue + 1);
        }

        private static Random rand;

        private ColouredSingleTokenType type;
        public ColouredSingleTokenType TokenType
        {
            get { return this.type; }
        }

        private int value;
        public int Value
        {
            get { return this.value; }
            set 
            {
                // Ordered types wrap out-of-range values cyclically into the range. Unordered
                // types store any integer unchanged.
                if (this.type.Ordered)
                {
                    this.value = type.NormalizeValue(value);
                }
                else
                {
                    this.value = value; 
                }
            }
        }

        public string ValueString
        {
            get
            {
                if (TokenType == null) return "N/A";
                return TokenType[Value];
            }
        }

        public void SetValueString(string valstr)
        {
            this.Value = TokenType.GetValueOfValueString(valstr);
        }

        public ColouredSingleToken CloneToken()
        {
            // The clone shares the type instance and copies the raw value without normalising it.
            return new ColouredSingleToken() { type = this.type, value = this.value };
        }

        public override bool Equals(object obj)
        {
            ColouredSingleToken token = obj as ColouredSingleToken;
            if (token == null) return false;

            if (token.Value == this.Value &&
                token.TokenType.Equals(this.TokenType))
                return true;
            return false;
        }

        public override int GetHashCode()
        {
            // Equal tokens need equal hash codes, so the hash depends only on the value and on the
            // type's own hash.
            return this.Value.GetHashCode() * TokenType.GetHashCode();
        }

        /// <summary>
        /// Gets successor of this token
        /// </summary>
        /// <returns>Successor token</returns>
        public ColouredSingleToken Successor()
        {
            ColouredSingleToken result = this.CloneToken();
            // On an ordered type the successor wraps through normalisation. For range 0..3, the
            // successor of 3 is 0. On an unordered type the clone keeps the same value.
            if (this.TokenType.Ordered)
                result.Value += 1;

            return result;
        }

        /// <summary>
        /// Gets predecessor of this token
        /// </summary>
        /// <returns>Predecessor token</returns>
        public ColouredSingleToken Predecessor()
        {
            ColouredSingleToken result = this.CloneToken();
            if (this.TokenType.Ordered)
                result.Value -= 1;

            return result;
        }

        public void Dispose()
        {
            // Dispose returns the token to the pool, where it will be reused. Do not keep a
            // reference to it after disposing.
            PushInstance(this);
        }
    }
}
