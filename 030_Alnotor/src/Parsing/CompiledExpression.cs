/*
 * Compiles a parsed expression tree into a flat postfix instruction list, then runs that list
 * against a local scope, a global scope and a math object. Compile walks the CodeItem tree
 * recursively and does a shunting-yard pass. Literals and names go straight into sequence, while
 * Operator objects wait on the operators stack until something flushes them: an operator of lower
 * or equal priority, a closing bracket, an argument separator or the end of compilation. Compiled
 * results are cached per CodeItem in a static dictionary, so every caller of the same item shares
 * one instance, with its null-handling flags and its per-operator reflection caches. Evaluate
 * gives each run a fresh EvaluationFrame, pushes each non-operator instruction as a value and lets
 * each Operator pop its operands and push its result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Globalization;
using Alnotor.Parsing.Parsers;

namespace Alnotor.Parsing
{
    /// <summary>
    /// One instance holds one compiled sequence and can be evaluated any number of times; each
    /// Evaluate call gets its own EvaluationFrame, so values and the instruction pointer never
    /// carry over between runs.
    /// </summary>
    public class CompiledExpression : IEvaluate
    {
        /// <summary>
        /// Keyed by the CodeItem itself, so compiling the same tree item again returns the first
        /// CompiledExpression; whether Compile(string), which parses afresh, ever hits an entry
        /// depends on how CodeItem compares. Nothing here removes entries.
        /// </summary>
        static Dictionary<CodeItem, CompiledExpression> cache = new Dictionary<CodeItem,CompiledExpression>();
        /// <summary>
        /// Used by the Evaluate overloads that omit a scope; the property setters below reject
        /// null, so these fields always hold a scope object.
        /// </summary>
        static ILocalScope defaultLocalScope = new LocalScope();
        static IGlobalScope defaultGlobalScope = new GlobalScope();

        /// <summary>
        /// Builds the queries of "select ... from ..." expressions; the host sets it once (the
        /// Alnotor.Warehouse model sets its QueryBuilder).
        /// </summary>
        public static IQueryBuilder DefaultQueryBuilder { get; set; }
        
        /// <summary>
        /// Text of the compiled item as returned by GetCode, filled in once compilation has
        /// finished.
        /// </summary>
        string sourceCode;
        CodeItem codeItem;

        /// <summary>
        /// The postfix program in execution order: boxed literals (int, decimal, bool, string),
        /// bare name strings and Operator instances. A name and a string literal look alike here;
        /// only the operator that later consumes the string decides whether it is a name.
        /// </summary>
        ArrayList sequence;
        /// <summary>
        /// Compile-time only: operators still waiting for their right operand. CompleteSecuence
        /// empties it into sequence.
        /// </summary>
        Stack<Operator> operators;

        internal CompiledExpression()
        {
            this.sequence = new ArrayList();
            this.operators = new Stack<Operator>();
        }

        public string SourceCode
        {
            get { return this.sourceCode; }
        }

        /// <summary>
        /// The "expr" item the expression was compiled from.
        /// </summary>
        public CodeItem CodeItem
        {
            get { return this.codeItem; }
        }

        #region custom settings
        /// <summary>
        /// Checked only when TreatNullReferencesAsNulls is false, so that flag wins when both are
        /// set; with neither set, the run stops and Evaluate returns null.
        /// </summary>
        bool throwNullReferences;
        /// <summary>
        /// If true, NullReferenceException is thrown. Otherwise, CompiledExpression will stop the evaluation.
        /// </summary>
        public bool ThrowNullReferences
        {
            get { return this.throwNullReferences; }
            set { this.throwNullReferences = value; }
        }

        /// <summary>
        /// Because compiled expressions are shared through the static cache, setting either flag
        /// changes behavior for every holder of the same instance.
        /// </summary>
        bool treatNullReferencesAsNulls;
        /// <summary>
        /// If true, CompiledExpression will treat NullReferences as nulls.
        /// </summary>
        public bool TreatNullReferencesAsNulls
        {
            get { return this.treatNullReferencesAsNulls; }
            set { this.treatNullReferencesAsNulls = value; }
        }
        #endregion

        /// <summary>
        /// Only the Body of the parse result is compiled, and it must itself be an "expr" item or
        /// the overload below throws.
        /// </summary>
        public static CompiledExpression Compile(string expression)
        {
            return Compile(ExpressionsParser.Parse(expression).Body);
        }

        public static CompiledExpression Compile(CodeItem expression)
        {
            CompiledExpression ce;
            if (cache.TryGetValue(expression, out ce))
                return ce;
            
            // Only a whole expression is accepted; sub-items such as a bare name or path throw
            // ArgumentException without a message. The cache lookup above runs first, so a cached
            // item is returned without this check.
            if (expression.GrammarItem.ReferenceName != "expr")
                throw new ArgumentException();

            ce = new CompiledExpression();
            // Compile leaves operators that were never displaced on the stack; for "1 + 2" it ends
            // with sequence [1, 2] and + still queued. CompleteSecuence must run before the
            // instance is cached or evaluated.
            Compile(ce, expression);
            ce.CompleteSecuence();
            ce.sourceCode = expression.GetCode();
            ce.codeItem = expression;
            // Added last, so an exception in any earlier step leaves nothing in the cache.
            // Dictionary.Add would throw on a duplicate key, which the lookup above rules out.
            cache.Add(expression, ce);
            return ce;
        }

        /// <summary>
        /// Dispatches on the grammar reference name of each tree item and emits instructions
        /// through the Push helpers. Container items only recurse into their children in order,
        /// which keeps the left-to-right token order the shunting-yard pass depends on.
        /// </summary>
        private static void Compile(CompiledExpression ce, CodeItem ci)
        {
            // Whitespace items emit nothing, so spacing in the source never changes the sequence.
            if (ci.IsWhitespace())
                return;

            CodeItem child;

            // An operator item may carry several tokens, and each is pushed in order. "=" goes to
            // PushSet, because an assignment must turn the read queued for its target into a
            // write.
            if (ci.GrammarItem.ReferenceName == "mop")
            {
                foreach (Token t in ci.Tokens)
                {
                    // Matching is by exact token text, and each branch tests a different string,
                    // so "|" and "||", or "=" and "==", cannot be confused.
                    if (t.EqualsTo("+")) ce.PushOperator(Operator.add); else
                    if (t.EqualsTo("-")) ce.PushOperator(Operator.substract); else
                    if (t.EqualsTo("*")) ce.PushOperator(Operator.mult); else
                    if (t.EqualsTo("/")) ce.PushOperator(Operator.divide); else
                    if (t.EqualsTo("==")) ce.PushOperator(Operator.equals); else
                    if (t.EqualsTo("!=")) ce.PushOperator(Operator.notEquals); else
                    if (t.EqualsTo(">=")) ce.PushOperator(Operator.greaterThanOrEquals); else
                    if (t.EqualsTo("<=")) ce.PushOperator(Operator.lowerThanOrEquals); else
                    if (t.EqualsTo(">")) ce.PushOperator(Operator.greaterThan); else
                    if (t.EqualsTo("<")) ce.PushOperator(Operator.lowerThan); else
                    if (t.EqualsTo("=")) ce.PushSet(); else
                    if (t.EqualsTo("|")) ce.PushOperator(Operator.binaryOr); else
                    if (t.EqualsTo("||")) ce.PushOperator(Operator.or); else
                    if (t.EqualsTo("&")) ce.PushOperator(Operator.binaryAnd); else
                    if (t.EqualsTo("&&")) ce.PushOperator(Operator.and); else 
                        throw new ArgumentException("invalid operator " + t.Value);
                }
                return;
            }

            // expr and expr_e add no instruction of their own; only their children produce code.
            if (ci.GrammarItem.ReferenceName == "expr"  || ci.GrammarItem.ReferenceName == "expr_e")
            {
                foreach (CodeItem unit in ci.ChildItems)
                {
                    child = unit;
                    Compile(ce, child);
                }
                return;
            }
            
            if (ci.GrammarItem.ReferenceName == "path")
            {
                foreach (CodeItem unit in ci.ChildItems)
                {
                    child = unit;
                    Compile(ce, child);
                }
                return;
            }

            // A "." between path segments becomes an Access operator. The next name then finds
            // Access on top of the stack, so it is not wrapped in a local-scope lookup.
            if (ci.GrammarItem.ReferenceName == ".")
            {
                ce.PushAccess();
                return;
            }

            // A name becomes a bare string in the sequence; PushName decides whether it is read
            // from the local scope or used as a member name.
            if (ci.GrammarItem.ReferenceName == "name")
            {
                ce.PushName(ci.ToString());
                return;
            }

            if (ci.GrammarItem.ReferenceName == "number")
            {
                string value = ci.ToString();
                
                // A literal without a dot becomes an int parsed with the current culture, and one
                // with a dot becomes a decimal parsed with the invariant culture: "42" gives int
                // 42 and "1.5" gives decimal 1.5. A whole number too large for int makes int.Parse
                // throw OverflowException.
                if (value.IndexOf('.') == -1)
                    ce.PushArgument(int.Parse(value));
                else
                    ce.PushArgument(decimal.Parse(value, CultureInfo.InvariantCulture));
                
                return;
            }

            if (ci.GrammarItem.ReferenceName == "qstring")
            {
                // The quoted string's value is pushed as a plain string, the same kind of value as
                // a name; only names get an access operator after them.
                ce.PushArgument(Parsers.Parsers.GetQStringValue(ci));
                return;
            }

            // Trace for f(1, 2). Name f queues AccessLocalScope and emits "f". "(" pushes the
            // bracket marker and emits PrepareFrame. The argument list emits 1, AddArgument (from
            // the comma) and 2. ")" emits the last AddArgument and drops the bracket, and
            // PushMethodCall replaces the queued AccessLocalScope with a local-function call.
            // Final sequence: f, PrepareFrame, 1, AddArgument, 2, AddArgument, MethodCall.
            if (ci.GrammarItem.ReferenceName == "mcall")
            {
                // Stays true for a call such as f(), so no AddArgument is emitted and the call
                // receives an empty argument array.
                bool noArgumentList = true;

                foreach (CodeItem unit in ci.ChildItems)
                {
                    child = unit;
                    if (child.GrammarItem.ReferenceName == "name")
                    {
                        // function name or method name
                        ce.PushName(child.ToString());
                        
                    } else if (child.GrammarItem.ReferenceName == "(")
                    {
                        // openning bracket
                        ce.PushOpenningBracket();
                        // Emitted straight into sequence rather than queued. At run time the empty
                        // MethodCallFrame therefore sits on the value stack right after the method
                        // name and below the arguments.
                        ce.PushMethodCallPrepareFrame();
                        
                    } else if (child.GrammarItem.ReferenceName == ")")
                    {
                        // closing bracket
                        if (!noArgumentList)
                            ce.PushMethodCallAddArgument();
                        
                        // The bracket must be removed first, so that PushMethodCall can see the
                        // access operator that the method name queued beneath it.
                        ce.PushClosingBracket();
                        ce.PushMethodCall();

                    } else if (child.GrammarItem.DisplayName == "argslist")
                    {
                        // method call arguments list
                        noArgumentList = false;
                        Compile(ce, child);

                    } else
                    {
                        Compile(ce, child);
                    }
                }
                return;
            }

            if (ci.GrammarItem.ReferenceName == "argslist")
            {
                foreach (CodeItem unit in ci.ChildItems)
                {
                    child = unit;
                    Compile(ce, child);
                }
                return;
            }

            // Queues the global access marker. The first name after it finds an Access on top, so
            // that name is emitted bare and later becomes the first segment of a global type name.
            if (ci.GrammarItem.ReferenceName == "global")
            {
                ce.PushOperator(new Operator.AccessGlobalScope());
                return;
            }


            // Reached for the separators inside an argument list: flushes the finished argument's
            // operators and emits AddArgument.
            if (ci.GrammarItem.ReferenceName == ",")
            {
                ce.PushMethodCallAddArgument();
                return;
            }

            // A grouping bracket. The marker's priority is 0 while every queued operator has a
            // higher one, so PushOperator never pops past it; only ")" flushes down to it.
            if (ci.GrammarItem.ReferenceName == "(")
            {
                ce.PushOpenningBracket();
                return;
            }
            if (ci.GrammarItem.ReferenceName == ")")
            {
                ce.PushClosingBracket();
                return;
            }

            if (ci.GrammarItem.ReferenceName == "true")
            {
                ce.PushArgument(true);
                return;
            }
            if (ci.GrammarItem.ReferenceName == "false")
            {
                ce.PushArgument(false);
                return;
            }
            
            // An item with a single child is a transparent wrapper and compiles as that child;
            // only after that test is a lone "-" treated as negation.
            if (ci.ChildItems.Count == 1)
                // transpatrency layer
            {
                Compile(ce, ci.ChildItems[0]);
            } else
            // -x
            if (ci.Length == 1 && ci.GetCode() == "-")
            {
                // Negation compiles as 0 - x. For -2 + 3: 0 is emitted, the negation waits with
                // priority 4 and 2 is emitted. Then + (priority 2) pops the negation, giving 0, 2,
                // -, 3, +, which evaluates to 1.
                ce.PushArgument(0);
                // Queued without emitting pending operators, and binding tighter than * and /.
                Operator.Substract negate = new Operator.Substract();
                negate.priority = 4;
                ce.operators.Push(negate);
                return;
            }
            else
                throw new ArgumentException("illegal code item '" + ci.ToString() + "'");
        }

        private void PushArgument(object arg)
        {
            sequence.Add(arg);
        }

        /// <summary>
        /// A name reads a local variable unless it directly follows an access operator. "x"
        /// compiles to x, AccessLocalScope. In "a.b", by contrast, b finds the queued Access and is
        /// emitted alone, which makes it the member name: a, AccessLocalScope, b, Access.
        /// </summary>
        private void PushName(string name)
        {
            if (operators.Count == 0 || !(operators.Peek() is Operator.Access))
                PushOperator(new Operator.AccessLocalScope());
            
            sequence.Add(name);
        }

        /// <summary>
        /// Left-associative shunting-yard step: everything queued with equal or higher priority is
        /// emitted first. For 8 - 3 - 2 the second minus pops the first, giving 8, 3, -, 2, -,
        /// which evaluates to 3. For 1 + 2 * 3 the * (3) does not pop + (2), giving 1, 2, 3, *, +.
        /// </summary>
        private void PushOperator(Operator op)
        {
            while (operators.Count > 0 && operators.Peek().priority >= op.priority)
                sequence.Add(operators.Pop());

            operators.Push(op);
        }

        private void PushOpenningBracket()
        {
            operators.Push(Operator.openBr);
        }

        /// <summary>
        /// Emits everything above the nearest open-bracket marker and discards the marker. A ")"
        /// with no open bracket throws ArgumentException. Markers are compared by reference with
        /// the single shared openBr instance.
        /// </summary>
        private void PushClosingBracket()
        {
            while (operators.Count > 0 && operators.Peek() != Operator.openBr)
                sequence.Add(operators.Pop());
            
            if (operators.Count == 0)
                throw new ArgumentException();

            operators.Pop();
        }

        private void PushAccess()
        {
            PushOperator(new Operator.Access());
        }
        /// <summary>
        /// Turns the read queued for the assignment target into a write. For x = 5 the
        /// AccessLocalScope of x is dropped without being emitted, so "x" stays a bare name: x, 5,
        /// SetLocalScope. For a.b = 5 the pending Access is dropped and Set later pops the target,
        /// the name "b" and the value. With no access on top, the assignment still becomes a
        /// local-variable write.
        /// </summary>
        private void PushSet()
        {
            if (operators.Count > 0 && operators.Peek() is Operator.Access)
            {
                Operator.Access op = operators.Pop() as Operator.Access;

                if (op is Operator.AccessLocalScope)
                    PushOperator(new Operator.SetLocalScope());
                else
                    PushOperator(new Operator.Set());
            }
            else
                PushOperator(new Operator.SetLocalScope());
        }

        /// <summary>
        /// Classifies the call by the access operator that the method name left on the stack, and
        /// removes that operator so the name stays a bare string for MethodCall to pop. A
        /// local-scope access gives a local function, a global access a global function, and a
        /// plain Access or no access a member call.
        /// </summary>
        private void PushMethodCall()
        {
            Operator.MethodCall.MethodCallType callType = CompiledExpression.Operator.MethodCall.MethodCallType.Member;
            //if there is a Access (on top of stack), it is member call.
            if (operators.Count > 0 && operators.Peek() is Operator.Access)
            {
                if (operators.Peek() is Operator.AccessLocalScope)
                    callType = Operator.MethodCall.MethodCallType.LocalFunction;
                else if (operators.Peek() is Operator.AccessGlobalScope)
                    callType = Operator.MethodCall.MethodCallType.GlobalFunction;

                operators.Pop();
            }
            // Priority 6 is above Access (5), so in an expression such as a.m().c the call is
            // emitted before the access that follows it.
            PushOperator(new Operator.MethodCall(callType));
        }

        private void PushMethodCallPrepareFrame()
        {
            sequence.Add(Operator.methodCallPrepareFrame);
        }

        /// <summary>
        /// Flushes the finished argument's operators, stopping at and keeping the call's bracket
        /// marker, then emits AddArgument. In f(a + 1, b) the + is emitted before the first
        /// AddArgument.
        /// </summary>
        private void PushMethodCallAddArgument()
        {
            while (operators.Count > 0 && operators.Peek() != Operator.openBr)
                sequence.Add(operators.Pop());
            
            sequence.Add(Operator.methodCallAddArgument);
        }

        /// <summary>
        /// Emits every operator still queued, from the top of the stack down. An unmatched "(" is
        /// emitted too, and OpenBr throws NotSupportedException when the run reaches it.
        /// </summary>
        private void CompleteSecuence()
        {
            while (operators.Count > 0)
                sequence.Add(operators.Pop());
        }

        /// <summary>
        /// A "select ... from ... where" query as a value, run against a scope (the handheld client's debugger runs one
        /// it is given). In no part: this engine has no select grammar, so none of its expressions gives one.
        /// </summary>
        public abstract class SelectFrame
        {
            public abstract object Run(ILocalScope localScope);
        }

        /// <summary>
        /// Static and shared by every compiled expression; replacing it affects all later Evaluate
        /// calls that pass no local scope.
        /// </summary>
        public static ILocalScope DefaultLocalScope
        {
            get { return defaultLocalScope; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("DefaultLocalScope");
                defaultLocalScope = value;
            }
        }

        public static IGlobalScope DefaultGlobalScope
        {
            get { return defaultGlobalScope; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("DefaultGlobalScope");
                defaultGlobalScope = value;
            }
        }

        public object Evaluate()
        {
            return Evaluate(defaultLocalScope, defaultGlobalScope);
        }

        public object Evaluate(ILocalScope localScope)
        {
            return Evaluate(localScope, defaultGlobalScope);
        }

        /// <summary>
        /// GenericMath.Default supplies the ordinary operator results. The global scope is passed
        /// on unchecked, unlike the local one; it is used only by global paths and global function
        /// calls.
        /// </summary>
        public object Evaluate(ILocalScope localScope, IGlobalScope globalScope)
        {
            return Evaluate(localScope, globalScope, GenericMath.Default);
        }

        /// <summary>
        /// Evaluates with the given operator semantics, so a math can turn operators into other
        /// results, such as query conditions.
        /// </summary>
        public object Evaluate(ILocalScope localScope, IGlobalScope globalScope, IMath math)
        {
            if (localScope == null)
                throw new ArgumentNullException("localScope");

            // The math object decides what every comparison, arithmetic and bitwise operator
            // returns for this run.
            EvaluationFrame ef = new EvaluationFrame(this, localScope, globalScope, math);

            // Each instruction that is an Operator runs against the frame; anything else, whether
            // a literal or a name string, is pushed as a value.
            while (!ef.Completed)
            {
                object i = ef.PopInstruction();
                if (i is Operator)
                    (i as Operator).op(ef);
                else
                    ef.PushValue(i);
                // Set by Access or by a member call that meets a null target while neither null
                // flag is on. The run stops at once and the caller gets null, not the partial
                // stack.
                if (ef.nullReference)
                    return null;
            }
            // An assignment alone, such as x = 5, leaves nothing because SetLocalScope pushes no
            // result, so it returns Reflection.Void rather than null. Otherwise only the top value
            // is returned, and anything below it is dropped.
            if (ef.StackEmpty)
                return Reflection.Void;
            return ef.PopValue();
        }

        #region private classes
        /// <summary>
        /// Per-run state: the scopes and math to use, an instruction pointer into the shared
        /// sequence, and a value stack through which operators receive each other's results.
        /// </summary>
        private class EvaluationFrame
        {
            public ILocalScope localScope;
            public IGlobalScope globalScope;
            public IMath math;

            int instructionPointer;
            public CompiledExpression expr;

            Stack values;

            public bool nullReference;

            public EvaluationFrame(CompiledExpression expr, ILocalScope localScope, IGlobalScope globalScope, IMath math)
            {
                this.expr = expr;
                this.localScope = localScope;
                this.globalScope = globalScope;
                this.math = math;

                this.values = new Stack();
            }
            public bool Completed
            {
                // The pointer starts at 0, so an empty sequence counts as completed at once and
                // the run returns Reflection.Void.
                get { return this.instructionPointer == this.expr.sequence.Count; }
            }
            public bool StackEmpty
            {
                get { return values.Count == 0; }
            }

            /// <summary>
            /// Returns null past the end, but Evaluate checks Completed first, so that null never
            /// becomes a value there.
            /// </summary>
            public object PopInstruction()
            {
                if (instructionPointer < expr.sequence.Count)
                    return expr.sequence[instructionPointer++];
                return null;
            }
            /// <summary>
            /// Stack.Pop on an empty stack throws InvalidOperationException, which is how an
            /// operator with a missing operand fails.
            /// </summary>
            public object PopValue()
            {
                return values.Pop();
            }
            public void PushValue(object value)
            {
                this.values.Push(value);
            }

            /// <summary>
            /// The message shows the global path segments joined so far, prefixed with "global::".
            /// </summary>
            public Exception GetMissingTypeException(GlobalObject go)
            {
                return new ArgumentException("'global::" + go.typeName.ToString() + "' type cannot be found");
            }

            /// <summary>
            /// The value of a global path while it is being built. Each Access appends a segment to
            /// typeName and asks the global scope for a type until one is found. Once type is set,
            /// the next Access or member call treats the following segment as a static member of
            /// that type.
            /// </summary>
            public class GlobalObject
            {
                public Type type;
                public StringBuilder typeName = new StringBuilder();
            }
        }

        /// <summary>
        /// Each subclass is one instruction working on the frame's value stack; priority matters
        /// only at compile time, in PushOperator. The static instances are shared by every compiled
        /// expression, while Access, Set and MethodCall, which keep reflection caches, are created
        /// new at each place of use.
        /// </summary>
        private abstract class Operator
        {
            public abstract void op(EvaluationFrame frame);

            /// <summary>
            /// Priorities: 0 for brackets, 1 for comparisons, logic, bitwise and assignments, 2 for
            /// + and -, 3 for * and /, 4 for unary minus, 5 for access, 6 for calls. All level-1
            /// operators share one priority, so they group left to right: x == 1 || y == 2 compiles
            /// as ((x == 1) || y) == 2.
            /// </summary>
            public int priority = 0;

            public static Equality equals = new Equality();
            public static NonEquality notEquals = new NonEquality();
            public static LowerThan lowerThan = new LowerThan();
            public static LowerThanOrEquals lowerThanOrEquals = new LowerThanOrEquals();
            public static GreaterThan greaterThan = new GreaterThan();
            public static GreaterThanOrEquals greaterThanOrEquals = new GreaterThanOrEquals();
            public static Or or = new Or();
            public static And and = new And();
            public static BinaryOr binaryOr = new BinaryOr();
            public static BinaryAnd binaryAnd = new BinaryAnd();
            public static Add add = new Add();
            public static Substract substract = new Substract();
            public static Multiply mult = new Multiply();
            public static Divide divide = new Divide();
            public static OpenBr openBr = new OpenBr();
            public static CloseBr closeBr = new CloseBr();

            public static MethodCallPrepareFrame methodCallPrepareFrame = new MethodCallPrepareFrame();
            public static MethodCallAddArgument methodCallAddArgument = new MethodCallAddArgument();

            public abstract class BinaryOperator : Operator
            {
                /// <summary>
                /// Operands come off the stack in reverse order: for 8 - 3 the right 3 is popped
                /// before the left 8. Any GlobalObject operand, that is a global path used as a
                /// value, is rejected before the math sees it.
                /// </summary>
                public override void op(EvaluationFrame frame)
                {
                    object right = frame.PopValue();
                    if (right is EvaluationFrame.GlobalObject)
                        throw frame.GetMissingTypeException(right as EvaluationFrame.GlobalObject);

                    object left = frame.PopValue();
                    if (left is EvaluationFrame.GlobalObject)
                        throw frame.GetMissingTypeException(left as EvaluationFrame.GlobalObject);

                    op(frame, left, right);
                }

                protected abstract void op(EvaluationFrame frame, object left, object right);
            }

            public class Equality : BinaryOperator
            {
                public Equality()
                {
                    base.priority = 1;
                }
                protected override void op(EvaluationFrame frame, object left, object right)
                {
                    // GenericMath's Equals is object.Equals, which also compares types: "1 == 1.0"
                    // compiles an int and a decimal and gives false.
                    frame.PushValue(frame.math.Equals(left, right));
                }
            }

            public class NonEquality : BinaryOperator
            {
                public NonEquality()
                {
                    base.priority = 1;
                }
                protected override void op(EvaluationFrame frame, object left, object right)
                {
                    frame.PushValue(frame.math.NotEquals(left, right));
                }
            }

            public class GreaterThan : BinaryOperator
            {
                public GreaterThan()
                {
                    base.priority = 1;
                }
                protected override void op(EvaluationFrame frame, object left, object right)
                {
                    frame.PushValue(frame.math.IsGreaterThan(left, right));
                }
            }
            public class GreaterThanOrEquals : BinaryOperator
            {
                public GreaterThanOrEquals()
                {
                    base.priority = 1;
                }
                protected override void op(EvaluationFrame frame, object left, object right)
                {
                    frame.PushValue(frame.math.IsGreaterOrEquals(left, right));
                }
            }
            public class LowerThan : BinaryOperator
            {
                public LowerThan()
                {
                    base.priority = 1;
                }
                protected override void op(EvaluationFrame frame, object left, object right)
                {
                    frame.PushValue(frame.math.IsLowerThan(left, right));
                }
            }
            public class LowerThanOrEquals : BinaryOperator
            {
                public LowerThanOrEquals()
                {
                    base.priority = 1;
                }
                protected override void op(EvaluationFrame frame, object left, object right)
                {
                    frame.PushValue(frame.math.IsLowerOrEquals(left, right));
                }
            }
            /// <summary>
            /// By the time this runs, both operands are already evaluated, because the postfix
            /// sequence computes them first, so there is no short-circuit. Without logic support
            /// from the math, Convert.ToBoolean decides: null and 0 are false, other numbers are
            /// true, and a string must read True or False.
            /// </summary>
            public class Or : BinaryOperator
            {
                public Or()
                {
                    base.priority = 1;
                }
                protected override void op(EvaluationFrame frame, object left, object right)
                {
                    if (frame.math.LogicImplemented)
                        frame.PushValue(frame.math.LogicalOr(left, right));
                    else
                        frame.PushValue(Convert.ToBoolean(left) || Convert.ToBoolean(right));
                }
            }
            /// <summary>
            /// Same rules as Or: both sides have already run, and without logic support from the
            /// math each operand is converted with Convert.ToBoolean.
            /// </summary>
            public class And : BinaryOperator
            {
                public And()
                {
                    base.priority = 1;
                }
                protected override void op(EvaluationFrame frame, object left, object right)
                {
                    if (frame.math.LogicImplemented)
                        frame.PushValue(frame.math.LogicalAnd(left, right));
                    else
                        frame.PushValue(Convert.ToBoolean(left) && Convert.ToBoolean(right));
                }
            }
            /// <summary>
            /// Left entirely to the math; unlike Or and And there is no Convert.ToBoolean fallback.
            /// </summary>
            public class BinaryOr : BinaryOperator
            {
                public BinaryOr()
                {
                    base.priority = 1;
                }
                protected override void op(EvaluationFrame frame, object left, object right)
                {
                    frame.PushValue(frame.math.BinaryOr(left, right));
                }
            }
            public class BinaryAnd : BinaryOperator
            {
                public BinaryAnd()
                {
                    base.priority = 1;
                }
                protected override void op(EvaluationFrame frame, object left, object right)
                {
                    frame.PushValue(frame.math.BinaryAnd(left, right));
                }
            }

            public class Add : BinaryOperator
            {
                public Add()
                {
                    base.priority = 2;
                }
                protected override void op(EvaluationFrame frame, object left, object right)
                {
                    frame.PushValue(frame.math.Add(left, right));
                }
            }

            public class Substract : BinaryOperator
            {
                public Substract()
                {
                    base.priority = 2;
                }
                protected override void op(EvaluationFrame frame, object left, object right)
                {
                    frame.PushValue(frame.math.Substract(left, right));
                }
            }
            public class Multiply : BinaryOperator
            {
                public Multiply()
                {
                    base.priority = 3;
                }
                protected override void op(EvaluationFrame frame, object left, object right)
                {
                    frame.PushValue(frame.math.Multiply(left, right));
                }
            }
            public class Divide : BinaryOperator
            {
                public Divide()
                {
                    base.priority = 3;
                }
                protected override void op(EvaluationFrame frame, object left, object right)
                {
                    frame.PushValue(frame.math.Divide(left, right));
                }
            }

            /// <summary>
            /// Reads the member named by the top string from the object below it. A null target
            /// gives null, an exception or a stopped run, according to the two null flags.
            /// </summary>
            public class Access : Operator
            {
                public Access()
                {
                    base.priority = 5;
                }
                public override void op(EvaluationFrame frame)
                {
                    string propertyName = ((string)frame.PopValue());
                    object target = frame.PopValue();

                    if (target == null)
                    {
                        if (frame.expr.TreatNullReferencesAsNulls)
                        {
                            frame.PushValue(null);
                        }
                        else
                        {
                            if (frame.expr.ThrowNullReferences)
                                throw new NullReferenceException();
                            else
                                frame.nullReference = true;
                        }
                        return;
                    }

                    // A global path with no resolved type grows by one segment and is retried. For
                    // A.B.C, the first Access looks up "A.B" and, if that fails, the next looks up
                    // "A.B.C". Once a type is found, the following segment is read as a static
                    // property. The same GlobalObject is updated in place and pushed again.
                    EvaluationFrame.GlobalObject go = target as EvaluationFrame.GlobalObject;
                    if (go == null)
                    {
                        frame.PushValue(GetPropertyValue(target, propertyName, frame.localScope));
                    } else
                    {
                        if (go.type != null)
                            frame.PushValue(GetStaticPropertyValue(go.type, propertyName));
                        else
                        {
                            go.typeName.Append('.').Append(propertyName);
                            go.type = frame.globalScope.TryGetType(go.typeName.ToString());
                            frame.PushValue(go);
                        }
                    }

                }

                /// <summary>
                /// Per-instance cache of the last target type and its property, shared by the
                /// instance and static reads. A type match alone reuses the lookup; the name is not
                /// compared.
                /// </summary>
                Type previousType = null;
                PropertyInfo previousPropertyInfo = null;

                public object GetPropertyValue(object obj, string propertyName, ILocalScope localScope)
                {
                    if (obj == null)
                        throw new NullReferenceException();

                    // When the last lookup for this type found no property, the cached null sends
                    // every later read of that type straight to localScope.GetPropertyValue
                    // without reflecting again.
                    if (obj.GetType() == previousType)
                        if(previousPropertyInfo != null)
                            return previousPropertyInfo.GetValue(obj, null);
                        else
                            return localScope.GetPropertyValue(obj, propertyName);
                    else
                    {
                        previousType = obj.GetType();
                        // GetProperty(string) finds public properties only, matching the name
                        // exactly, case included.
                        PropertyInfo pi = obj.GetType().GetProperty(propertyName);
                        previousPropertyInfo = pi;
                        if (pi == null)
                            return localScope.GetPropertyValue(obj, propertyName);
                        return pi.GetValue(obj, null);
                    }
                }

                /// <summary>
                /// A static read needs a public static property; a missing one throws
                /// MissingMemberException naming the type and member.
                /// </summary>
                public object GetStaticPropertyValue(Type type, string propertyName)
                {
                    if (type == previousType)
                        return previousPropertyInfo.GetValue(null, null);
                    else
                    {
                        PropertyInfo pi = type.GetProperty(propertyName, BindingFlags.Static | BindingFlags.Public);
                        if (pi == null)
                            throw new MissingMemberException("'" + type.FullName + '.' + propertyName + "' is missing.");

                        previousType = type;
                        previousPropertyInfo = pi;

                        return pi.GetValue(null, null);
                    }
                }
            }

            /// <summary>
            /// Reads a variable: pops the bare name and asks the local scope for its value, without
            /// using the property cache it inherits.
            /// </summary>
            public class AccessLocalScope : Access
            {
                public override void op(EvaluationFrame frame)
                {
                    string name = (string)frame.PopValue();
                    object value = frame.localScope.GetVariableValue(name);
                    frame.PushValue(value);
                }
            }

            /// <summary>
            /// Starts a global path with its first segment as the type name. No type lookup happens
            /// until an Access appends the next segment, so a lone global name evaluates to the
            /// GlobalObject placeholder itself.
            /// </summary>
            public class AccessGlobalScope : Access
            {
                public override void op(EvaluationFrame frame)
                {
                    string firstSegment = (string)frame.PopValue();
                    EvaluationFrame.GlobalObject go = new EvaluationFrame.GlobalObject();
                    go.typeName.Append(firstSegment);
                    frame.PushValue(go);
                }
            }

            public class Set : Operator
            {
                public Set()
                {
                    base.priority = 1;
                }
                /// <summary>
                /// Pops in the reverse of push order: value, member name, target. Its priority of 1
                /// lets arithmetic on the right run first, so in a.b = c + 1 the addition is
                /// emitted before Set.
                /// </summary>
                public override void op(EvaluationFrame frame)
                {
                    object value = frame.PopValue();
                    string propertyName = (string)frame.PopValue();
                    object target = frame.PopValue();

                    EvaluationFrame.GlobalObject go = target as EvaluationFrame.GlobalObject;
                    if (go == null)
                        SetPropertyValue(target, propertyName, value, frame.localScope);
                    else
                    {
                        // A global target must already be resolved to a type; otherwise the
                        // assignment throws MissingMemberException with the partial path.
                        if (go.type != null)
                            SetStaticPropertyValue(go.type, propertyName, value);
                        else
                            throw new MissingMemberException("'" + go.typeName.ToString() + '.' + propertyName + "' is missing.");
                    }
                }

                Type previousType = null;
                PropertyInfo previousPropertyInfo = null;

                /// <summary>
                /// Writes through the cached property only when the target's type equals the cached
                /// type; every other write goes to localScope.SetPropertyValue with the name.
                /// </summary>
                public void SetPropertyValue(object obj, string propertyName, object value, ILocalScope localScope)
                {
                    if (obj == null)
                        throw new NullReferenceException();

                    if (obj.GetType() == previousType)
                    {
                        previousPropertyInfo.SetValue(obj, value, null);
                    }
                    else
                        localScope.SetPropertyValue(obj, propertyName, value);
                }

                /// <summary>
                /// Needs a public static property, with the same MissingMemberException as the
                /// static read; the lookup is cached per type.
                /// </summary>
                public void SetStaticPropertyValue(Type type, string propertyName, object value)
                {
                    if (type == previousType)
                        previousPropertyInfo.SetValue(null, value, null);
                    else
                    {
                        PropertyInfo pi = type.GetProperty(propertyName, BindingFlags.Static | BindingFlags.Public);
                        if (pi == null)
                            throw new MissingMemberException("'" + type.FullName + '.' + propertyName + "' is missing.");

                        previousType = type;
                        previousPropertyInfo = pi;

                        pi.SetValue(null, value, null);
                    }
                }
            }

            /// <summary>
            /// Writes a local variable from the bare name that PushSet left in place. It pushes no
            /// result, so an assignment alone evaluates to Reflection.Void.
            /// </summary>
            public class SetLocalScope : Set
            {
                public override void op(EvaluationFrame frame)
                {
                    object value = frame.PopValue();
                    string name = (string)frame.PopValue();
                    frame.localScope.SetVariableValue(name, value);
                }
            }

            /// <summary>
            /// Serves only as a marker on the compile-time stack, compared by reference with
            /// Operator.openBr; executing it throws.
            /// </summary>
            public class OpenBr : Operator
            {
                public override void op(EvaluationFrame frame)
                {
                    throw new NotSupportedException();
                }
            }

            public class CloseBr : Operator
            {
                public override void op(EvaluationFrame frame)
                {
                    throw new NotSupportedException();
                }
            }


            public class MethodCall : Operator
            {
                public enum MethodCallType
                {
                    Member,
                    LocalFunction,
                    GlobalFunction
                }
                /// <summary>
                /// Fixed at compile time by PushMethodCall, so one MethodCall instance always
                /// performs the same kind of call.
                /// </summary>
                MethodCallType callType;

                public MethodCall(MethodCallType callType)
                {
                    this.priority = 6;
                    this.callType = callType;
                }
                /// <summary>
                /// Stack at entry, from the top down: the MethodCallFrame with the collected
                /// arguments, the method name, and, for member calls only, the target object.
                /// </summary>
                public override void op(EvaluationFrame frame)
                {
                    MethodCallFrame mcf = (MethodCallFrame)frame.PopValue();
                    string methodName = (string)frame.PopValue();

                    object value;

                    if (callType == MethodCallType.Member)
                    {
                        object target = frame.PopValue();

                        // Same null rules as Access. The argument frame and name are already
                        // popped, so the null result replaces the whole call.
                        if (target == null)
                        {
                            if (frame.expr.TreatNullReferencesAsNulls)
                            {
                                frame.PushValue(null);
                                return;
                            }
                            if (frame.expr.ThrowNullReferences)
                                throw new NullReferenceException();
                            else
                                frame.nullReference = true;
                            return;
                        }

                        // A global path used as the call target must be resolved to a type, and
                        // its method is then called statically.
                        EvaluationFrame.GlobalObject go = target as EvaluationFrame.GlobalObject;
                        
                        if (go == null)
                            value = InvokeMethod(target, methodName, mcf);
                        else
                        {
                            if (go.type == null)
                                throw frame.GetMissingTypeException(go);
                            value = InvokeStaticMethod(go.type, methodName, mcf);
                        }
                    } else if (callType == MethodCallType.LocalFunction)
                    {
                        value = frame.localScope.InvokeFunction(methodName, mcf.args.ToArray());
                    } else if (callType == MethodCallType.GlobalFunction)
                    {
                        value = frame.globalScope.InvokeFunction(methodName, mcf.args.ToArray());
                    }
                    else
                        throw new InvalidProgramException();

                    frame.PushValue(value);
                }

                /// <summary>
                /// Per-instance cache keyed only by the target type: the method chosen for the
                /// first call's arguments is reused for later calls on the same type, whatever
                /// their argument types.
                /// </summary>
                Type previousType;
                MethodInfo previousMethodInfo;

                public object InvokeMethod(object obj, string methodName, MethodCallFrame mcf)
                {
                    if (obj == null)
                        throw new NullReferenceException();

                    object [] args = mcf.args.ToArray();

                    // A null MethodInfo is never reused; the non-null test makes the next call
                    // look the method up again.
                    if (previousType == obj.GetType() && previousMethodInfo != null)
                        return Reflection.InvokeMethod(obj, previousMethodInfo, args);

                    previousType = obj.GetType();
                    
                    previousMethodInfo = Reflection.GetMethod(previousType, methodName, true, args);

                    return Reflection.InvokeMethod(obj, previousMethodInfo, args);
                }

                public object InvokeStaticMethod(Type type, string methodName, MethodCallFrame mcf)
                {
                    object[] args = mcf.args.ToArray();

                    if (previousType == type && previousMethodInfo != null)
                        return Reflection.InvokeMethod(null, previousMethodInfo, args);

                    previousType = type;

                    previousMethodInfo = Reflection.GetMethod(previousType, methodName, true, args);

                    return Reflection.InvokeMethod(null, previousMethodInfo, args);
                }
            }

            /// <summary>
            /// Pushes a fresh, empty argument frame each time it runs, so nested or repeated calls
            /// never share argument lists.
            /// </summary>
            public class MethodCallPrepareFrame : Operator
            {
                public MethodCallPrepareFrame()
                {
                    base.priority = 7;
                }

                public override void op(EvaluationFrame frame)
                {
                    frame.PushValue(new MethodCallFrame());
                }
            }

            public class MethodCallAddArgument : Operator
            {
                public MethodCallAddArgument()
                {
                    base.priority = 0;
                }
                /// <summary>
                /// Moves the top value into the frame beneath it and pushes the frame back, keeping
                /// it on top for the next argument or for MethodCall.
                /// </summary>
                public override void op(EvaluationFrame frame)
                {
                    object arg = frame.PopValue();
                    MethodCallFrame mcf = (MethodCallFrame)frame.PopValue();
                    mcf.args.Add(arg);
                    frame.PushValue(mcf);
                }
            }
        }

        /// <summary>
        /// Arguments collected at run time; MethodCall passes them on as an object array, in the
        /// order written.
        /// </summary>
        class MethodCallFrame
        {
            public ArrayList args = new ArrayList();
        }
        #endregion

        /// <summary>
        /// Whether an expression run on the server may call the type's member (the designer's code completion asks):
        /// the engine keeps no list of members a server may not call, so every member may be called.
        /// </summary>
        public static bool CanCallMethod(string typeName, string memberName)
        {
            return true;
        }
    }
}
