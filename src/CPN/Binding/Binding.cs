using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Xml;
using PetriNetBase.PNException;

namespace PetriNetBase.CPN.Binding {
    /// <summary>
    /// Stores relation between SingleValues and their sets. Used when caunting binding for firing transitions.
    /// </summary>
    [Serializable]
    public class GlobalBinding {
        private List<ValueTokenPair> bindings = new List<ValueTokenPair>();

        /// <summary>
        /// Add value bound to token to current binding.
        /// </summary>
        /// <param name="pair"></param>
        public void AddValueTokenPair(ValueTokenPair pair) {
            bindings.Add(pair);
        }

        /// <summary>
        /// Returns bined token for given value
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public ColouredSingleToken GetBindedToken(SingleValue val) {
            // Comparison is by reference, so only the exact SingleValue instance that was added
            // matches; the first pair added for that instance wins, and null is returned when the
            // value was never bound.
            ValueTokenPair pair = bindings.Find(x => x.Value == val);
            return pair != null ? pair.TokenValue : null;
        }

        /// <summary>
        /// Returns a copy of the pair list, so adding to or removing from the array does not change
        /// this binding.
        /// </summary>
        public ValueTokenPair[] GetAllBinding() {
            return bindings.ToArray();
        }

        /// <summary>
        /// Lists only pairs whose value is a Variable, as "name=value" joined by ", " (for example
        /// "x=1, y=2"); constants and operation results are skipped, and an empty binding gives an
        /// empty string.
        /// </summary>
        public string VariableValueString {
            get {
                StringBuilder sb = new StringBuilder();
                bool first = true;
                foreach (ValueTokenPair v in bindings) {
                    // The first flag is changed only inside this branch, so skipped non-variable
                    // pairs never produce a leading or doubled separator.
                    if (v.Value is Variable) {
                        if (!first) { sb.Append(", "); } else { first = false; }
                        Variable var = v.Value as Variable;
                        sb.AppendFormat("{0}={1}", var.Name, v.TokenValue.ValueString);
                    }
                }
                return sb.ToString();
            }
        }

        public override string ToString() {
            return VariableValueString;
        }

    }

    /// <summary>
    /// Constraint that has to be NOT satisfied to transition to be enabled.
    /// </summary>
    [Serializable]
    public class NegationConstraint : Constraint {
        /// <summary>
        /// Constraint to be negated.
        /// </summary>
        private Constraint negatedConstraint;

        public NegationConstraint(Constraint negatedConstraint) {
            this.negatedConstraint = negatedConstraint;
        }

        /// <summary>
        /// The inner result goes through Constraint.Neg instead of a plain boolean flip, because
        /// the result has more than two states and an undecided result has to stay undecided.
        /// </summary>
        public override Constraint.ConstraintSatisfaction Eval() {
            ConstraintSatisfaction res = negatedConstraint.Eval();
            return Constraint.Neg(res);
        }

        /// <summary>
        /// Deep clone: the negated subtree is cloned as well, so the copy shares no constraint
        /// nodes with the original.
        /// </summary>
        public override Constraint Clone() {
            return new NegationConstraint(negatedConstraint.Clone());
        }

        /// <summary>
        /// Pre-order traversal: the visitor sees the negation before the constraint it wraps.
        /// </summary>
        public override void Accept(IConstraintVisitor visitor) {
            visitor.Visit(this);
            negatedConstraint.Accept(visitor);
        }


        public Constraint NegatedConstraint {
            get { return negatedConstraint; }
        }
    }

    /// <summary>
    /// Value that is counted with token operations.
    /// </summary>
    [Serializable]
    public class OperationResult : SingleValue{
        /// <summary>
        /// Value to be counted.
        /// </summary>
        private SingleValue val;
        /// <summary>
        /// Operation that should be done.
        /// </summary>
        private TokenOperations operation;

        public OperationResult(SingleValue value, TokenOperations operation) {
            this.val = value;
            this.operation = operation;
        }

        /// <summary>
        /// This always reports true, even when the wrapped value is a Variable; whether a value is
        /// known is reported by HasSet, not by this flag.
        /// </summary>
        public override bool IsConstant {
            get { return true; }
        }

        public override bool HasSet {
            get { return val.HasSet; }
        }

        public SingleValue InsideValue {
            get { return val; }
        }

        /// <summary>
        /// Successor is applied on every read, so each get can return a new token; a null inner
        /// token gives null instead of an exception.
        /// </summary>
        public override ColouredSingleToken Token {
            get {
                if (val.Token != null) {
                    switch (operation) {
                        case TokenOperations.Successor:
                            return val.Token.Successor();
                        default:
                            return val.Token;
                    }
                } else {
                    return null;
                }
            }
            // The setter stores the predecessor of the incoming token in the inner value, so the
            // getter's Successor reads back the token as assigned; null unbinds the inner value.
            set {
                switch (operation) {
                    case TokenOperations.Successor:
                        val.Token = value == null ? null : value.Predecessor();
                        break;
                    default:
                        val.Token = value;
                        break;
                }
            }
        }

        /// <summary>
        /// The successor token is created only to read its number and is disposed at once. The
        /// inner value must already have a token here; no null check is made.
        /// </summary>
        public override int IntValue {
            get {
                switch(operation) {
                    case TokenOperations.Successor:
                        ColouredSingleToken succToken = val.Token.Successor();
                        int res = succToken.Value;
                        succToken.Dispose();
                        return res;
                    default:
                        return val.IntValue;
                }
            }
        }
    }
    
    /// <summary>
    /// OR boolean operation. Only one constraint has to be satisfied.
    /// </summary>
    [Serializable]
    public class ORConstraint : BooleanConstraint {
        /// <summary>
        /// The loop starts from Impossible, which leaves the result unchanged under OR, so an empty
        /// OR evaluates to Impossible. It stops at the first Satisfied child because nothing can
        /// change that result.
        /// </summary>
        public override ConstraintSatisfaction Eval() {
            ConstraintSatisfaction res = ConstraintSatisfaction.Impossible;
            foreach (Constraint constraint in ConnectedConstraints) {
                res = Or(res, constraint.Eval());
                if (res == ConstraintSatisfaction.Satisfied) {
                    break;
                }
            }
            return res;
        }

        /// <summary>
        /// Builds a new OR node with deep-cloned children, keeping the same order as the original.
        /// </summary>
        public override Constraint Clone() {
            BooleanConstraint res = new ORConstraint();
            foreach (Constraint c in ConnectedConstraints) {
                res.AddConstraint(c.Clone());
            }
            return res;
        }

        public override void Accept(IConstraintVisitor visitor) {
            visitor.Visit(this);
            foreach (Constraint constraint in ConnectedConstraints) {
                constraint.Accept(visitor);
            }
        }
    }
    
    /// <summary>
    /// Object that parses string to CPN constraint.
    /// </summary>
    public class Parser {
        /// <summary>
        /// Variables that are defined on transition.
        /// </summary>
        private List<Variable> variables;

        internal Parser(List<Variable> variables) {
            this.variables = variables;
        }

        /// <summary>
        /// Searches for variable with specified name.
        /// </summary>
        /// <param name="variableName">Searched name.</param>
        /// <returns>Returns variable with given name or null.</returns>
        private Variable FindVariableByName(string variableName) {
            return variables.Find(x => x.Name == variableName);
        }

        /// <summary>
        /// Determines if string represents descartes product and if yes then it removes the wrapping descartes brackets.
        /// </summary>
        /// <param name="str">String to parse.</param>
        /// <returns>String</returns>
        public static string RemoveDescartesBrackets(string str) {
            // If only one bracket is present, the call throws, and the string is trimmed before
            // either check is made. For example "[a;b]" becomes "a;b", while "a;b" is returned
            // unchanged.
            str = str.Trim();
            if (!str.StartsWith(descartesBracketOpening) && !str.EndsWith(descartesBracketClosing)) {/* the string does not have the descartes product representation format -> just return it back */
                return str;
            } else {
                if (!str.StartsWith(descartesBracketOpening) || !str.EndsWith(descartesBracketClosing)) {
                    throw new PNSyntaxErrorException((int)PNSyntaxErrorException.Reasons.ArcInscriptionSyntaxError,
                        "Syntax error in input arc expression: " + str + ". Missing bracket(s).");
                }
                str = str.Substring(descartesBracketOpening.Length, str.Length - descartesBracketOpening.Length - descartesBracketClosing.Length);
                return str;
            }
        }

        /// <summary>
        /// Finds variable or operation on variable with specified name in specified Variables.
        /// </summary>
        /// <param name="variableName">Name of searched variable ( can be "var" or "succ var")</param>
        /// <param name="variables">Variables in with we want to search.</param>
        /// <returns>Variable or operation on variable with specified name.</returns>
        public static SingleValue FindVariableOrOperationByName(string variableName, List<Variable> variables) {
            // The "succ " prefix can repeat. For example "succ succ x" becomes
            // Successor(Successor(x)). If the name is unknown, the innermost result is null.
            if (variableName.StartsWith("succ ")) {
                return new OperationResult
                    (Parser.FindVariableOrOperationByName(variableName.Substring("succ ".Length), variables), TokenOperations.Successor);
            } else {
                return variables.Find(x => x.Name == variableName);
            }
        }

        /// <summary>
        /// Finds variable with specified name in specified Variables.
        /// </summary>
        /// <param name="variableName">Name of searched variable.</param>
        /// <param name="variables">Variables in with we want to search.</param>
        /// <returns>Variable with specified name.</returns>
        public static Variable FindVariableByName(string variableName, List<Variable> variables) {
            return variables.Find(x => x.Name == variableName);
        }

        #region Guard expression parsing
        /// <summary>
        /// Parses guard expression to CPN contraint object.
        /// </summary>
        /// <param name="str">String that contain expression.</param>
        /// <returns>Guard contraint object.</returns>
        internal Constraint ParseGuardExpression(string str) {
            // A null or empty guard means the transition has no restriction, so it becomes a
            // constraint that is always satisfied.
            if (str == null || str == "") { return new TrueConstraint(); }
            // The two-character boolean operators are turned into single characters, so the
            // operator scanner only needs to look for '&' and '|'.
            str = str.Replace("&&", "&");
            str = str.Replace("||", "|");
            return ParseGuardExpressionInternal(str);
        }

        /// <summary>
        /// Parses guard expression to CPN contraint object.
        /// </summary>
        /// <param name="str">String that contain expression.</param>
        /// <returns>Guard contraint object.</returns>
        private Constraint ParseGuardExpressionInternal(string str) {
            Constraint res = null;
            str = str.Trim();
            // The string is split at the first outer-level operator, with no operator precedence.
            // For example "a=1 | b=2 & c=3" parses as (a=1) | (b=2 & c=3).
            int operatorIndex = FindBinaryBoolOperatorOnOuterBracketLevel(str);

            if (operatorIndex >= 0) {/* contraint looks like bool_subconstraint1 & bool_subconstraint2 ( & = bool operator ) */
                res = ParseBoolOperator(
                        str[operatorIndex],
                        ParseGuardExpressionInternal(str.Substring(0, operatorIndex)),/* parse subconstraint before operator */
                        ParseGuardExpressionInternal(str.Substring(operatorIndex + 1, str.Length - (operatorIndex + 1)))/* parse subconstraint after operator */
                    );
            } else if (str.Length >= 2 && str[0] == '!') {/* constraint looks like !(negated_subconstraint) (negation) */
                res = ParseNegateOperator(ParseGuardExpressionInternal(str.Substring(1, str.Length - 1)));
            } else if (str.Length >= 2 && str[0] == '(' && str[str.Length-1] == ')') {/* constraint looks like (atomic_constraint) */
                int bracketCounter = 1;/* count brackets */
                for (int i = 1; i < str.Length - 1; i++) {
                    if (str[i] == '(') { bracketCounter++; }
                    else if (str[i] == ')') { bracketCounter--; }
                    if (bracketCounter == 0) { break; }
                }
                // If the counter reaches zero before the end, res stays null, which leads to the
                // exception below.
                if (bracketCounter > 0) {
                    res = ParseGuardExpressionInternal(str.Substring(1, str.Length - 2));
                }
            } else {/* constraint has to be relation */
                res = BuildAtomicExpr(str);
            }
            
            if (res == null) {
                throw new PNInvalidArgumentException((int)PNInvalidArgumentException.Reasons.CPNConstraintInvalid, "Unable to parse as a guard expression: " + str);
            }
            return res;
        }


        /// <summary>
        /// Build relation constraint with given string.
        /// </summary>
        /// <param name="str">String to parse.</param>
        /// <returns>Self</returns>
        private Constraint BuildAtomicExpr(string str) {
            // All operator spellings are turned into the ASCII forms that DetermineOperatorType
            // accepts: "!=" and "≠" become "<>".
            str = str.Replace("!=", "<>");
            str = str.Replace("≠", "<>");
            str = str.Replace("≥", ">=");
            str = str.Replace("≤", "<=");
            int pos = 0;
            int operLen = 0;
            // Only the first relation character and the character right after it are taken as the
            // operator. For example "x<=5" gives pos 1 and operLen 2.
            for (int i = 0; i < str.Length; i++) {/* find operator position */
                if (relationSigns.Contains(str[i])) {
                    if (i + 1 < str.Length && relationSigns.Contains(str[i + 1])) {
                        operLen = 2;
                    } else {
                        operLen = 1;
                    }
                    pos = i;
                    break;
                }
            }
            // If no relation character is found, null is returned, and the caller reports that the
            // guard cannot be parsed.
            if (operLen > 0) {
                string leftStr = str.Substring(0, pos).Trim();
                string rightStr = str.Substring(pos+operLen, str.Length - (pos + operLen)).Trim();
                string operStr = str.Substring(pos, operLen);
                return ParseAtomicExpression(leftStr, operStr, rightStr, str);
            }
            return null;
        }

        /// <summary>
        /// Parses atomic expression that can be a binary number relation.
        /// </summary>
        /// <param name="leftStr">String before operator.</param>
        /// <param name="operStr">String operator.</param>
        /// <param name="rightStr">String before operator.</param>
        /// <param name="str">Input string to parse.</param>
        /// <returns>Constraint that was parsed.</returns>
        private RelationConstraint ParseAtomicExpression(string leftStr, string operStr, string rightStr, string str) {
            // Each side is parsed on its own. A side that is neither a number nor a known variable
            // throws here, before the operator is checked.
            SingleValue left = ParseValue(leftStr);/* value on left side of relation */
            SingleValue right = ParseValue(rightStr);/* value on right side of relation */
            RelationConstraint.OperatorType oper = RelationConstraint.DetermineOperatorType(operStr);/* parse operator */
            if (oper == RelationConstraint.OperatorType.Unknown) {
                return null;
            }
            return new RelationConstraint(left, oper, right);
        }

        /// <summary>
        /// Returns variable or operation on variable or constant from beginning of string.
        /// </summary>
        /// <param name="valueString">String to parse.</param>
        /// <returns>One side of relation.</returns>
        private SingleValue ParseValue(string valueString) {
            valueString = valueString.Trim();
            // "succ " is checked before the integer parse, so "succ 3" becomes Successor(Constant
            // 3).
            if (valueString.StartsWith("succ ")) {
                return new OperationResult(ParseValue(valueString.Substring("succ ".Length)), TokenOperations.Successor);
            }
            int res;
            if (Int32.TryParse(valueString, out res)) {
                return new ConstantValue(res);
            }
            Variable variable = FindVariableByName(valueString);
            if (variable != null) {
                return variable;
            }
            throw new NotImplementedException("Not implemented case in Parser.ParseValue.");
        }

        /// <summary>
        /// Creates not constraint with given constraint.
        /// </summary>
        /// <param name="constraint">Constraint to negate.</param>
        /// <returns>New not constraint.</returns>
        private NegationConstraint ParseNegateOperator(Constraint constraint) {
            return new NegationConstraint(constraint);
        }

        /// <summary>
        /// Parses bool operators in string.
        /// </summary>
        /// <param name="operatorChar">Char that represent the operator.</param>
        /// <param name="constraint1">Left side of operator.</param>
        /// <param name="constraint2">Right side of operator.</param>
        /// <returns>Bool constraint.</returns>
        private BooleanConstraint ParseBoolOperator(char operatorChar, Constraint constraint1, Constraint constraint2) {
            // Only '&' and '|' are handled, and they are the only characters
            // FindBinaryBoolOperatorOnOuterBracketLevel returns.
            BooleanConstraint res = null;
            switch (operatorChar) {
                case '&':
                    res = new ANDConstraint();
                    break;
                case '|':
                    res = new ORConstraint();
                    break;
            }
            res.AddConstraint(constraint1);
            res.AddConstraint(constraint2);
            return res;
        }
        #endregion

        /// <summary>
        /// Finds first occurent of binary bool operator on outer level (not in brackets) in specified string.
        /// </summary>
        /// <param name="str">String to search.</param>
        /// <returns>Returns position of finded operator or -1 if not operator was found.</returns>
        private static int FindBinaryBoolOperatorOnOuterBracketLevel(string str) {
            // Depth counting ignores characters inside brackets. For example in "(a=1&b=2)|c=3"
            // the '|' at depth 0 is found and the '&' at depth 1 is not.
            int bracketCounter = 0;
            for (int i = 0; i < str.Length; i++) {
                if (str[i] == '(') { bracketCounter++; }
                if (str[i] == ')') { bracketCounter--; }
                if (bracketCounter == 0 && binaryBoolOperators.Contains(str[i])) {/* operator is on outer bracket evel */
                    return i;
                }
            }
            return -1;/* no bool operator was found on outer level */
        }

        /// <summary>
        /// Array of input arc delimiters
        /// </summary>
        public static readonly string[] arcExpressionDelimiters = new string[] { "++" };
        /// <summary>
        /// Array of operators for boolean binary operators.
        /// </summary>
        private static readonly char[] binaryBoolOperators = new char[] { '&', '|' };
        /// <summary>
        /// Array of char with relation signs.
        /// </summary>
        private static readonly char[] relationSigns = new char[] { '>', '<', '=' };
        /// <summary>
        /// String representation character for opening descartes bracket
        /// </summary>
        public static readonly string descartesBracketOpening = "[";
        /// <summary>
        /// String representation of character for closing descartes bracket
        /// </summary>
        public static readonly string descartesBracketClosing = "]";
        /// <summary>
        /// Array of possible characters that are used to separe token values in descartes token (for example [TokenValue1; TokenValue2; TokenValue3])
        /// </summary>
        public static readonly char[] descartesSeparator = new char[] { ',', ';' };
        /// <summary>
        /// Array of characters that are used to separate the multiplicity number format from the rest of the description (for example 2`[TokenValue1; TokenValue2; TokenValue3] = 2 * [TokenValue1; TokenValue2; TokenValue3]
        /// </summary>
        public static readonly char[] multiplicitySeparator = new char[] { '`' };


        /// <summary>
        /// Parses the text inscription of the InputArc or InputArcPoint and creates the Multiset of ColouredDescartesTokens based on this inscription
        /// </summary>
        /// <param name="tokenType">Coloured descartes token type</param>
        /// <param name="tokensString">String description of output arc expression.
        /// Tokens are delimited by the '++' string</param>
        /// <returns>Multiset of tokens</returns>
        public static MultiSet<ColouredDescartesToken> ParseInitialTokens(ColouredDescartesTokenType tokenType, string tokensString) {
            MultiSet<ColouredDescartesToken> multiSet = new MultiSet<ColouredDescartesToken>();
            // Each "++"-separated entry is "n`token" or the keyword "all", which adds one of every
            // token in the colour set. Entries without a backtick that are not "all" are skipped
            // without any error.
            string[] tokensToParse = tokensString.Split(arcExpressionDelimiters, StringSplitOptions.RemoveEmptyEntries);
            foreach (string tokenStrToParse in tokensToParse) {
                // The split limit of 2 keeps any later backticks inside the token part.
                string[] tokensParts = tokenStrToParse.Split(multiplicitySeparator, 2);
                if (tokensParts.Length < 2) {
                    if (tokensParts[0].Trim().Equals("all", StringComparison.InvariantCultureIgnoreCase)) {
                        List<ColouredDescartesToken> singleTokens = tokenType.GetFullDomain().ToList();
                        foreach (ColouredDescartesToken t in singleTokens) {
                            multiSet.AddElement(t);
                        }
                    }

                    continue;
                }

                // A multiplicity that is not a number throws FormatException from Int32.Parse.
                int multiplicity = Int32.Parse(tokensParts[0]);
                ColouredDescartesToken singleToken = Parser.ParseDescartesToken(tokensParts[1], tokenType);
                multiSet.AddMultipleElement(singleToken, multiplicity);
            }

            return multiSet;
        }

        /// <summary>
        /// Parse ColouredDescartesToken from given string according to specified ColouredDescartesTokenType
        /// </summary>
        /// <param name="str">String containing textual description of the ColouredDescartesToken</param>
        /// <param name="tokenType">Structure (alphabet) of the token</param>
        /// <returns>ColouredDescartesToken</returns>
        public static ColouredDescartesToken ParseDescartesToken(string str, ColouredDescartesTokenType tokenType) {
            if (str == null) { return null; }

            // All brackets are removed, and the components are split on ',' or ';'. For example
            // "[1;red]" gives "1" and "red", which are used as components 0 and 1.
            string[] elemStrings = str.Replace(descartesBracketOpening, "").Replace(descartesBracketClosing, "").Split(descartesSeparator);
            ColouredDescartesToken result = new ColouredDescartesToken(tokenType);
            int i = 0;
            foreach (string elemString in elemStrings) {
                ColouredSingleToken tmpToken = CreateSingleTokenFromString(elemString, tokenType[i]);
                result[i] = tmpToken;
                i++;
            }
            // A token with fewer components than the colour set needs is rejected here, after the
            // loop. A token with more components reaches an out-of-range index inside the loop
            // first.
            if (i != result.TokenType.Dimension) {
                throw new PNSyntaxErrorException(
                    -1,
                    String.Format("The given token {0} has {1} dimension(s) but the colour set {2} needs {3} dimension(s).",
                    str, i, tokenType.LongName, tokenType.Dimension));
            }
            return result;
        }

        /// <summary>
        /// Based on the given string, creates the ColouredSingleToken. The string can be either number or another string identifier
        /// </summary>
        /// <param name="tokenStr">String representation of the ColouredSingleToken</param>
        /// <param name="tokenType">Coloured single token type to which the created instance should belong</param>
        /// <returns>Coloured single token</returns>
        private static ColouredSingleToken CreateSingleTokenFromString(string tokenStr, ColouredSingleTokenType tokenType) {
            tokenStr = tokenStr.Replace(descartesBracketOpening, "").Replace(descartesBracketClosing, "");
            ColouredSingleToken res = new ColouredSingleToken(tokenType);
            int tVal;
            // A number outside the colour set's MinValue..MaxValue range is not used as a number;
            // the text is passed to SetValueString instead.
            if (Int32.TryParse(tokenStr, out tVal) && tVal >= tokenType.MinValue && tVal <= tokenType.MaxValue) {
                res.Value = tVal;
            } else {
                res.SetValueString(tokenStr);
            }
            return res;
        }
        /// <summary>
        /// Creates a string representation (inscription) for the given MultiSet of ColouredDescartesTokens. This inscription should
        /// be parsable by the ParseInitialTokens method
        /// </summary>
        /// <param name="tokens">Multiset of tokens</param>
        /// <returns>Textual representation of the given multiset</returns>
        public static string TokensToString(MultiSet<ColouredDescartesToken> tokens) {
            // The output format matches what ParseInitialTokens reads back. For example a multiset
            // with red×2 and blue×1 is written as "2`red++1`blue", with each token shown by its
            // ValueString.
            StringBuilder tokensSB = new StringBuilder();
            bool isFirstToken = true;
            foreach (KeyValuePair<ColouredDescartesToken, int> keyValuePair in tokens) {
                if (!isFirstToken) {
                    tokensSB.Append(arcExpressionDelimiters.First());
                }
                isFirstToken = false;
                int mult = keyValuePair.Value;
                ColouredDescartesToken token = keyValuePair.Key;
                string t = token.ValueString;
                tokensSB.AppendFormat(
                    "{0}{2}{1}", mult, t, multiplicitySeparator[0]);
            }

            return tokensSB.ToString();
        }
        /// <summary>
        /// Crates ConstantValue with given value that is bound with given type.
        /// </summary>
        /// <param name="subvalue">Value of constant.</param>
        /// <param name="valueType">Type of constant.</param>
        /// <returns>ConstantValue with given value and type.</returns>
        internal static SingleValue FindConstantValue(string subvalue, ColouredSingleTokenType valueType) {
            ColouredSingleToken tok = CreateSingleTokenFromString(subvalue, valueType);
            if (tok == null) { return null; }
            return new ConstantValue(tok);
        }
    }

    /// <summary>
    /// Constraint that has to be satisfied because token was added to place.
    /// </summary>
    [Serializable]
    public class PresenceConstraint : Constraint {
        /// <summary>
        /// Value of constraint.
        /// </summary>
        MultiValue value;

        /// <summary>
        /// Place where token is added.
        /// </summary>
        ColouredPlace place;

        public override ConstraintSatisfaction Eval() {
            // A satisfaction fixed earlier on the base class takes priority over checking the
            // place's current tokens.
            if (constantSatisfactionSet) { return constantSatisfaction; }
            return BoolToSatisfaction(place.Tokens.HasElement(value.Token));
        }

        /// <summary>
        /// Creates new presence constraint.
        /// </summary>
        /// <param name="value">Value of token that was added.</param>
        /// <param name="place">Place where token is added.</param>
        public PresenceConstraint(MultiValue value, ColouredPlace place) {
            this.value = value;
            this.place = place;
        }


        public MultiValue Value {
            get { return value; }
        }


        public ColouredPlace Place {
            get { return place; }
        }


        public override Constraint Clone() {
            // The clone shares value and place with the original, which is a shallow copy.
            return new PresenceConstraint(value, place);
        }

        public override void Accept(IConstraintVisitor visitor) {
            visitor.Visit(this);
        }

    }

    /// <summary>
    /// Constraint that represents relation between two numbers.
    /// </summary>
    [Serializable]
    public class RelationConstraint : Constraint {
        /// <summary>
        /// Operator types
        /// </summary>
        public enum OperatorType { gt, lt, eq, neq, le, ge, TRUE, Unknown };

        /// <summary>
        /// Returns new OperatorType that has same meaning if left and right sides were swaped.
        /// </summary>
        /// <param name="op">Operator to reverse.</param>
        /// <returns>Reversed operator.</returns>
        public static OperatorType ReverseOperator(OperatorType op) {
            // The result keeps the meaning when the two sides are swapped. For example a<b is the
            // same as b>a. Symmetric operators, TRUE, and Unknown come back unchanged.
            switch (op) {
                case OperatorType.ge:
                    return OperatorType.le;
                case OperatorType.le:
                    return OperatorType.ge;
                case OperatorType.gt:
                    return OperatorType.lt;
                case OperatorType.lt:
                    return OperatorType.gt;
                default:
                    return op;
            }
        }

        /// <summary>
        /// Determines operator type from given string.
        /// </summary>
        /// <param name="opstr">String to determinate operator.</param>
        /// <returns>OperatorType according to given opstr.</returns>
        public static OperatorType DetermineOperatorType(string opstr) {
            if (opstr == ">") {
                return OperatorType.gt;
            } else if (opstr == "<") {
                return OperatorType.lt;
            } else if (opstr == "=") {
                return OperatorType.eq;
            } else if (opstr == ">=") {
                return OperatorType.ge;
            } else if (opstr == "<=") {
                return OperatorType.le;
            } else if (opstr == "<>") {
                return OperatorType.neq;
            } else {
                return OperatorType.Unknown;
            }
        }

        /// <summary>
        /// Returns result of relation.
        /// </summary>
        /// <param name="leftValue">Left side of relation.</param>
        /// <param name="oper">Operator of relation.</param>
        /// <param name="rightValue">Right side of relation.</param>
        /// <returns>True if relation is valid or false invalid.</returns>
        public static bool EvalRelation(int leftValue, OperatorType oper, int rightValue) {
            // TRUE and Unknown fall to default and give false.
            bool res = false;
            switch (oper) {
                case OperatorType.eq:
                    res = (leftValue == rightValue);
                    break;
                case OperatorType.neq:
                    res = (leftValue != rightValue);
                    break;
                case OperatorType.lt:
                    res = (leftValue < rightValue);
                    break;
                case OperatorType.gt:
                    res = (leftValue > rightValue);
                    break;
                case OperatorType.le:
                    res = (leftValue <= rightValue);
                    break;
                case OperatorType.ge:
                    res = (leftValue >= rightValue);
                    break;
                default:
                    res = false;
                    break;
            }
            return res;
        }

        /// <summary>
        /// Value on left side of relation.
        /// </summary>
        private SingleValue leftValue;

        /// <summary>
        /// Value on right side of relation.
        /// </summary>
        private SingleValue rightValue;

        /// <summary>
        /// Relation operator.
        /// </summary>
        private OperatorType oper;

        /// <summary>
        /// Creates new relation contraint.
        /// </summary>
        /// <param name="leftValue">Value on left side of relation.</param>
        /// <param name="oper">Relation operator.</param>
        /// <param name="rightValue">Value on right side of relation.</param>
        public RelationConstraint(SingleValue leftValue, OperatorType oper, SingleValue rightValue) {
            this.leftValue = leftValue;
            this.oper = oper;
            this.rightValue = rightValue;
        }

        /// <summary>
        /// Returns value on left side of relation.
        /// </summary>
        public SingleValue LeftValue {
            get { return leftValue; }
        }

        /// <summary>
        /// Returns value on right side of relation.
        /// </summary>
        public SingleValue RightValue {
            get { return rightValue; }
        }

        /// <summary>
        /// Returns operator of relation.
        /// </summary>
        public OperatorType Operator {
            get { return oper; }
        }

        /// <summary>
        /// Evaluates constraint.
        /// </summary>
        /// <returns>Constaint satisfaction.</returns>
        public override ConstraintSatisfaction Eval() {
            if (constantSatisfactionSet) {
                return constantSatisfaction;
            }
            // Until both sides are bound, the relation cannot be decided and reports Possible, so
            // binding search can go on.
            if (leftValue.HasSet && rightValue.HasSet) {
                return BoolToSatisfaction(EvalRelation(leftValue.IntValue, oper, rightValue.IntValue));
            } else {
                return ConstraintSatisfaction.Possible;
            }
        }

        public override Constraint Clone() {
            // The clone shares the operand objects, so binding a Variable also changes the
            // original.
            return new RelationConstraint(leftValue, oper, rightValue);
        }

        public override void Accept(IConstraintVisitor visitor) {
            visitor.Visit(this);
        }
    }

    /// <summary>
    /// Constraint that is always satisfied.
    /// </summary>
    [Serializable]
    public class TrueConstraint : Constraint {
        public override ConstraintSatisfaction Eval() {
            return ConstraintSatisfaction.Satisfied;
        }

        public override Constraint Clone() {
            return new TrueConstraint();
        }

        public override void Accept(IConstraintVisitor visitor) {
            visitor.Visit(this);
        }
    }

    /// <summary>
    /// Types of operations that can be done on token.
    /// </summary>
    public enum TokenOperations { None, Successor }

    /// <summary>
    /// Provides common interface for constraints and value that are counted using binding.
    /// </summary>
    [Serializable]
    public abstract class SingleValue {
        /// <summary>
        /// Index of value in tuple.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// True if value is constant.
        /// </summary>
        public abstract bool IsConstant {
            get;
        }

        /// <summary>
        /// True if value was already counted;
        /// </summary>
        public abstract bool HasSet {
            get;
        }

        /// <summary>
        /// Returns token bound to value.
        /// </summary>
        public abstract ColouredSingleToken Token {
            get;
            set;
        }

        /// <summary>
        /// Returns value of token.
        /// </summary>
        public abstract int IntValue {
            get;
        }
    }

    /// <summary>
    /// Variable that is bound with values
    /// </summary>
    [Serializable]
    public class Variable : SingleValue, IPNMLWriteable {
        private string name;
        private ColouredSingleTokenType type;
        private ColouredSingleToken currentValue;

        public string Name {
            get { return name; }
        }

        /// <summary>
        /// Creates new variable.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="type"></param>
        public Variable(string name, ColouredSingleTokenType type) {
            this.name = name;
            this.type = type;
        }


        public override ColouredSingleToken Token {
            get { return currentValue; }
            set {
                // A null value is allowed and clears the binding. Any other token must have the
                // same colour set as the variable.
                if (value != null && !value.TokenType.Equals(type)) {
                    throw new PNInvalidArgumentException(-1, string.Format(
                        "Type mismatch. Cannot set a value with type {0} to a variable with type {1}",
                        value.TokenType.LongName, this.Type.LongName));
                }
                currentValue = value;
            }
        }

        public override bool HasSet {
            get { return Token != null; }
        }

        public override bool IsConstant {
            get { return false; }
        }

        /// <summary>
        /// This throws if the variable is unbound, so check HasSet first.
        /// </summary>
        public override int IntValue {
            get { return currentValue.Value; }
        }

        public ColouredSingleTokenType Type {
            get { return type; }
        }

        /// <summary>
        /// Reset variable so it do not have any set value.
        /// </summary>
        internal void Reset() {
            currentValue = null;
        }

        public void WritePNML(XmlWriter writer) {
            writer.WriteStartElement("variabledecl");
            writer.WriteAttributeString("id", this.Name);
            writer.WriteAttributeString("name", this.Name);
            Type.WritePNMLReference(writer);
            writer.WriteEndElement();
        }

        public override string ToString() {
            return name;
        }
    }

    /// <summary>
    /// Represents relation between variable and token.
    /// </summary>
    [Serializable]
    public class ValueTokenPair {
        /// <summary>
        /// Constant or variable that is bound to token.
        /// </summary>
        private SingleValue value;

        /// <summary>
        /// Token that is bound to value.
        /// </summary>
        private ColouredSingleToken tokenValue;

        /// <summary>
        /// Creates new pair.
        /// </summary>
        /// <param name="value">Value to bound.</param>
        /// <param name="tokenValue">Token to bound.</param>
        public ValueTokenPair(SingleValue value, ColouredSingleToken tokenValue) {
            this.value = value;
            this.tokenValue = tokenValue;
        }


        public SingleValue Value {
            get { return value; }
        }


        public ColouredSingleToken TokenValue {
            get { return tokenValue; }
        }

    }

    /// <summary>
    /// Provides common visitor interface for the comstraints.
    /// </summary>
    public interface IConstraintVisitor {
        void Visit(ANDConstraint constraint);
        void Visit(ORConstraint constraint);
        void Visit(NegationConstraint constraint);
        void Visit(PresenceConstraint constraint);
        void Visit(RelationConstraint constraint);
        void Visit(TrueConstraint constraint);
    }

}
