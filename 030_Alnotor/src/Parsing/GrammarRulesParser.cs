/*
 * Turns a grammar rule definition string into a tree of GrammarRuleItem nodes in two phases. A
 * table-driven scanner reads names, quoted strings with escapes, brackets, '|', '!' and the
 * postfix quantifiers '?', '+' and '*'. It picks its rows from the state on top of a stack of
 * ParserState values and hands each finished token to MergeStack. MergeStack runs a shunting-yard
 * pass that builds a postfix item stack. ParseDefenition then drains the pending operators,
 * reverses that stack and evaluates the postfix sequence into and/or nodes, quantifier items and
 * not items. The static table is built once by the static constructor and only read afterwards,
 * while each call gets its own ParserContext holding all mutable state.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Alnotor.Parsing
{
    /// <summary>
    /// Only ParseDefenition is public; everything else is the table, the row predicates and the
    /// actions it drives.
    /// </summary>
    public static class GrammarRulesParser
    {
        /// <summary>
        /// Each value selects one row list in the table, and the top of the context's state stack
        /// is the current state, so pushing enters a nested reader and popping returns to the one
        /// below. End is given no rows.
        /// </summary>
        enum ParserState
        {
            LookupString,
            End,
            ReadLiteral,
            ReadQString,
            ReadEscaped,
            ReadSquared,
            ReadDigit1,
            ReadDigit2,
            PossibleQuantifier,

            /// <summary>
            /// Alias of the initial state; ParseDefenition pushes LookupString directly.
            /// </summary>
            Start = LookupString,
        }

        /// <summary>
        /// Row predicate; the end of input is tested by passing '\0'.
        /// </summary>
        delegate bool CheckInputCharacter(char c);
        /// <summary>
        /// Row action; a row's actions run in array order, so the action that finishes a token runs
        /// before the one that pushes the next operator or state.
        /// </summary>
        delegate void ParserAction(ParserContext p, char c);

        // the scanner-parser data:
        static Dictionary<ParserState, ParserTableLine[]> table;

        /// <summary>
        /// One row of a state: the first row whose check accepts the character wins, so the
        /// catch-all isAny row comes last and narrower checks such as isDash must precede
        /// isNotLetter.
        /// </summary>
        private class ParserTableLine
        {
            public CheckInputCharacter check;
            public ParserAction[] actions;
        }

        /// <summary>
        /// All mutable state of one parse, created fresh by each ParseDefenition call.
        /// </summary>
        class ParserContext
        {
            /// <summary>
            /// Index of the character being processed, or the input length during the end step;
            /// used only in error messages.
            /// </summary>
            public int inputIndex;

            /// <summary>
            /// Stack of reader states; the top one picks the table rows for the next character.
            /// </summary>
            public Stack<ParserState> states = new Stack<ParserState>();
            /// <summary>
            /// Output of the shunting-yard pass in postfix order: operands plus the operators moved
            /// off operatorsStack.
            /// </summary>
            public Stack<object> itemsStack = new Stack<object>();
            /// <summary>
            /// Operators and open brackets not yet moved to itemsStack.
            /// </summary>
            public Stack<Operator> operatorsStack = new Stack<Operator>();
            /// <summary>
            /// Every token in arrival order, operands, operators and brackets alike;
            /// aPushAndOperator reads its last entry to decide whether an implicit And is needed.
            /// </summary>
            public List<object> itemsString = new List<object>();
            /// <summary>
            /// Characters of the name or quoted string being read; set to null after each finished
            /// token and recreated by the next appended character.
            /// </summary>
            public StringBuilder currentLiteral = new StringBuilder();
        }

        // initialize
        static GrammarRulesParser()
        {
            // Built once in the static constructor; ParseDefenition only reads it.
            table = new Dictionary<ParserState, ParserTableLine[]>();

            // ParserState.LookupString
            table.Add(
                ParserState.LookupString,
                new ParserTableLine[]
                {
                    new ParserTableLine
                    {
                        // Whitespace between tokens is skipped here; only the token readers treat
                        // it as a terminator.
                        check = isWhitespase,
                        actions = new ParserAction[] {aDoNothing}
                    },

                    new ParserTableLine
                    {
                        check = isEOF,
                        actions = new ParserAction[] {aDoNothing}
                    },

                    new ParserTableLine
                    {
                        check = isOR,
                        actions = new ParserAction[] {aPushOrOperator}
                    },

                    new ParserTableLine
                    {
                        check = isExclamation,
                        actions = new ParserAction[] {aPushAndOperator, aPush(Operator.Not)}
                    },
                    
                    new ParserTableLine
                    {
                        check = isQuote,
                        actions = new ParserAction[] {aPushAndOperator, aPushState(ParserState.ReadQString)},
                    },
                    
                    new ParserTableLine
                    {
                        check = isOpenBr,
                        actions = new ParserAction[] {aPushAndOperator, aOpenBr, aPushState(ParserState.LookupString)},
                    },
                    
                    new ParserTableLine
                    {
                        // A bracket closed after a quantifier ("(a b?)?") may take its own quantifier, as one closed
                        // after a name or a quoted string does.
                        check = isClosedBr,
                        actions = new ParserAction[] { aCloseBr, aPopState, aPushState(ParserState.PossibleQuantifier)},
                    },
                    
                    new ParserTableLine
                    {
                        check = isNotLetter,
                        actions = new ParserAction[] {erUnexpected}
                    },

                    new ParserTableLine
                    {
                        check = isAny,
                        actions = new ParserAction[] {aPushAndOperator, aPushCharacter, aPushState(ParserState.ReadLiteral)},
                    },

                });

            // ParserState.ReadLiteral
            table.Add(
                ParserState.ReadLiteral,
                new ParserTableLine[]
                {
                    new ParserTableLine
                    {
                        // Names hold only letters, '_' and, after the first letter, '-'. A name
                        // ends at whitespace, end of input, '|', a bracket or a quantifier, and any
                        // other non-letter raises "unexpected".
                        check = isWhitespase,
                        actions = new ParserAction[] {aPopNonterminal, aPopState}
                    },

                    new ParserTableLine
                    {
                        check = isEOF,
                        actions = new ParserAction[] {aPopNonterminal, aPushState(ParserState.End)}
                    },

                    new ParserTableLine
                    {
                        check = isOR,
                        actions = new ParserAction[] { aPopNonterminal, aPushOrOperator, aPopState}
                    },
                    
                    new ParserTableLine
                    {
                        check = isEscape,
                        actions = new ParserAction[] { aDoNothing, aPushState(ParserState.ReadEscaped)}
                    },
                    
                    new ParserTableLine
                    {
                        check = isOpenBr,
                        actions = new ParserAction[] {aPopNonterminal, aOpenBr, aPushState(ParserState.LookupString)},
                    },
                    
                    new ParserTableLine
                    {
                        check = isClosedBr,
                        actions = new ParserAction[] { aPopNonterminal, aCloseBr, aPopState, aPushState(ParserState.PossibleQuantifier)},
                    },
                    
                    new ParserTableLine
                    {
                        check = isQuestion,
                        actions = new ParserAction[] { aPopNonterminal, aPush(Operator.Question), aPopState},
                    },

                    new ParserTableLine
                    {
                        check = isPlus,
                        actions = new ParserAction[] { aPopNonterminal, aPush(Operator.Plus), aPopState},
                    },

                    new ParserTableLine
                    {
                        check = isStar,
                        actions = new ParserAction[] { aPopNonterminal, aPush(Operator.Star), aPopState},
                    },

                    new ParserTableLine
                    {
                        // Code rules are named like "code-row", so '-' continues a name.
                        check = isDash,
                        actions = new ParserAction[] {aPushCharacter}
                    },

                    new ParserTableLine
                    {
                        check = isNotLetter,
                        actions = new ParserAction[] {erUnexpected}
                    },

                    new ParserTableLine
                    {
                        check = isAny,
                        actions = new ParserAction[] {aPushCharacter}
                    },

                });
            
            // ParserState.ReadQString
            table.Add(
                ParserState.ReadQString,
                new ParserTableLine[]
                {
                    new ParserTableLine
                    {
                        // Inside quotes every character except '\\', the closing quote and '\0' is
                        // kept, whitespace included. A closing quote emits a terminal and moves to
                        // PossibleQuantifier, which allows one quantifier directly after it.
                        check = isEscape,
                        actions = new ParserAction[] {aDoNothing, aPushState(ParserState.ReadEscaped)}
                    },

                    new ParserTableLine
                    {
                        check = isEOF,
                        actions = new ParserAction[] {erCloseQuoteExpected}
                    },

                    new ParserTableLine
                    {
                        check = isEscape,
                        actions = new ParserAction[] { aDoNothing, aPushState(ParserState.ReadEscaped)}
                    },
                    
                    new ParserTableLine
                    {
                        check = isQuote,
                        actions = new ParserAction[] {aPopTerminal, aPopState, aPushState(ParserState.PossibleQuantifier)},
                    },
                    
                    new ParserTableLine
                    {
                        check = isAny,
                        actions = new ParserAction[] {aPushCharacter}
                    }
                });

            // ParserState.PossibleQuantifier
            table.Add(
                ParserState.PossibleQuantifier,
                new ParserTableLine[]
                {
                    new ParserTableLine
                    {
                        // Entered after a closing quote or ')'. Whitespace or end returns to the
                        // state below, a quantifier attaches and returns, and further ')' close
                        // more brackets while staying here. A letter gives "whitespace expected"
                        // and any other character "unexpected", so "'a'b" and "'a'|b" are both
                        // rejected.
                        check = isWhitespase,
                        actions = new ParserAction[] {aPopState,},
                    },

                    new ParserTableLine
                    {
                        check = isEOF,
                        actions = new ParserAction[] {aPopState,},
                    },

                    new ParserTableLine
                    {
                        check = isClosedBr,
                        actions = new ParserAction[] {aCloseBr,}
                    },
                    
                    new ParserTableLine
                    {
                        check = isQuestion,
                        actions = new ParserAction[] {aPush(Operator.Question), aPopState}
                    },

                    new ParserTableLine
                    {
                        check = isPlus,
                        actions = new ParserAction[] {aPush(Operator.Plus), aPopState}
                    },

                    new ParserTableLine
                    {
                        check = isStar,
                        actions = new ParserAction[] {aPush(Operator.Star), aPopState}
                    },

                    new ParserTableLine
                    {
                        check = isNotLetter,
                        actions = new ParserAction[] {erUnexpected}
                    },

                    new ParserTableLine
                    {
                        check = isAny,
                        actions = new ParserAction[] {erWhitespaceExpected}
                    }
                });

            // ParserState.ReadEscaped
            table.Add(
                ParserState.ReadEscaped,
                new ParserTableLine[]
                {
                    new ParserTableLine
                    {
                        // After '\\', an 'x' starts a two-digit hex escape; any other character,
                        // even a quote or '\\', is appended as is and the reader below resumes.
                        check = isX,
                        actions = new ParserAction[] {aDoNothing, aPushState(ParserState.ReadDigit1), },
                    },
                    
                    new ParserTableLine
                    {
                        check = isAny,
                        actions = new ParserAction[] {aPushCharacter, aPopState, }
                    }
                });

            // ParserState.ReadDigit1
            table.Add(
                ParserState.ReadDigit1,
                new ParserTableLine[]
                {
                    new ParserTableLine
                    {
                        // The first hex digit is kept in currentLiteral as a plain character until
                        // the second arrives; a non-digit throws, so the state push after it never
                        // runs.
                        check = isDigit,
                        actions = new ParserAction[] {aPushE, aPushState(ParserState.ReadDigit2), },
                    },
                    
                    new ParserTableLine
                    {
                        check = isAny,
                        actions = new ParserAction[] {erDigitExpected, aPushState(ParserState.LookupString)}
                    }
                });

            // ParserState.ReadDigit2
            table.Add(
                ParserState.ReadDigit2,
                new ParserTableLine[]
                {
                    new ParserTableLine
                    {
                        // aPushE_PopE replaces the two digit characters with the byte they encode,
                        // and aPop3States drops ReadDigit2, ReadDigit1 and ReadEscaped, returning
                        // to the name or quoted-string reader that saw '\\'.
                        check = isDigit,
                        actions = new ParserAction[] {aPushE_PopE, aPop3States, }
                    },
                    
                    new ParserTableLine
                    {
                        check = isAny,
                        actions = new ParserAction[] {erDigitExpected, aPushState(ParserState.LookupString)}
                    }
                });
        
        }


        /// <summary>
        /// Scans the definition one character at a time, runs the end step, then evaluates the
        /// postfix output. Text errors surface as ArgumentException with a position. An unclosed
        /// '(' leaves OpenBr on the operator stack, and the merge loop rejects it with
        /// InvalidOperationException. An empty or whitespace-only definition leaves nothing to
        /// merge, so the final Peek throws InvalidOperationException.
        /// </summary>
        public static GrammarRuleItem ParseDefenition(string definition)
        {
            // processing cycle
            ParserContext context = new ParserContext();
            // LookupString is the outer level; readers and brackets push their states on top of
            // it.
            context.states.Push(ParserState.LookupString);

            int x = 0;
            while(x < definition.Length)
            {
                // Re-read for every character because the previous character's actions may have
                // pushed or popped states.
                ParserState state = context.states.Peek();
                context.inputIndex = x;

                ParserTableLine[] rules = table[state];
                // Every row list built in the constructor ends with isAny, so some row always
                // matches; break stops after the first match.
                foreach (ParserTableLine rule in rules)
                {
                    if (rule.check(definition[x]))
                    {
                        foreach (ParserAction localAction in rule.actions)
                            localAction(context, definition[x]);

                        // next char
                        break;
                    }
                }
                
                x++;
            }

            // final EOF behavior
            ParserState stateAfter = context.states.Peek();
            // End of input is signalled by running the top state's rows once with '\0'. This
            // finishes a pending name, pops PossibleQuantifier, or reports an unclosed quote when
            // the quoted reader is on top. Because '\0' is the end marker, a NUL character inside
            // the definition also matches the isEOF rows.
            context.inputIndex = definition.Length;
            ParserTableLine[] eofRules = table[stateAfter];
            foreach (ParserTableLine rule in eofRules)
            {
                if (rule.check('\0'))
                {
                    foreach (ParserAction localAction2 in rule.actions)
                        localAction2(context, '\0');

                    // finish this
                    break;
                }
            }

            // merge all without brackets
            while (context.operatorsStack.Count > 0)
                context.itemsStack.Push(context.operatorsStack.Pop());

            // revert
            Stack<object> revert = new Stack<object>();
            // Holds the subtrees built while the postfix sequence is evaluated.
            Stack<object> merge = new Stack<object>();
            
            // itemsStack has the last postfix token on top; moving everything into revert puts the
            // first token on top, so revert.Pop yields the sequence from its start.
            while (context.itemsStack.Count > 0)
                revert.Push(context.itemsStack.Pop());

            // merging
            int mergingCounter = 0;
            // Example: "a b | c" leaves a b And c Or; this loop builds And(a, b) and then
            // Or(And(a, b), c).
            while (revert.Count > 0)
            {
                object token = revert.Pop();

                // Operators are singleton instances, so the == tests below compare references.
                if (token is Operator)
                {
                    if (token == Operator.And)
                    {
                        // The right operand is on top because it was pushed last.
                        object right = merge.Pop();
                        object left = merge.Pop();

                        // MergeStack keeps equal priorities stacked, so "a b c" arrives as a b c
                        // And And and yields And(b, c) first; inserting a at the front flattens
                        // the result into one node with items a, b, c.
                        GrammarRuleAndNode and = right as GrammarRuleAndNode;
                        if (and != null)
                            and.Items.Insert(0, (GrammarRuleItem)left);
                        else
                        {
                            and = new GrammarRuleAndNode();
                            and.Items.Add((GrammarRuleItem)left);
                            and.Items.Add((GrammarRuleItem)right);
                        }

                        merge.Push(and);
                    }
                    else if (token == Operator.Or)
                    {
                        object right = merge.Pop();
                        object left = merge.Pop();

                        // Same flattening as And, through the right operand only: "a | b | c" and
                        // "a | (b | c)" both give one Or with three items.
                        GrammarRuleOrNode or = right as GrammarRuleOrNode;
                        if (or != null)
                            or.Items.Insert(0, (GrammarRuleItem)left);
                        else
                        {
                            or = new GrammarRuleOrNode();
                            or.Items.Add((GrammarRuleItem)left);
                            or.Items.Add((GrammarRuleItem)right);
                        }

                        merge.Push(or);
                    }
                    else if (token == Operator.Question)
                    {
                        // '?' maps to bounds 0 and 1, '+' to 1 and int.MaxValue, '*' to 0 and
                        // int.MaxValue.
                        GrammarRuleItem item = (GrammarRuleItem)merge.Pop();
                        merge.Push(new GrammarRuleQuantifierItem(item, 0, 1));
                    }
                    else if (token == Operator.Plus)
                    {
                        GrammarRuleItem item = (GrammarRuleItem)merge.Pop();
                        merge.Push(new GrammarRuleQuantifierItem(item, 1, int.MaxValue));
                    }
                    else if (token == Operator.Star)
                    {
                        GrammarRuleItem item = (GrammarRuleItem)merge.Pop();
                        merge.Push(new GrammarRuleQuantifierItem(item, 0, int.MaxValue));
                    }
                    else if (token == Operator.Not)
                    {
                        // Not has the highest priority, so "!a?" yields a quantifier over Not(a)
                        // and "!a b" yields And(Not(a), b).
                        GrammarRuleItem item = (GrammarRuleItem)merge.Pop();
                        merge.Push(new GrammarRuleNotItem(item));
                    }
                    else
                        throw new InvalidOperationException();
                }
                else
                    merge.Push(token);
            }

            // The finished tree is the top of merge.
            return merge.Peek() as GrammarRuleItem;
        }




        //
        // CHECK METHODS
        //

        static bool isWhitespase(char c)
        {
            // Char.IsWhiteSpace also accepts tabs and line breaks as separators.
            return Char.IsWhiteSpace(c);
        }

        static bool isEscape(char c)
        {
            return c == '\\';
        }

        static bool isQuote(char c)
        {
            return c == '\'';
        }

        static bool isOR(char c)
        {
            return c == '|';
        }

        static bool isX(char c)
        {
            return c == 'x';
        }

        static bool isEOF(char c)
        {
            // ParseDefenition passes '\0' after the last character as the end marker.
            return c == '\0';
        }

        static bool isOpenBr(char c)
        {
            return c == '(';
        }

        static bool isClosedBr(char c)
        {
            return c == ')';
        }

        static bool isOpenSq(char c)
        {
            return c == '[';
        }

        static bool isClosedSq(char c)
        {
            return c == ']';
        }

        static bool isQuestion(char c)
        {
            return c == '?';
        }

        static bool isPlus(char c)
        {
            return c == '+';
        }

        static bool isStar(char c)
        {
            return c == '*';
        }

        static bool isDash(char c)
        {
            return c == '-';
        }

        static bool isExclamation(char c)
        {
            return c == '!';
        }

        static bool isLetter(char c)
        {
            // '_' counts as a letter, so a name may start with it.
            return Char.IsLetter(c) || c == '_';
        }

        static bool isNotLetter(char c)
        {
            // Serves as the error row: any non-letter not handled by an earlier row of the state
            // is rejected.
            return !isLetter(c);
        }

        static bool isDigit(char c)
        {
            // Accepts decimal digits and A to F in either case, the characters of a hex escape.
            return Char.IsDigit(c) || "ABCDEF".IndexOf(Char.ToUpper(c)) != -1;
        }

        static bool isAny(char c)
        {
            // Catch-all; must remain the last row of each state.
            return true;
        }




        //
        // ACTION METHODS
        //

        static void aDoNothing(ParserContext p, char c)
        {
        }

        /// <summary>
        /// Returns an action bound to a fixed state through a StateSwitcher instance; the table is
        /// built once, so these instances are shared by all parses and only read.
        /// </summary>
        static ParserAction aPushState(ParserState state)
        {
            StateSwitcher switcher = new StateSwitcher();
            switcher.s = state;
            return switcher.aPushState;
        }

        class StateSwitcher
        {
            public ParserState s;
            public void aPushState(ParserContext p, char c)
            {
                p.states.Push(s);
            }
        }

        static void aPopState(ParserContext p, char c)
        {
            p.states.Pop();
        }

        /// <summary>
        /// Used only after a complete hex escape, when ReadDigit2, ReadDigit1 and ReadEscaped are
        /// the top three states.
        /// </summary>
        static void aPop3States(ParserContext p, char c)
        {
            p.states.Pop();
            p.states.Pop();
            p.states.Pop();
        }
        
        /// <summary>
        /// Like aPushState, but the action feeds a fixed item through MergeStack; the table uses it
        /// only for Not and the three quantifiers.
        /// </summary>
        static ParserAction aPush(object item)
        {
            ObjectsPusher push = new ObjectsPusher();
            push.o = item;
            return push.aPush;
        }

        class ObjectsPusher
        {
            public object o;
            public void aPush(ParserContext p, char c)
            {
                MergeStack(p, o);
            }
        }

        /// <summary>
        /// Rejects '|' when nothing has been output yet, as in "| a", and when the last output item
        /// is itself Or; otherwise Or enters the shunting-yard.
        /// </summary>
        static void aPushOrOperator(ParserContext p, char c)
        {
            if (p.itemsStack.Count > 0 && Operator.Or.Equals(p.itemsStack.Peek()))
                throw new ArgumentException(
                    string.Format("duplicated '|' operand at position {0}.", p.inputIndex));

            if (p.itemsStack.Count == 0)
                throw new ArgumentException(
                    string.Format("'|' operand cannot start the expression at position {0}.", p.inputIndex));

            MergeStack(p, Operator.Or);
        }

        /// <summary>
        /// Inserts the implicit And between adjacent operands, and is called before a new name,
        /// quoted string, '!' or '(' from LookupString. Nothing is inserted at the very start or
        /// after '|', '(' or '!', so "a | b" gets no And but "(a) b" does.
        /// </summary>
        static void aPushAndOperator(ParserContext p, char c)
        {
            if (p.itemsString.Count == 0)
                return;

            object previousToken = p.itemsString[p.itemsString.Count - 1];
            if (previousToken == Operator.Or || previousToken == Operator.OpenBr || previousToken == Operator.Not)
                return;

            MergeStack(p, Operator.And);
        }

        /// <summary>
        /// Operator tokens are these singleton instances. In MergeStack a higher priority binds
        /// tighter, and brackets have 0, so no operator is moved past an open bracket.
        /// </summary>
        class Operator
        {
            public string name;
            public int priority;

            public override string ToString()
            {
                return name;
            }

            public static readonly Operator OpenBr = new Operator { name = "(", priority = 0};
            public static readonly Operator CloseBr = new Operator { name = ")", priority = 0};
            public static readonly Operator Or = new Operator { name = "or", priority = 1 };
            public static readonly Operator And = new Operator { name = "and", priority =  2 };
            /// <summary>
            /// The quantifiers share one priority and follow their operand, so each moves to the
            /// output when the next lower-priority operator or the end arrives.
            /// </summary>
            public static readonly Operator Question = new Operator { name = "?", priority = 3  };
            public static readonly Operator Plus =  new Operator { name = "+", priority = 3 };
            public static readonly Operator Star = new Operator { name = "*", priority = 3 };
            public static readonly Operator Not =  new Operator { name = "!", priority = 5 };
        }

        static void aOpenBr(ParserContext p, char c)
        {
            MergeStack(p, Operator.OpenBr);
        }

        /// <summary>
        /// Shunting-yard step for one token. Every token is logged in itemsString, and operands go
        /// straight to itemsStack. A '(' is parked on the operator stack, and a ')' moves operators
        /// out until the matching '(' and discards both brackets. Any other operator first moves
        /// out pending operators of strictly higher priority, so equal priorities stay and chain to
        /// the right.
        /// </summary>
        static void MergeStack(ParserContext p, object newItem)
        {
            p.itemsString.Add(newItem);
      
            if (!(newItem is Operator))
                p.itemsStack.Push(newItem);
            else
            {
                if (newItem == Operator.OpenBr)
                {
                    p.operatorsStack.Push(Operator.OpenBr);
                }
                else if (newItem == Operator.CloseBr)
                {
                    // Stops at the nearest '(' so only operators inside this bracket pair are
                    // moved.
                    while (p.operatorsStack.Count > 0 && !(p.operatorsStack.Peek() == Operator.OpenBr))
                        p.itemsStack.Push(p.operatorsStack.Pop());

                    // No '(' left means this ')' has no partner, as in "a)".
                    if (p.operatorsStack.Count == 0)
                        throw new ArgumentException(
                            string.Format("invalid ')' at position {0}.", p.inputIndex));

                    p.operatorsStack.Pop();
                }
                else
                {
                    Operator op = newItem as Operator;
                    Stack<object> s = new Stack<object>();

                    // Example: in "!a b", And (2) first moves the pending Not (5) to the output,
                    // giving a Not b And.
                    while (p.operatorsStack.Count > 0 &&  p.operatorsStack.Peek().priority > op.priority)
                        p.itemsStack.Push(p.operatorsStack.Pop());
                                
                    p.operatorsStack.Push(op);
                }
            }
        }

        static void aCloseBr(ParserContext p, char c)
        {
            MergeStack(p, Operator.CloseBr);
        }

        static void aPushCharacter(ParserContext p, char c)
        {
            // currentLiteral is null after a finished token, so the first character of the next
            // one recreates the builder.
            if (p.currentLiteral == null)
                p.currentLiteral = new StringBuilder();
            p.currentLiteral.Append(c);
        }

        static void aPopNonterminal(ParserContext p, char c)
        {
            // The builder is set here because ReadLiteral is only entered after aPushCharacter has
            // stored the name's first character.
            GrammarRuleNonterminalItem gtis = new GrammarRuleNonterminalItem(p.currentLiteral.ToString());
            MergeStack(p, gtis);

            p.currentLiteral = null;
        }

        static void aPopTerminal(ParserContext p, char c)
        {
            // An empty quoted string '' leaves currentLiteral null, hence the empty-string
            // terminal.
            GrammarRuleTerminalItem gtis = new GrammarRuleTerminalItem(p.currentLiteral == null ? string.Empty : p.currentLiteral.ToString());
            MergeStack(p, gtis);

            p.currentLiteral = null;
        }

        static void aPushE(ParserContext p, char c)
        {
            // Keeps the first hex digit as a plain character until aPushE_PopE replaces it.
            if (p.currentLiteral == null)
                p.currentLiteral = new StringBuilder();
            p.currentLiteral.Append(c);
        }

        static void aPushE_PopE(ParserContext p, char c)
        {
            p.currentLiteral.Append(c);
            // Example: for "\x41" the last two characters are "41", which parse to 65 and are
            // replaced by the single character 'A'.
            string s = p.currentLiteral.ToString(p.currentLiteral.Length - 2, 2);
            p.currentLiteral.Length -= 2;
            
            p.currentLiteral.Append((char)byte.Parse(s, System.Globalization.NumberStyles.HexNumber));
        }
        
        //
        // ERROR METHODS
        //
        static void erDigitExpected(ParserContext p, char c)
        {
            // Error actions throw ArgumentException carrying inputIndex, so any actions after them
            // in a row never run.
            throw new ArgumentException(string.Format("digit expected at position {0}.", p.inputIndex));
        }

        static void erCloseQuoteExpected(ParserContext p, char c)
        {
            throw new ArgumentException(string.Format("closing quote ' expected at position {0}.", p.inputIndex));
        }

        static void erWhitespaceExpected(ParserContext p, char c)
        {
            throw new ArgumentException(string.Format("whitespace expected at position {0}.", p.inputIndex));
        }

        static void erUnexpected(ParserContext p, char c)
        {
            // Only this message includes the offending character itself.
            throw new ArgumentException(string.Format("unexpected '{0}' at position {1}.", c, p.inputIndex));
        }
    }
}
