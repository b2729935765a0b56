using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using PetriNetBase.CPN;
using PetriNetBase.CPN.Binding;
using PetriNetBase.PNException;

namespace PetriNetBase
{
    /// <summary>
    /// An arc of a coloured net. Its expression, such as "x", "2`x", "[x,succ y]" or
    /// "1`[2,3]++[x,y]", is parsed into one MultiValue per token it stands for, built on the token
    /// type of its place: the source of an input arc, the target of an output arc.
    /// </summary>
    [Serializable]
    public class ColouredEdge : Edge
    {
        private string arcExpression;

        /// <summary>
        /// Null until the expression can be parsed against a typed place.
        /// </summary>
        private List<MultiValue> arcExpressionValues;

        public ColouredEdge(PetriNet containingNet)
            : base(containingNet)
        {
        }

        public ColouredEdge(PetriNet containingNet, XmlNode xmlnode, Dictionary<string, Node> idDict)
            : base(containingNet, xmlnode, idDict)
        {
            XmlNode textNode = xmlnode.SelectSingleNode("hlinscription/text");
            if (textNode != null)
            {
                ArcExpression = textNode.InnerText;
            }
        }

        /// <summary>
        /// Setting an expression that does not parse throws PNSyntaxErrorException and keeps the
        /// old one.
        /// </summary>
        [Category("Coloured net"),
        DisplayName("Arc expression"),
        Description("Tokens the arc takes or gives, e.g. 2`x++[y,succ z].")]
        public string ArcExpression
        {
            get { return arcExpression; }
            set
            {
                List<MultiValue> values = Parse(value);
                arcExpression = value;
                arcExpressionValues = values;
            }
        }

        [Browsable(false)]
        public List<MultiValue> ArcExpressionValues
        {
            get
            {
                if (arcExpressionValues == null)
                {
                    arcExpressionValues = Parse(arcExpression);
                }
                return arcExpressionValues ?? new List<MultiValue>();
            }
        }

        /// <summary>
        /// One constraint per token the input arc takes from its place.
        /// </summary>
        public List<PresenceConstraint> GetPresenceConstraints()
        {
            List<PresenceConstraint> constraints = new List<PresenceConstraint>();
            foreach (MultiValue value in ArcExpressionValues)
            {
                constraints.Add(new PresenceConstraint(value, PlaceEnd));
            }
            return constraints;
        }

        private ColouredPlace PlaceEnd
        {
            get
            {
                if (Source == null || Target == null)
                    return null;
                return (Source is PlaceNode ? RealSource : RealTarget) as ColouredPlace;
            }
        }

        /// <summary>
        /// Returns null while the place or its token type is unknown.
        /// </summary>
        private List<MultiValue> Parse(string expression)
        {
            ColouredPlace place = PlaceEnd;
            if (place == null || place.TokenType == null)
                return null;

            List<MultiValue> values = new List<MultiValue>();
            if (expression == null)
                return values;

            ColouredDescartesTokenType type = place.TokenType;
            List<Variable> variables = ContainingNet.ColouredNetData.Variables;
            foreach (string term in expression.Split(Parser.arcExpressionDelimiters, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = term.Split(Parser.multiplicitySeparator, 2);
                int multiplicity = 1;
                if (parts.Length == 2 && !Int32.TryParse(parts[0].Trim(), out multiplicity))
                {
                    throw SyntaxError(expression, "the multiplicity " + parts[0].Trim() + " is not a number");
                }

                string[] components = Parser.RemoveDescartesBrackets(parts[parts.Length - 1]).Split(Parser.descartesSeparator);
                if (components.Length != type.Dimension)
                {
                    throw SyntaxError(expression, String.Format("{0} has {1} component(s) but the colour set {2} has {3}",
                        term.Trim(), components.Length, type.LongName, type.Dimension));
                }

                MultiValue value = new MultiValue(type);
                for (int i = 0; i < components.Length; i++)
                {
                    value[i] = ParseSingleValue(components[i].Trim(), type[i], variables, expression);
                }
                for (int i = 0; i < multiplicity; i++)
                {
                    values.Add(value);
                }
            }
            return values;
        }

        /// <summary>
        /// A variable of the net, "succ" of one, or a constant of the component's colour set.
        /// </summary>
        private static SingleValue ParseSingleValue(string text, ColouredSingleTokenType type, List<Variable> variables, string expression)
        {
            SingleValue value = Parser.FindVariableOrOperationByName(text, variables);
            SingleValue inner = value;
            while (inner is OperationResult)
            {
                inner = (inner as OperationResult).InsideValue;
            }

            if (inner != null)
            {
                if (!(inner as Variable).Type.Equals(type))
                {
                    throw SyntaxError(expression, String.Format("the variable {0} is not of the colour set {1}", inner, type.LongName));
                }
                return value;
            }

            // Otherwise a number of the colour set's range, or one of its value names.
            int number;
            bool inRange = Int32.TryParse(text, out number) && number >= type.MinValue && number <= type.MaxValue;
            try
            {
                SingleValue constant = Parser.FindConstantValue(text, type);
                if (inRange || constant.Token.ValueString == text)
                    return constant;
            }
            catch (PetriNetException)
            {
                // The text is neither a value name nor a number of the colour set's range.
            }
            throw SyntaxError(expression, text + " is neither a variable nor a value of " + type.LongName);
        }

        private static PNSyntaxErrorException SyntaxError(string expression, string reason)
        {
            return new PNSyntaxErrorException((int)PNSyntaxErrorException.Reasons.ArcInscriptionSyntaxError,
                String.Format("Syntax error in arc expression {0}: {1}.", expression, reason));
        }

        /// <summary>
        /// Parses the expression again, against the place's current token type and the net's
        /// current variables.
        /// </summary>
        public override void Reset()
        {
            arcExpressionValues = Parse(arcExpression);
        }

        public override Element Clone(PetriNet containingNet)
        {
            ColouredEdge copy = new ColouredEdge(containingNet);
            copy.CopyAttributesFromOtherEdge(this);
            copy.Points = new List<Point>(Points);
            copy.arcExpression = arcExpression;
            return copy;
        }

        /// <summary>
        /// The expression is drawn where an arc's weight goes, at the middle of its first section.
        /// </summary>
        public override void Draw(GraphicsAdapter g, AppMode appMode, List<TransitionNode> EnabledTransitions)
        {
            base.Draw(g, appMode, EnabledTransitions);
            if (String.IsNullOrEmpty(arcExpression))
                return;

            List<Point> linePoints = GetPointsForDrawing();
            using (Font font = new Font("Arial", 8))
            using (SolidBrush brush = new SolidBrush(BorderColor))
            using (StringFormat stringFormat = new StringFormat())
            {
                stringFormat.Alignment = StringAlignment.Center;
                stringFormat.LineAlignment = StringAlignment.Center;
                g.DrawString(arcExpression, font, brush, GeometryHelper.HalfOfSection(linePoints[0], linePoints[1]), stringFormat);
            }
        }

        /// <summary>
        /// Writes the arc as Edge does, with the expression in hlinscription.
        /// </summary>
        public override void WritePNML(XmlWriter writer)
        {
            XmlDocument document = new XmlDocument();
            using (XmlWriter arcWriter = document.CreateNavigator().AppendChild())
            {
                base.WritePNML(arcWriter);
            }
            XmlElement inscription = document.CreateElement("hlinscription");
            inscription.AppendChild(document.CreateElement("text")).InnerText = arcExpression ?? "";
            document.DocumentElement.AppendChild(inscription);
            document.DocumentElement.WriteTo(writer);
        }
    }
}
