using System;
using System.Collections.Generic;

namespace PetriNetBase.CPN.Binding
{
    /// <summary>
    /// Provides basic support for visitor pattern - methods on concrete visitor classes are called
    /// during constraint expression tree traversal.
    /// </summary>
    public abstract class EmptyConstraintVisitor : IConstraintVisitor
    {
        public virtual void Visit(ANDConstraint constraint) { }
        public virtual void Visit(ORConstraint constraint) { }
        public virtual void Visit(NegationConstraint constraint) { }
        public virtual void Visit(PresenceConstraint constraint) { }
        public virtual void Visit(RelationConstraint constraint) {; }
        public virtual void Visit(TrueConstraint constraint) {; }
    }

    #region Operators
    /// <summary>
    /// Node representing logical AND.
    /// </summary>
    [Serializable]
    public class ANDConstraint : BooleanConstraint
    {
        /// <inheritdoc/>
        public override ConstraintSatisfaction Eval()
        {
            // Starts at Satisfied, which is the identity for AND. It returns early on the first
            // Impossible child, so later children are not evaluated.
            ConstraintSatisfaction result = ConstraintSatisfaction.Satisfied;
            foreach (Constraint c in ConnectedConstraints)
            {
                result = Constraint.And(result, c.Eval());
                if (result == ConstraintSatisfaction.Impossible) return ConstraintSatisfaction.Impossible;
            }
            return result;
        }

        public override Constraint Clone()
        {
            BooleanConstraint newConstraint = new ANDConstraint();
            foreach (Constraint c in ConnectedConstraints)
            {
                newConstraint.AddConstraint(c.Clone());
            }
            return newConstraint;
        }

        public override void Accept(IConstraintVisitor visitor)
        {
            // Pre-order traversal: the visitor sees this node before its children.
            visitor.Visit(this);
            foreach (Constraint c in ConnectedConstraints)
            {
                c.Accept(visitor);
            }
        }
    }      
        #endregion

    /// <summary>
    /// Node representing constraint containing other constraints.
    /// </summary>
    [Serializable]
    public abstract class BooleanConstraint : Constraint
    {
        /// <summary>
        /// Constraints connected to this boolean constraint - usually child nodes in expression tree.
        /// </summary>
        private List<Constraint> connectedConstraints;

        /// <summary>
        /// Constraints connected to this boolean constraint.
        /// </summary>
        public List<Constraint> ConnectedConstraints
        {
            get
            {
                if (connectedConstraints == null)
                    connectedConstraints = new List<Constraint>();

                return connectedConstraints; 
            }
        }

        /// <summary>
        /// Connects another constraint to this constraint.
        /// </summary>
        /// <param name="constraint"></param>
        public void AddConstraint(Constraint constraint)
        {
            ConnectedConstraints.Add(constraint);
        }
    }

    /// <summary>
    /// Stores information about constant value.
    /// </summary>
    [Serializable]
    public class ConstantValue : SingleValue
    {
        ColouredSingleToken value;
        int intValue;

        public ConstantValue(int val)
        {
            intValue = val;
        }

        public ConstantValue(ColouredSingleToken token)
        {
            this.value = token;
        }

        public override ColouredSingleToken Token
        {
            get { return this.value; }
            // The setter does nothing on purpose, so a constant keeps its token when bindings are
            // assigned.
            set { }
        }

        public override bool HasSet
        {
            get { return true; }
        }

        public override bool IsConstant
        {
            get { return true; }
        }

        public override int IntValue
        {
            get 
            { 
                // A constant built from an int has no token, so Token is null for it. Only
                // IntValue carries the number.
                if (value != null)
                    return value.Value;
                return intValue;
            }
        }

        public override string ToString()
        {
            return "ConstantValue (" + (Token != null ? Token.ValueString : IntValue.ToString()) + ")";
        }
    }

    /// <summary>
    /// Base abstract class for all constraints.
    /// </summary>
    [Serializable]
    public abstract class Constraint
    {
        /// <summary>
        /// Enumeration describing if already constant constraint cannot be satisfied (Impossible),
        /// or if it is satisfied (Satisfied). In other case the constraint may or may not be satisfied (Possible).
        /// </summary>
        public enum ConstraintSatisfaction
        {
            Satisfied,
            Possible,
            Impossible
        }

        protected bool constantSatisfactionSet = false;

        protected ConstraintSatisfaction constantSatisfaction = ConstraintSatisfaction.Impossible;

        protected Constraint()
        {
        }

        /// <summary>
        /// Evaluates constraint.
        /// </summary>
        public abstract ConstraintSatisfaction Eval();

        /// <summary>
        /// Creates new independent instance of this constraint.
        /// </summary>
        public abstract Constraint Clone();

        public abstract void Accept(IConstraintVisitor visitor);

        /// <summary>
        /// Modifies satisfactions as if in goedel's algebra boolean AND is applied, for use
        /// when evaluating constraint expression tree.
        /// </summary>
        /// <param name="s1">Satisfaction 1</param>
        /// <param name="s2">Satisfaction 2</param>
        /// <returns>s1 AND s2 as goedel's algebra boolean expression.</returns>
        public static ConstraintSatisfaction And(ConstraintSatisfaction s1, ConstraintSatisfaction s2)
        {
            // Impossible dominates AND, and Satisfied needs both sides. For example, Possible AND
            // Satisfied gives Possible.
            if (s1 == Constraint.ConstraintSatisfaction.Impossible ||
                            s2 == Constraint.ConstraintSatisfaction.Impossible)
                return Constraint.ConstraintSatisfaction.Impossible;
            else if (s1 == Constraint.ConstraintSatisfaction.Satisfied &&
                            s2 == Constraint.ConstraintSatisfaction.Satisfied)
                return Constraint.ConstraintSatisfaction.Satisfied;
            else
                return Constraint.ConstraintSatisfaction.Possible;
        }

        /// <summary>
        /// Modifies satisfactions as if in goedel's algebra boolean OR is applied, for use
        /// when evaluating constraint expression tree.
        /// </summary>
        /// <param name="s1">Satisfaction 1</param>
        /// <param name="s2">Satisfaction 2</param>
        /// <returns>s1 OR s2 as goedel's algebra boolean expression.</returns>
        public static ConstraintSatisfaction Or(ConstraintSatisfaction s1, ConstraintSatisfaction s2)
        {
            // Satisfied dominates OR, and Impossible needs both sides.
            if (s1 == Constraint.ConstraintSatisfaction.Satisfied ||
                                    s2 == Constraint.ConstraintSatisfaction.Satisfied)
                return Constraint.ConstraintSatisfaction.Satisfied;
            else if (s1 == Constraint.ConstraintSatisfaction.Impossible &&
                                    s2 == Constraint.ConstraintSatisfaction.Impossible)
                return Constraint.ConstraintSatisfaction.Impossible;
            else
                return Constraint.ConstraintSatisfaction.Possible;
        }

        /// <summary>
        /// Modifies satisfactions as if in goedel's algebra boolean negation is applied, for use
        /// when evaluating constraint expression tree.
        /// </summary>
        /// <param name="s">Satisfaction</param>
        /// <returns>not s as goedel's algebra boolean expression.</returns>
        public static ConstraintSatisfaction Neg(ConstraintSatisfaction s)
        {
            switch (s)
            {
                case Constraint.ConstraintSatisfaction.Impossible:
                    return Constraint.ConstraintSatisfaction.Satisfied;
                case Constraint.ConstraintSatisfaction.Satisfied:
                    return Constraint.ConstraintSatisfaction.Impossible;
                // Negating Possible keeps it Possible, because the outcome is still undecided.
                case Constraint.ConstraintSatisfaction.Possible:
                    return Constraint.ConstraintSatisfaction.Possible;
                default:
                    throw new NotImplementedException();
            }
        }

        public static ConstraintSatisfaction BoolToSatisfaction(bool b)
        {
            if (b)
                return ConstraintSatisfaction.Satisfied;
            else
                return ConstraintSatisfaction.Impossible;
        }

        public void SetConstantSatisfactionValue(ConstraintSatisfaction sat)
        {
            constantSatisfactionSet = true;
            this.constantSatisfaction = sat;
        }
    }
}
