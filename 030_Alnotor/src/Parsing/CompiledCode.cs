/*
 * Turns parsed script text into a list of runnable elements and runs them in order against local
 * and global scopes, using an IMath for operators. Compile(string) parses the text and returns a
 * cached instance when it has one; otherwise it walks the syntax tree, flattening container nodes
 * and turning expr, if, return, break and while nodes into elements. If and while blocks compile
 * their condition and body on first evaluation and reuse them afterwards. Return and break travel
 * upward as marker objects: a while loop consumes a break, and only the top-level instance unwraps
 * a return into its value.
 */
using System;
using System.Collections.Generic;
using Alnotor.DataCollection;
using Alnotor.Parsing.Parsers;

namespace Alnotor.Parsing
{
    public class CompiledCode
    {
        /// <summary>
        /// Static, so every Compile(string) caller shares one cache and ClearCompiledCodeCache
        /// empties it for all of them; a cached instance also keeps any if or while parts compiled
        /// during earlier runs.
        /// </summary>
        private static Cache<CodeItem, CompiledCode> cache = new Cache<CodeItem, CompiledCode>(1000, 25);

        /// <summary>
        /// True only for instances returned by Compile(string); Evaluate uses it to decide whether
        /// to unwrap a ReturnObject and whether a break result ends the run.
        /// </summary>
        private bool topLevel = false;
        private List<IEvaluate> elements = null;

        internal CompiledCode()
        {
            elements = new List<IEvaluate>();
        }
        public static void ClearCompiledCodeCache()
        {
            cache.Clear();
        }
        /// <summary>
        /// Parsing errors pass through unchanged; any other failure, including the
        /// ArgumentException for a root that is not a "code" item, is wrapped together with the
        /// expression text.
        /// </summary>
        public static CompiledCode Compile(string expression)
        {
            try
            {
                CodeItem ci = CodeParser.Parse(expression).Body;
                CompiledCode code;

                if (cache.TryGetValue(ci, out code))
                {
                    return code;
                }

                if (ci.GrammarItem.ReferenceName != "code")
                {
                    throw new ArgumentException();
                }

                // Only this outer instance is marked top-level; bodies built later by if and while
                // blocks go through Compile(CodeItem) and stay nested.
                code = Compile(ci);
                code.topLevel = true;

                cache[ci] = code;

                return code;
            }
            catch (ParsingException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new AdvancedLogInfoException("Compile expression: '" + expression + "'", e);
            }
        }

        /// <summary>
        /// Builds a nested instance, so evaluating it yields a ReturnObject wrapper for a return
        /// statement rather than the returned value itself.
        /// </summary>
        public static CompiledCode Compile(CodeItem ci)
        {
            CompiledCode code = new CompiledCode();
            Compile(code, ci);
            return code;
        }

        /// <summary>
        /// Appends elements to code in tree order, matching lowercased reference names. Whitespace
        /// nodes add nothing, and a node matching no element kind is walked like a container, so
        /// only expr, if, return, break and while nodes become elements, and their subtrees are not
        /// walked further here.
        /// </summary>
        public static void Compile(CompiledCode code, CodeItem ci)
        {
            if (ci.IsWhitespace())
            {
                return;
            }

            string r = (ci.GrammarItem.ReferenceName == null) ? null : ci.GrammarItem.ReferenceName.ToLowerInvariant();
            if ((r == null) || (r == "code") || (r == "code-brackets_or_not") || (r == "if-else") || r == "code-expr" || r == "code-row" || r == "code-elem")
            {
                foreach (CodeItem item in ci.ChildItems)
                {
                    Compile(code, item);
                }
                return;
            }

            if (r == "expr")
            {
                CompiledExpression dm = CompiledExpression.Compile(ci);
                code.elements.Add(dm);

                return;
            }

            if (r == "if")
            {
                IfCodeBlock ib = new IfCodeBlock(ci);
                code.elements.Add(ib);

                return;
            }

            if (r == "return")
            {
                // With no expr under the return node the argument is null, and ReturnBlock then
                // yields a ReturnObject whose Value is null.
                ReturnBlock ret = new ReturnBlock(ci.FindFirstShallow("expr"));
                code.elements.Add(ret);

                return;
            }

            if (r == "break")
            {
                BreakBlock brek = new BreakBlock();
                code.elements.Add(brek);

                return;
            }

            if (r == "while")
            {
                WhileCodeBlock ib = new WhileCodeBlock(ci);
                code.elements.Add(ib);

                return;
            }

            foreach (CodeItem item in ci.ChildItems)
            {
                Compile(code, item);
            }
        }

        /// <summary>
        /// The shorter overloads fill in CompiledExpression's default scopes and
        /// GenericMath.Default.
        /// </summary>
        public object Evaluate()
        {
            return Evaluate(CompiledExpression.DefaultLocalScope, CompiledExpression.DefaultGlobalScope);
        }
        public object Evaluate(ILocalScope localScope)
        {
            return Evaluate(localScope, CompiledExpression.DefaultGlobalScope);
        }
        public object Evaluate(ILocalScope localScope, IGlobalScope globalScope)
        {
            return Evaluate(localScope, globalScope, GenericMath.Default);
        }

        /// <summary>
        /// Returns the value of the last element run, or stops at the first ReturnObject. In nested
        /// code a BreakBlock result also stops the run and is handed up to an enclosing while.
        /// </summary>
        public object Evaluate(ILocalScope localScope, IGlobalScope globalScope, IMath math)
        {
            if (elements == null)
            {
                return null;
            }
            // Starting at null means an empty element list evaluates to null.
            object v = null;
            foreach (IEvaluate element in elements)
            {
                try
                {
                    // The debugger hook sees each element before it runs.
                    if (localScope.DebuggerAssignAction != null)
                    {
                        localScope.DebuggerAssignAction.Debug(element);
                    }

                    v = element.Evaluate(localScope, globalScope, math);
                }
                catch (Exception e)
                {
                    // With a debugger or an ErrorList the error is recorded and the loop continues
                    // with the next element, leaving v at the previous element's value; only when
                    // neither is present is the exception rethrown.
                    if (localScope.DebuggerAssignAction != null)
                    {
                        localScope.DebuggerAssignAction.SetError(e);
                    }
                    else if (localScope.ErrorList!=null)
                    {
                        localScope.ErrorList.Add(e);
                    }
                    else
                    {
                        throw;
                    }
                }

                // Example: a top-level body whose second element returns 5 yields 5 and skips the
                // rest; the same body nested in an if returns the wrapper so the enclosing code
                // stops too.
                if ((v is ReturnObject))
                {
                    if (topLevel)
                    {
                        return ((ReturnObject)v).Value;
                    }
                    return v;
                }
                // At top level a break result does not stop the loop.
                if (!topLevel && (v is BreakBlock))
                {
                    return v;
                }
            }

            return v;
        }

        #region Nested type: IfCodeBlock

        /// <summary>
        /// Runs an if statement; the condition, the true-branch body and an optional else body are
        /// located in the syntax node and compiled only on first Evaluate, then reused.
        /// </summary>
        private class IfCodeBlock : IEvaluate
        {
            private CodeItem codeItem;
            private CompiledExpression condition = null;
            private CodeItem conditionItem = null;
            private CompiledCode ifCode = null;
            private CodeItem ifCodeItem = null;
            private CompiledCode elseCode = null;
            private CodeItem elseCodeItem = null;

            CodeItem IEvaluate.CodeItem
            {
                get { return codeItem; }
            }
            
            internal IfCodeBlock(CodeItem codeItem)
            {
                this.codeItem = codeItem;
            }
            public object Evaluate(ILocalScope localScope, IGlobalScope globalScope, IMath math)
            {
                if (condition == null)
                {
                    if (conditionItem == null)
                    {
                        Precompile(codeItem);
                    }
                    condition = CompiledExpression.Compile(conditionItem);
                }

                object cond = condition.Evaluate(localScope, globalScope, math);
                // A null condition raises an exception with message "null" instead of counting as
                // false.
                if (cond == null)
                {
                    throw new Exception("null");
                }

                bool b = Convertion.ToBoolean(cond);
                if (b)
                {
                    // A branch without a body item yields null; otherwise its result, including
                    // any return or break marker, is passed back unchanged to the enclosing code.
                    if (ifCode==null)
                    {
                        if (ifCodeItem == null)
                        {
                            return null;
                        }

                        ifCode = CompiledCode.Compile(ifCodeItem);
                        return ifCode.Evaluate(localScope, globalScope, math);
                    }
                    else
                    {
                        return ifCode.Evaluate(localScope, globalScope, math);
                    }
                }
                else
                {
                    if (elseCode == null)
                    {
                        if (elseCodeItem == null)
                        {
                            return null;
                        }
                        elseCode = CompiledCode.Compile(elseCodeItem);
                        return elseCode.Evaluate(localScope, globalScope, math);
                    }
                    else
                    {
                        return elseCode.Evaluate(localScope, globalScope, math);
                    }
                }
            }

            /// <summary>
            /// The condition is the expr under the "if-if" child and the true body is the first
            /// "code-brackets_or_not" under the whole node. The else body is searched for under an
            /// "if-else" reached from the "if-if" node's parent; without one, elseCodeItem stays
            /// null and a false condition returns null.
            /// </summary>
            private void Precompile(CodeItem ci)
            {
                if (ci.IsWhitespace())
                {
                    return;
                }

                CodeItem cii = ci.FindFirstShallow("if-if");
                this.conditionItem = cii.FindFirstShallow("expr");
                this.ifCodeItem = ci.FindFirstShallow("code-brackets_or_not");

                CodeItem cie = null;
                if (cii.Parent != null)
                {
                    cie = cii.Parent.FindFirstChild("if-else", 2);
                }

                if (cie == null)
                {
                    this.elseCodeItem = null;
                }
                else
                {
                    this.elseCodeItem = cie.FindFirstShallow("code-brackets_or_not");
                }
            }
        }

        #endregion

        #region Nested type: WhileCodeBlock

        /// <summary>
        /// Runs a while loop; the condition is compiled on first use and re-evaluated before each
        /// pass, and the body is compiled on the first pass whose condition holds.
        /// </summary>
        private class WhileCodeBlock : IEvaluate
        {
            private CodeItem codeItem;
            private CompiledExpression condition = null;
            private CodeItem conditionItem = null;
            private CompiledCode maincode = null;
            private CodeItem maincodeItem = null;
            CodeItem IEvaluate.CodeItem
            {
                get { return codeItem; }
            }

            internal WhileCodeBlock(CodeItem codeItem)
            {
                this.codeItem = codeItem;
            }

            public object Evaluate(ILocalScope localScope, IGlobalScope globalScope, IMath math)
            {
                if (condition == null)
                {
                    if (conditionItem == null)
                    {
                        Precompile(codeItem);
                    }
                    condition = CompiledExpression.Compile(conditionItem);
                }

                while (true)
                {
                    // Example: a condition that is true, true, then false runs the body twice and
                    // the loop returns null; as in the if block, a null condition throws.
                    object cond = condition.Evaluate(localScope, globalScope, math);
                    if (cond == null)
                    {
                        throw new Exception("null");
                    }

                    bool b = Convertion.ToBoolean(cond);
                    if (!b)
                    {
                        break;
                    }
                    if (maincode==null)
                    {
                        // Without a body item the loop returns null at the first true condition
                        // instead of repeating.
                        if (maincodeItem == null)
                        {
                            return null;
                        }

                        maincode = CompiledCode.Compile(maincodeItem);
                    }

                    object retv = maincode.Evaluate(localScope, globalScope, math);
                    // A return marker is passed upward so enclosing code stops as well, while a
                    // break marker is consumed here and ends only this loop.
                    if (retv is ReturnObject)
                    {
                        return retv;
                    }
                    if (retv is BreakBlock)
                    {
                        break;
                    }
                }
                return null;
            }

            private void Precompile(CodeItem ci)
            {
                if (ci.IsWhitespace())
                {
                    return;
                }

                this.conditionItem = ci.FindFirstShallow("expr");
                this.maincodeItem = ci.FindFirstShallow("code-brackets_or_not");
            }
        }

        #endregion

        #region Nested type: ReturnObject

        /// <summary>
        /// Wraps a returned value so that a return, even of null, can be told apart from an
        /// ordinary element result.
        /// </summary>
        private class ReturnObject
        {
            private object m;
            public object Value
            {
                get { return m; }
                set { m = value; }
            }
        }

        #endregion

        #region Nested type: BreakBlock

        /// <summary>
        /// Evaluates to itself, so its result doubles as the break marker; it has no source item,
        /// so its CodeItem is null.
        /// </summary>
        private class BreakBlock : IEvaluate
        {
            CodeItem IEvaluate.CodeItem { get { return null; } }

            public object Evaluate(ILocalScope localScope, IGlobalScope globalScope, IMath math)
            {
                return this;
            }
        }

        #endregion

        #region Nested type: ReturnBlock

        /// <summary>
        /// codeItem is the return's expression node, or null for a bare return; the expression is
        /// compiled on first run and kept.
        /// </summary>
        private class ReturnBlock : IEvaluate
        {
            private CodeItem codeItem;
            private CompiledExpression returnExpr = null;
            CodeItem IEvaluate.CodeItem
            {
                get { return codeItem; }
            }
            
            internal ReturnBlock(CodeItem codeItem)
            {
                this.codeItem = codeItem;
            }
            public object Evaluate(ILocalScope localScope, IGlobalScope globalScope, IMath math)
            {
                if (codeItem == null)
                {
                    return new ReturnObject();
                }
                if (returnExpr == null)
                {
                    returnExpr = CompiledExpression.Compile(codeItem);
                }
                object retv = returnExpr.Evaluate(localScope, globalScope, math);

                return new ReturnObject() { Value = retv };
            }
        }

        #endregion
    }
}
