using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Alnotor.Eaf
{
    /// <summary>
    /// The broken rules of one validation result; a rule added here points back at that result.
    /// </summary>
    public class BrokenRuleCollection : Collection<BrokenRule>
    {
        ValidationResult validationResult;

        public ValidationResult ValidationResult
        {
            get { return validationResult; }
            internal set
            {
                validationResult = value;
                foreach (BrokenRule rule in this)
                    rule.ValidationResult = value;
            }
        }

        protected override void InsertItem(int index, BrokenRule item)
        {
            base.InsertItem(index, item);
            if (validationResult != null)
                item.ValidationResult = validationResult;
        }

        public void AddRange(IEnumerable<BrokenRule> rules)
        {
            foreach (BrokenRule rule in rules)
                Items.Add(rule);
        }

        public int ErrorsCount { get { return CountOf(BrokenRuleType.Error); } }

        public int WarningsCount { get { return CountOf(BrokenRuleType.Warning); } }

        int CountOf(BrokenRuleType type)
        {
            int n = 0;
            foreach (BrokenRule rule in this)
                if (rule.Definition.RuleType == type)
                    n++;
            return n;
        }
    }

    /// <summary>
    /// The nested results of a validation result.
    /// </summary>
    public class ValidationResultCollection : Collection<ValidationResult>
    {
    }
}
