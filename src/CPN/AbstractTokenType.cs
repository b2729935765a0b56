/*
 * Base for token types holding a long name, a short name and a display color, each overridable by
 * subclasses. The color starts as red and both names start as null. ToString returns LongName, so
 * it returns null until a long name is set.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;

namespace PetriNetBase.CPN
{
    [Serializable]
    public abstract class AbstractTokenType
    {
        private Color color = Color.Red;

        private string longName;

        private string shortName;

        public virtual string LongName
        {
            get
            {
                return this.longName;
            }

            set
            {
                this.longName = value;
            }
        }

        public virtual string ShortName
        {
            get
            {
                return this.shortName;
            }

            set
            {
                this.shortName = value;
            }
        }

        public virtual Color Color
        {
            get
            {
                return this.color;
            }
            set
            {
                this.color = value;
            }
        }

        public override string ToString()
        {
            return this.LongName;
        }
    }
}
