// The validation attributes of ATOL Online's request models, in no part: written from their callers (a message key
// translated through LR when the attribute's error is formatted).
using System.ComponentModel.DataAnnotations;

namespace Alnotor.Compact.Core
{
    public sealed class LocalizedRequiredAttribute : RequiredAttribute
    {
        public LocalizedRequiredAttribute(string message) { ErrorMessage = message; }

        public override string FormatErrorMessage(string name) => LR.Get(ErrorMessageString);
    }

    public sealed class LocalizedStringLengthAttribute : StringLengthAttribute
    {
        public LocalizedStringLengthAttribute(int maximumLength, string message) : base(maximumLength) { ErrorMessage = message; }

        public LocalizedStringLengthAttribute(int maximumLength, int minimumLength, string message) : this(maximumLength, message) { MinimumLength = minimumLength; }

        public override string FormatErrorMessage(string name) => LR.Get(ErrorMessageString);
    }

    public sealed class LocalizedMinLengthAttribute : MinLengthAttribute
    {
        public LocalizedMinLengthAttribute(int length, string message) : base(length) { ErrorMessage = message; }

        public override string FormatErrorMessage(string name) => LR.Get(ErrorMessageString);
    }

    public sealed class LocalizedRegularExpressionAttribute : RegularExpressionAttribute
    {
        public LocalizedRegularExpressionAttribute(string pattern, string message) : base(pattern) { ErrorMessage = message; }

        public override string FormatErrorMessage(string name) => LR.Get(ErrorMessageString);
    }
}
