/*
 * Classifies Excel formula tokens by kind, such as operand, function or operator, plus a subtype
 * marking start and stop or the operand's type.
 */
using System;

namespace ExcelFormulaParser {
    public enum ExcelFormulaTokenType {
        Noop,
        Operand,
        Function,
        Subexpression,
        Argument,
        OperatorPrefix,
        OperatorInfix,
        OperatorPostfix,
        Whitespace,
        Unknown
    }

    public enum ExcelFormulaTokenSubtype {
        Nothing,
        Start,
        Stop,
        Text,
        Number,
        Logical,
        Error,
        Range,
        Math,
        Concatenation,
        Intersection,
        Union
    }
}
