namespace Alnotor.Eaf
{
    /// <summary>
    /// Kind of a broken rule: errors make a validation result invalid, warnings only inform.
    /// </summary>
    public enum BrokenRuleType
    {
        Error,
        Warning,
        Other,
    }

    /// <summary>
    /// A rule's type and its message and details formats ({0}... take the rule's arguments,
    /// {MemberName} the checked member).
    /// </summary>
    public class BrokenRuleDefinition
    {
        BrokenRuleType ruleType;
        string messageFormat;
        string detailsFormat;

        public BrokenRuleDefinition(BrokenRuleType ruleType, string messageFormat, string detailsFormat)
        {
            this.ruleType = ruleType;
            this.messageFormat = messageFormat ?? string.Empty;
            this.detailsFormat = detailsFormat ?? string.Empty;
        }

        public BrokenRuleDefinition(BrokenRuleType ruleType, string messageFormat)
            : this(ruleType, messageFormat, string.Empty)
        {
        }

        public BrokenRuleType RuleType { get { return ruleType; } }

        public string MessageFormat { get { return messageFormat; } }

        public string DetailsFormat { get { return detailsFormat; } }
    }
}
