/*
 * Turns a short text command into an RfidCommand object that reads, writes, filters and locks RFID
 * tag memory. A lexer and grammar built once in the static constructor parse the text into a tree
 * of CodeItems. Parse then looks up the clauses in a fixed order (read, write, where, in, lock)
 * and hands each to a Parse_* helper that fills the command. Values written as {…} expressions
 * become Binding objects with a property path instead of literal values. Clause order matters:
 * lock settings are applied to write parameters that Parse_Write has already added.
 */
using System;
using System.Collections.Generic;
using Alnotor.DataCollection;
using Alnotor.Parsing;
using Alnotor.Parsing.Parsers;
using Alnotor.Execution.Bindings;
using Enum = System.Enum;
using Rule = Alnotor.Parsing.GrammarRule;

namespace MelleVia
{
    /// <summary>
    /// Stateless apart from the shared static parser; every method is static and works only on the
    /// CodeItem tree it is given.
    /// </summary>
    internal class RfidCommandParserV2
    {
        /// <summary>
        /// Builds the token set and grammar rules a single time and stores the resulting Parser in
        /// the static field used by every Parse call.
        /// </summary>
        static RfidCommandParserV2()
        {
            // Both multi-character literals and the single-character literals they start with are
            // listed, such as "==" with "=" and "::" with ":".
            Lexer lexer = new Lexer(
                Lexemes.Whitespace,
                new Literal("0x"),
                Lexemes.Digits,
                new Literal("::"),
                new Literal(":"),
                new Literal("?"),
                new Literal("=="),
                new Literal("="),
                new Literal("["),
                new Literal("]"),
                new Literal("!="),
                new Literal(">="),
                new Literal("<="),
                new Literal("||"),
                new Literal("&&"),
                new Literal("+"),
                new Literal("-"),
                new Literal("."),
                new Literal(","),
                new Literal("("),
                new Literal(")"),
                new Literal("{"),
                new Literal("}"),
                new Literal("*"),
                new Literal("\""),
                new Literal(@"\"""),
                Lexemes.Name,
                Lexemes.Symbols
                );
             // Whitespace tokens are skipped, but the grammar still names optional 'ws' items, so
             // the rules match with or without spaces.
             lexer.SkipWhitespaces = true;
            
            // The second argument is passed as true; "command" is the root rule that each parse
            // starts from.
            Grammar grammar = new Grammar("command", true);
            // Every clause is optional, so an empty string is accepted. 'where' may follow either
            // read or write, and 'in' may come before or after a where clause, as in "read
            // tid(0,4) where epc(4,2)==5 in S1".
            grammar.GrammarRules.Add("command", "read? ws? in? ws? where? ws? write? ws? where? ws? in? ws? lock? ws?");
            grammar.GrammarRules.Add("read", "'read' (ws read_params)? ws?");
            grammar.GrammarRules.Add("read_params", "read_param (ws? ',' ws? read_param)*");
            grammar.GrammarRules.Add("read_param", "named_custom_field | known_field");
            grammar.GrammarRules.Add("named_custom_field", "variable_name ws? '=' ws? custom_field");
            grammar.GrammarRules.Add("variable_name", "name");

            // Unlike 'read', 'write' needs at least one parameter after the keyword.
            grammar.GrammarRules.Add("write", "'write' ws write_params ws?");
            grammar.GrammarRules.Add("write_params", "write_param (',' ws? write_param)*");
            grammar.GrammarRules.Add("write_param", "write_field ws? '=' ws? ('(' ws? convertion ws? ')' ws?)? value ws?");
            grammar.GrammarRules.Add("write_field", "bank_ref | known_field");

            // Conditions can only be joined with 'and' or '&&'; no 'or' form is defined.
            grammar.GrammarRules.Add("where", "'where' ws condition (ws? lop ws? condition)*");
            // A condition compares a bank reference or known field for equality only, with an
            // optional cast such as "(hex)" before it.
            grammar.GrammarRules.Add("condition", "('(' ws? convertion ws? ')' ws?)? (bank_ref | known_field) ws? '==' ws? value");
            grammar.GrammarRules.Add("custom_field", "('(' ws? convertion ws? ')')? ws? bank_ref");


            grammar.GrammarRules.Add("convertion", "'hex' | 'int' | 'uint' | 'ansi' | 'ascii'");
            grammar.GrammarRules.Add("as", "'as' ws? name");

            // Examples are "epc(2, 4)" with an offset and a length, "user(0, *)" with '*' for the
            // length, and "tid(0)" with only an offset. Plain numbers are read as bytes, as
            // ParseInt shows.
            grammar.GrammarRules.Add("bank_ref", "bank_name ws? '(' ws? from ws? (',' ws? (length | '*'))? ws? ')'");

            Rule bankNameRule = grammar.GrammarRules.Add("bank_name", "'tagid' | 'epc' | 'tid' | 'user' | 'reserved'");
            // Reports an error naming the current token whenever a bank name doesn't match one of
            // the five allowed words.
            bankNameRule.Failed += delegate(object o, GrammarRuleFailedEventArgs e)
                                       {
                                           e.ParsingSession.Problems.Add(new ParsingProblem(ParsingProblemType.Error,
                                                                                            e.CodePosition,
                                                                                            string.Format(
                                                                                                "Unknown memory bank '{0}'",
                                                                                                e.TokensReader.
                                                                                                    CurrentToken)));
                                       };
            
            grammar.GrammarRules.Add("in", "'in' ws? session_name");

            // Session names match only in these upper- or lower-case spellings, or as an
            // expression whose value isn't known until the expression is evaluated.
            grammar.GrammarRules.Add("session_name", "'S0' | 'S1' | 'S2' | 'S3' | 's0' | 's1' | 's2' | 's3' | expression");

            grammar.GrammarRules.Add("lock_params", "lock_param (',' ws? lock_param)*");
            grammar.GrammarRules.Add("lock_value", "'true' | 'True' | 'false' | 'False' | expression");
            // When there is no "= value", Parse_Lock treats the bank as locked (true).
            grammar.GrammarRules.Add("lock_param", "lock_field (ws? '=' ws? lock_value)?");
            grammar.GrammarRules.Add("lock_field", "'all' | 'All' | bank_name");
            grammar.GrammarRules.Add("lock", "'lock' ws lock_params ws?");

            // At parse time an unknown field name only adds a warning; Parse_KnownField later
            // throws for the same name.
            grammar.GrammarRules.Add("known_field", "(name | digits)+ (ws? '.' ws? (name | digits)+)*").Successed +=
                delegate(object o, GrammarRuleSuccessedEventArgs e)
                {
                    string fieldName = e.CodeItem.GetCode();

                    KnownRfidField field = KnownRfidFields.Get(fieldName);
                    if (field == null)
                    {
                        e.ParsingSession.Problems.Add(new ParsingProblem(ParsingProblemType.Warning,
                                                                         e.ParsingSession.CodeReader.CurrentCodePosition,
                                                                         string.Format(SR.Unknown_rfid_field, fieldName)));
                    }
                };
            grammar.GrammarRules.Add("from", "number | expression");
            grammar.GrammarRules.Add("length", "number | expression");
            grammar.GrammarRules.Add("lop", "'and' | '&&'");

            grammar.GrammarRules.Add("value", "number | string | known_value | expression");

            // The lexer returns "0x" and the digits as separate tokens, and the 'b' suffix marks
            // the number as a bit count rather than a byte count.
            grammar.GrammarRules.Add("number", "'0x'? digits 'b'?");
            // A string is any run of tokens other than a double quote, written between double
            // quotes; Parse_Value removes the quotes.
            grammar.GrammarRules.Add("string", "'\"' (!'\"')* '\"'");

            grammar.GrammarRules.Add("expression", "'{' expr '}'");

            Rule knownValueRule = grammar.GrammarRules.Add("known_value", "'epc' | 'sgtin' | 'sscc' | 'gdti' | 'giai' | 'ansi' | 'eanucc' | 'lib' | 'default96' | 'default224' | 'monza3' | 'monza4d' | 'monza4e' | 'monza4qt' | 'higgs3' | 'higgs4'");
            // Uses the same lookup as Parse_KnownValue, but only warns here, because the grammar
            // already limits this rule to words that the lookup knows.
            knownValueRule.Successed +=
                delegate(object o, GrammarRuleSuccessedEventArgs e)
                    {
                        object value = Parse_KnownValue_Impl(e.CodeItem);
                        if(value == null)
                        {
                            e.ParsingSession.Problems.Add(new ParsingProblem(ParsingProblemType.Warning,
                                                                             e.ParsingSession.CodeReader.CurrentCodePosition,
                                                                             string.Format(SR.Unknown_value, e.CodeItem.GetCode())));
                        }

                    };

            // The 'expr' rule that 'expression' uses comes from the expressions grammar added
            // here.
            grammar.ReferenceGrammars.Add(ExpressionsParser.Grammar);
            parser = new Parser(lexer, grammar);
        }

        /// <summary>
        /// Assigned only by the static constructor and shared by every call to Parse.
        /// </summary>
        private static Parser parser;

        /// <summary>
        /// Returns null when the text has neither a read nor a write clause. If both are present
        /// the command is created as an RfidReadCommand, and each later helper receives it through
        /// an 'as' cast to the type that helper expects.
        /// </summary>
        public static RfidCommand Parse(string command)
        {
            RfidCommand result = null;

            Code code = parser.Parse(command);

            // Shallow lookups find only clauses that are direct children of the command body.
            CodeItem readCI = code.Body.FindFirstShallow("read");
            if (readCI != null)
            {
                result = new RfidReadCommand();
                Parse_Read(result as RfidReadCommand, readCI);
            }

            CodeItem writeCI = code.Body.FindFirstShallow("write");
            if (writeCI != null)
            {
                if(result == null)
                    result = new RfidWriteCommand();

                // The 'as' cast gives null when the command object is not an RfidWriteCommand.
                Parse_Write(result as RfidWriteCommand, writeCI);
            }

            CodeItem whereCI = code.Body.FindFirstShallow("where");
            if (whereCI != null)
            {
                // The grammar allows two 'where' clauses, but only the first one found is used. A
                // where clause with neither read nor write is ignored.
                Parse_Where(result, whereCI);
            }

            CodeItem inCI = code.Body.FindFirstShallow("in");
            if(inCI != null)
            {
                // Parse_In returns without doing anything when the cast gives null, so an 'in'
                // clause takes effect only on read commands.
                Parse_In(result as RfidReadCommand, inCI);
            }

            CodeItem lockCI = code.Body.FindFirstShallow("lock");
            if(lockCI != null)
            {
                // Runs after Parse_Write, because lock settings are applied only to write
                // parameters that already exist; Parse_Lock ignores a command that is not an
                // RfidWriteCommand.
                Parse_Lock(result as RfidWriteCommand, lockCI);
            }

            return result;
        }

        #region Parse

        /// <summary>
        /// Adds one read parameter per field. A read clause with no parameters leaves ReadParams as
        /// it is.
        /// </summary>
        private static void Parse_Read(RfidReadCommand command, CodeItem read)
        {
            CodeItem readParamsCI = read.FindFirstDeep("read_params");
            if (readParamsCI != null)
            {
                // Known fields are added before named custom fields, so "read a=user(0,2),
                // tid.serial" puts the tid field first in ReadParams.
                IList<CodeItem> knownFields = new List<CodeItem>(readParamsCI.FindAllShallow("known_field"));
                foreach (CodeItem kfCI in knownFields)
                {
                    KnownRfidField field = Parse_KnownField(kfCI);
                    if (field == null)
                    {
                        // The same name already raised a warning during parsing, but reaching here
                        // it stops the whole parse with an exception.
                        throw new ArgumentException(string.Format(SR.Unknown_rfid_field, kfCI), "command");
                    }

                    command.ReadParams.Add(new RfidCommandReadParam(field));
                }

                // Only custom fields given a name (name = bank_ref) can be read, so each one
                // carries an alias.
                IList<CodeItem> custom = new List<CodeItem>(readParamsCI.FindAllShallow("named_custom_field"));
                foreach (CodeItem cfCI in custom)
                {
                    CustomRfidField field = Parse_CustomField(cfCI);
                    command.ReadParams.Add(new RfidCommandReadParam(field));
                }
            }
        }

        /// <summary>
        /// Builds one RfidCommandWriteParam per write_param, in source order. Each holds the field,
        /// an optional conversion, and either a literal value or an expression binding.
        /// </summary>
        private static void Parse_Write(RfidWriteCommand command, CodeItem write)
        {
            CodeItem writeParamsCI = write.FindFirstDeep("write_params");
            if (writeParamsCI != null)
            {
                foreach (CodeItem writeParamCI in writeParamsCI.FindAllShallow("write_param"))
                {
                    RfidField field = Parse_WriteField(writeParamCI.FindFirstShallow("write_field"));
                    if (field == null)
                    {
                        throw new ArgumentException(string.Format(SR.Unknown_rfid_field, writeParamCI), "command");
                    }
                    
                    // The value starts as null and is set below, or stays null when the value is a
                    // Binding.
                    RfidCommandWriteParam parameter = new RfidCommandWriteParam(field, null); 

                    CodeItem convCi = writeParamCI.FindFirstDeep("convertion");
                    if(convCi != null)
                    {
                        // The case-insensitive parse maps the grammar words hex, int, uint, ansi
                        // and ascii onto CustomRfidFieldConvertion members of the same names.
                        parameter.Convertion= (CustomRfidFieldConvertion)Enum.Parse(typeof(CustomRfidFieldConvertion), convCi.GetCode(), true);
                    }
                    
                    // For "epc(4,2) = {x+1}" the result is a Binding with Path "Value", added to
                    // Bindings so the expression is evaluated later; literals go straight into
                    // Value.
                    object valueCi = Parse_Value(writeParamCI);
                    if (valueCi is Binding)
                    {
                        parameter.Bindings.Add((Binding)valueCi);
                    }
                    else
                    {
                        parameter.Value = valueCi;
                    }

                    command.WriteParams.Add(parameter);
                }
            }
        }

        /// <summary>
        /// Adds one where parameter per condition to any command kind, with the field and value
        /// handled the same way as in Parse_Write.
        /// </summary>
        private static void Parse_Where(RfidCommand command, CodeItem where)
        {
            if(command == null)
                return;

            foreach (CodeItem conditionCI in where.FindAllShallow("condition"))
            {
                // For a bank reference the optional "(conv)" cast is read inside
                // Parse_CustomField. For a known field it is not read at all.
                RfidField field = Parse_WhereField(conditionCI);
                RfidCommandWhereParam param = new RfidCommandWhereParam(field, null);
                object value = Parse_Value(conditionCI);
                if (value is Binding)
                {
                    param.Bindings.Add((Binding)value);
                }
                else
                {
                    param.Value = value;
                }

                command.WhereParams.Add(param);
            }
        }

        /// <summary>
        /// Sets the inventory session from the text, such as "in s2"; any name the enum doesn't
        /// accept, including a {…} expression, leaves Session as it was.
        /// </summary>
        private static void Parse_In(RfidReadCommand result, CodeItem inCi)
        {
            if(result == null)
                return;

            CodeItem sessionName = inCi.FindFirstShallow("session_name");

            string sn = sessionName.GetCode();

            try
            {
                // The case-insensitive parse lets "s1" and "S1" both match.
                result.Session = (InventorySession)Enum.Parse(typeof (InventorySession), sn, true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies permalock settings to the write parameters already added to the command, matched
        /// by memory bank or to all of them.
        /// </summary>
        private static void Parse_Lock(RfidWriteCommand rfidWriteCommand, CodeItem lockSection)
        {
            if(rfidWriteCommand == null)
                return;

            CodeItem lockParams = lockSection.FindFirstDeep("lock_params");
            if(lockParams != null)
            {
                foreach(CodeItem lockParam in lockParams.FindAllShallow("lock_param"))
                {
                    bool all = false;
                    // RfidBankId.None is only a starting value; it is replaced whenever the field
                    // is not "all".
                    RfidBankId bankId = RfidBankId.None;

                    CodeItem lockFieldCi = lockParam.FindFirstShallow("lock_field");
                    // The grammar always puts a lock_field first in each lock_param, so this throw
                    // marks a tree that breaks the grammar.
                    if(lockFieldCi == null)
                        throw new Exception("");

                    // The compare ignores case, so both "all" and "All" are accepted.
                    if(lockFieldCi.GetCode().ToLower() == "all")
                    {
                        all = true;
                    }
                    else
                    {
                        bankId = Parse_BankId(lockFieldCi);
                    }

                    CodeItem lockValueCi = lockParam.FindFirstShallow("lock_value");
                    // A bank with no "= value" gets true, so "lock epc" permalocks every EPC write
                    // parameter.
                    bool value = true;
                    Binding binding = null;

                    if(lockValueCi != null)
                    {
                        // For "lock user={flag}" a single Binding with Path "Permalocked" is
                        // created and added to every matching write parameter.
                        CodeItem expressionBodyCi = lockValueCi.FindFirstShallow("expr");
                        if (expressionBodyCi != null)
                        {
                            binding = new Binding{Path = "Permalocked", Expression = expressionBodyCi.GetCode()};
                        }
                        else
                        {
                            value = Convertion.ToBoolean(lockValueCi.GetCode());
                        }
                    }

                    // With 'all' the value or binding goes to every write parameter, whatever its
                    // bank.
                    if(all)
                    {
                        foreach(RfidCommandWriteParam command in rfidWriteCommand.WriteParams)
                        {
                            if(binding == null)
                            {
                                command.Permalocked = value;
                            }
                            else
                            {
                                command.Bindings.Add(binding);
                            }
                        }

                        // Exits the lock_param loop, so any lock parameters after "all" are not
                        // processed.
                        break;
                    }
                    else
                    {
                        // Matching compares the field's bank with the locked bank. With "lock
                        // tid=false" only parameters whose field is in the TID bank are changed,
                        // and if none match, nothing happens.
                        foreach(RfidCommandWriteParam command in rfidWriteCommand.WriteParams)
                        {
                            if(command.Field.BankId == bankId)
                            {
                                if(binding == null)
                                {
                                    command.Permalocked = value;
                                }
                                else
                                {
                                    command.Bindings.Add(binding);
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion
        #region Parse utils

        /// <summary>
        /// Gives a CustomRfidField when the item contains a bank reference, or otherwise the
        /// registered known field. It throws when the item has neither.
        /// </summary>
        private static RfidField Parse_BankOrKnownField(CodeItem fieldCode)
        {
            CodeItem bankrefCi = fieldCode.FindFirstShallow("bank_ref");
            if (bankrefCi != null)
            {
                CustomRfidField result = Parse_CustomField(fieldCode);
                // A 'tagid' reference is given as EPC memory shifted by 32 bits. For example,
                // "tagid(0,12)" becomes the EPC bank with offset 32 and length 96.
                if (result.BankId == RfidBankId.None)
                {
                    result.BankId = RfidBankId.EPC;
                    result.OffsetInBits += 32;
                }
                return result;
            }

            // Checked only when no bank reference was found, so a bank reference takes priority.
            CodeItem knownFieldCi = fieldCode.FindFirstShallow("known_field");
            if (knownFieldCi != null)
            {
                return Parse_KnownField(knownFieldCi);
            }
            
            throw new ArgumentException();
        }

        private static RfidField Parse_WriteField(CodeItem fieldCode)
        {
            return Parse_BankOrKnownField(fieldCode);
        }

        private static RfidField Parse_WhereField(CodeItem fieldCode)
        {
            return Parse_BankOrKnownField(fieldCode);
        }

        /// <summary>
        /// Looks up the field by its exact source text, dots included, and throws ArgumentException
        /// when the registry returns null.
        /// </summary>
        private static KnownRfidField Parse_KnownField(CodeItem fieldCode)
        {
            string fieldName = fieldCode.GetCode();
            KnownRfidField field = KnownRfidFields.Get(fieldName);
            if (field == null)
            {
                throw new ArgumentException(string.Format(SR.Unknown_rfid_field, fieldName), "command");
            }

            return field;
        }

        /// <summary>
        /// Builds a custom field from a named read field, a write field or a condition. The offset
        /// and length start at 0 and are then set by Parse_BankRef.
        /// </summary>
        private static CustomRfidField Parse_CustomField(CodeItem fieldCode)
        {
            CodeItem variableNameCI = fieldCode.FindFirstDeep("variable_name");

            // The field is read as hex unless a "(conv)" cast is written.
            CustomRfidFieldConvertion convertion = CustomRfidFieldConvertion.Hex;
            CodeItem convCI = fieldCode.FindFirstDeep("convertion");
            if (convCI != null)
            {
                convertion = (CustomRfidFieldConvertion)Enum.Parse(typeof(CustomRfidFieldConvertion), convCI.GetCode(), true);
            }

            RfidBankId bankId = Parse_BankId(fieldCode);

            string alias = null;
            if (variableNameCI != null)
            {
                alias = variableNameCI.GetCode();
            }

            // The alias is null for unnamed fields such as those in write and where clauses.
            CustomRfidField result = new CustomRfidField(alias, bankId, 0, 0, convertion);

            Parse_BankRef(fieldCode, result);
            return result;
        }

        /// <summary>
        /// Sets the bank, then the offset and length in bits from literal numbers. When either is a
        /// {…} expression it adds a Binding with Path "FromBit" or "LengthInBits", and the matching
        /// property keeps its current value.
        /// </summary>
        private static void Parse_BankRef(CodeItem field, CustomRfidField commandField)
        {
            commandField.BankId = Parse_BankId(field);

            CodeItem from = field.FindFirstShallow("from");
            if (from != null)
            {
                // A literal offset such as "4" becomes 32 bits, and "0x4b" stays 4 bits (see
                // ParseInt).
                CodeItem expressionBodyCi = from.FindFirstShallow("expr");
                if (expressionBodyCi != null)
                {
                    commandField.Bindings.Add(new Binding {Path = "FromBit", Expression = expressionBodyCi.GetCode()});
                }
                else
                {
                    commandField.OffsetInBits = ParseInt(from.GetCode(), true);
                }


                // The length is looked at only when an offset is present. The grammar puts '*'
                // outside the 'length' rule, so "user(0,*)" leaves LengthInBits at the 0 set by
                // the constructor.
                CodeItem length = field.FindFirstShallow("length");
                if (length != null)
                {
                    CodeItem lengthExpressionBodyCi = length.FindFirstShallow("expr");
                    if (lengthExpressionBodyCi != null)
                    {
                        commandField.Bindings.Add(new Binding {Path = "LengthInBits", Expression = lengthExpressionBodyCi.GetCode()});
                    }
                    else
                    {
                        commandField.LengthInBits = ParseInt(length.GetCode(), true);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a Binding for an expression, a Type or chip model for a known word, a string
        /// without its quotes, or a number from RfidCommandParserV1.ParseUint, checked in that
        /// order. It throws InvalidProgramException when none of these is found.
        /// </summary>
        private static object Parse_Value(CodeItem conditionCode)
        {
            CodeItem valueCode = conditionCode.FindFirstDeep("value");

            // A {…} expression is checked first, so its contents are never taken as a literal.
            CodeItem expressionBodyCi = valueCode.FindFirstShallow("expr");
            if (expressionBodyCi != null)
            {
                return new Binding{Path = "Value", Expression = expressionBodyCi.GetCode()};
            }

            CodeItem knownValueCi = valueCode.FindFirstShallow("known_value");
            if (knownValueCi != null)
            {
                return Parse_KnownValue(knownValueCi);
            }

            CodeItem stringCi = valueCode.FindFirstShallow("string");
            if(stringCi != null)
            {
                string temp = stringCi.GetCode();
                // Removes the first and last characters, the quotes, so "\"abc\"" gives abc.
                return temp.Substring(1, temp.Length - 2);
            }

            // A '0x' prefix makes the digits token read as hexadecimal; a 'b' suffix is ignored,
            // and a hexadecimal digit run containing letters is not recognised at all.
            CodeItem digitCI = valueCode.FindFirstShallow("digits");
            if (digitCI != null)
            {
                // The text after "0x" is parsed as hex and turned back into a decimal string, so
                // "0x10" reaches ParseUint as "16".
                if (valueCode.GetCode().Trim().StartsWith("0x"))
                {
                    return RfidCommandParserV1.ParseUint(ulong.Parse(digitCI.GetCode(), System.Globalization.NumberStyles.HexNumber).ToString());
                }
                return RfidCommandParserV1.ParseUint(digitCI.GetCode());
            }

            throw new InvalidProgramException();
        }

        /// <summary>
        /// Throws on words the lookup doesn't know; the grammar's warning for the same word is only
        /// informational.
        /// </summary>
        private static object Parse_KnownValue(CodeItem known)
        {
            object knownValue = Parse_KnownValue_Impl(known);
            if(knownValue != null)
                return knownValue;

            throw new ArgumentException();
        }

        /// <summary>
        /// Maps known value words, case-sensitively, to identifier types or to chip models from
        /// RfidChipModels. It returns null for any other word, so its callers decide whether that
        /// is a warning or an error.
        /// </summary>
        private static object Parse_KnownValue_Impl(CodeItem known)
        {
            string knownString = known.GetCode();
            if (knownString == "epc")
                return typeof(GS1.Epc);
            if (knownString == "sgtin")
                return typeof(GS1.Epc.Sgtin);
            if (knownString == "sscc")
                return typeof(GS1.Epc.Sscc);
            if (knownString == "giai")
                return typeof(GS1.Epc.Giai);
            if (knownString == "gdti")
                return typeof(GS1.Epc.Gdti);
            if (knownString == "ansi")
                return typeof(ANSI.AnsiUii);
            if (knownString == "eanucc")
                return typeof(ISO.EANUCC);
            if (knownString == "lib")
                return typeof(ISO.LibraryUii);
            if (knownString == "default96")
                return RfidChipModels.Default96bit;
            if (knownString == "default224")
                return RfidChipModels.Default224bit;
            if (knownString == "monza3")
                return RfidChipModels.Monza3;
            if (knownString == "monza4d")
                return RfidChipModels.Monza4D;
            if (knownString == "monza4e")
                return RfidChipModels.Monza4E;
            if (knownString == "monza4qt")
                return RfidChipModels.Monza4QT;
            if (knownString == "higgs3")
                return RfidChipModels.Higgs3;
            if (knownString == "higgs4")
                return RfidChipModels.Higgs4;

            return null;
        }

        /// <summary>
        /// Finds the bank from a bank_ref item or, failing that, a bank_name item, and maps its
        /// matched literal to RfidBankId. 'tagid' maps to None, which Parse_BankOrKnownField then
        /// turns into EPC.
        /// </summary>
        private static RfidBankId Parse_BankId(CodeItem field)
        {

            // A lock_field holds bank_name directly, while field items hold it within bank_ref;
            // this fallback covers both.
            CodeItem bankRef = field.FindFirstShallow("bank_ref");
            if (bankRef == null)
                bankRef = field.FindFirstShallow("bank_name");

            if (bankRef.MatchingLiteral == "tagid")
                return RfidBankId.None;
            if (bankRef.MatchingLiteral == "epc")
                return RfidBankId.EPC;
            if (bankRef.MatchingLiteral == "tid")
                return RfidBankId.TID;
            if (bankRef.MatchingLiteral == "user")
                return RfidBankId.USER;
            if (bankRef.MatchingLiteral == "reserved")
                return RfidBankId.RESERVED;

            throw new ArgumentException();
        }

        /// <summary>
        /// Converts a size literal to a count. With bIsBits true, a plain or 0x number is taken as
        /// bytes and multiplied by 8, while a 'b' suffix keeps the number as bits. With bIsBits
        /// false the two factors swap.
        /// </summary>
        private static int ParseInt(string str, bool bIsBits)
        {
            int factor1 = 1, factor2 = 1;

            // For example, with bIsBits true, "4" gives 32, "4b" gives 4, "0x10" gives 128 and
            // "0x10b" gives 16.
            if (bIsBits)
            {
                factor2 = 8;
            }
            else
            {
                factor1 = 8;
            }


            // '*' means "to the end" and is returned as -1 before any parsing is tried.
            if(str == "*")
                return -1;

            // This is checked before the plain "0x" case, so the 'b' is removed and the hex digits
            // in between (characters 2 to Length-2) are parsed.
            if (str.EndsWith("b") && str.StartsWith("0x"))
            {
                return int.Parse(str.Substring(2, str.Length - 3), System.Globalization.NumberStyles.HexNumber)*factor1;
            }
            if (str.StartsWith("0x"))
            {
                return int.Parse(str.Substring(2), System.Globalization.NumberStyles.HexNumber) * factor2;
            }

            if (str.EndsWith("b"))
            {
                return int.Parse(str.Substring(0, str.Length - 1), System.Globalization.NumberStyles.Integer) * factor1;
            }
            return int.Parse(str)*factor2;
        }

        #endregion
    }
}
