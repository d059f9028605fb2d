/*
 * Models the outcome of validating an object as a tree: each ValidationResult holds its own broken
 * rules plus nested results for sub-objects. The counts, IsValid, HaveRules and AllBrokenRules
 * recompute by recursing through that tree on every read. A BrokenRule fills its definition's
 * message formats with the member name and arguments, and WriteTo renders only the invalid
 * branches as indented text.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Alnotor.Eaf
{
    public class ValidationResult
    {
        // constructors

        object validatedObject;
        object tag;

        /// <summary>
        /// A null validatedObject throws ArgumentNullException. Null collections become empty ones,
        /// so brokenRules and nestedResults are never null and the recursive members need no null
        /// checks.
        /// </summary>
        public ValidationResult(object validatedObject, BrokenRuleCollection brokenRules, ValidationResultCollection nestedResults)
        {
            if (validatedObject == null) throw new ArgumentNullException("validatedObject");
            this.validatedObject = validatedObject;
            if (brokenRules == null)
                this.brokenRules = new BrokenRuleCollection();
            else
                this.brokenRules = brokenRules;
            if (nestedResults == null)
                this.nestedResults = new ValidationResultCollection();
            else
                this.nestedResults = nestedResults;

            // Comes after the null substitution, so the collection actually kept, possibly a fresh
            // empty one, is the one linked back to this result.
            this.brokenRules.ValidationResult = this;
        }

        public ValidationResult(object validatedObject, BrokenRuleCollection brokenRules)
            : this (validatedObject, brokenRules, new ValidationResultCollection() )
        {
        }

        public ValidationResult(object validatedObject)
            : this(validatedObject, new BrokenRuleCollection(), new ValidationResultCollection() )
        {
        }

        // method for collecting all broken rules from nested results

        private void CollectBrokenRules(BrokenRuleCollection rules)
        {
            // The walk is depth-first: own rules first, then each nested result in order. A root
            // with 2 rules, child A with 1 and child B with 3 yields 6 rules, ordered root, A, B.
            rules.AddRange(brokenRules);
            foreach (ValidationResult r in nestedResults)
                r.CollectBrokenRules(rules);
        }

        // properties

        private string message;
        private BrokenRuleCollection brokenRules;
        private ValidationResultCollection nestedResults;

        public object ValidatedObject { get { return validatedObject; } }

        public object Tag { get { return tag; } set { tag = value; } }

        public string Message { get { return message; } set { message = value; } }

        public BrokenRuleCollection BrokenRules { get { return brokenRules; } }

        public BrokenRuleCollection AllBrokenRules
        {
            get 
            {
                // A new flattened collection is built on each read, so adding to or removing from
                // it leaves BrokenRules unchanged.
                BrokenRuleCollection rules = new BrokenRuleCollection();
                CollectBrokenRules(rules);
                return rules;
            }
        }

        public int ErrorsCount
        {
            get
            {
                // Sums the own count with each nested result's recursive total. For example, 1 own
                // error plus children with 2 and 0 gives 3. WarningsCount recurses the same way.
                int e = brokenRules.ErrorsCount;
                foreach (ValidationResult r in nestedResults)
                    e += r.ErrorsCount;
                return e;
            }
        }

        public int WarningsCount
        {
            get
            {
                int e = brokenRules.WarningsCount;
                foreach (ValidationResult r in nestedResults)
                    e += r.WarningsCount;
                return e;
            }
        }

        public ValidationResultCollection NestedResults { get { return nestedResults; } }

        public bool IsValid
        {
            get
            {
                // Only errors make a result invalid, so a tree with warnings but no errors is
                // valid. The loop stops at the first invalid nested result.
                if (brokenRules.ErrorsCount != 0) return false;
                foreach (ValidationResult r in nestedResults)
                    if (!r.IsValid) 
                        return false;
                return true;
            }
        }

        public bool IsNotValid { get { return !IsValid; } }

        public bool HaveRules
        {
            get
            {
                // Unlike IsValid, any broken rule of any kind counts, so a valid result can still
                // have rules.
                if (brokenRules.Count != 0) return true;
                foreach (ValidationResult r in nestedResults)
                    if (r.HaveRules) 
                        return true;
                return false;
            }
        }

        // writing

        public StringBuilder WriteTo(StringBuilder output, string padding)
        {
            // A valid result writes nothing, so ToString of a valid result is an empty string.
            if (IsValid) return output;
            // Once invalid, every own rule is printed, warnings included, as a space, the padding
            // and the message. A blank line follows even when there are no own rules.
            foreach (BrokenRule r in brokenRules)
                output.Append(' ').Append(padding).Append(r.Message).Append(Environment.NewLine);
            output.Append(Environment.NewLine);

            foreach (ValidationResult r in nestedResults)
            {
                // Valid children are skipped. Each invalid child gets a header at the current
                // padding, and its rules are written one space deeper. With empty padding, the
                // header starts at column 0 and the child's rule lines begin with two spaces.
                if (r.IsValid) continue;
                output.Append(padding).Append("for object '").Append(r.validatedObject).Append("':").Append(Environment.NewLine);
                r.WriteTo(output, padding + ' ');
            }
            return output;
        }

        public StringBuilder WriteTo(StringBuilder output, int padding)
        {
            // A padding of 2 gives a two-space prefix; a negative value makes the string
            // constructor throw ArgumentOutOfRangeException.
            return WriteTo(output, new string(' ', padding));
        }

        public StringBuilder WriteTo(StringBuilder output)
        {
            return WriteTo(output, string.Empty);
        }

        public string GetFullInfo()
        {
            // Covers only this result's own rules, not nested ones.
            string info = "BrokenRules: " + brokenRules.Count + Environment.NewLine;
            foreach (BrokenRule r in brokenRules)
                info += string.Format("  {0}! Member: {1} Message: {2} Details: {3}" + Environment.NewLine, 
                    r.Definition.RuleType, r.MemberName, r.Message, r.Details);
            return info;
        }

        public override string ToString()
        {
            return WriteTo(new StringBuilder()).ToString();
        }

    }

    // ---------------------- BrokenRule -------------------

    public class BrokenRule
    {
        ValidationResult validationResult;
        BrokenRuleDefinition definition;

        object obj;
        object tag;
        System.Reflection.MemberInfo member;
        // can be null

        string message;
        string details; // additional details

        /// <summary>
        /// The definition must be non-null, since both formats are read here. {MemberName} is
        /// replaced before string.Format fills {0}, {1} from messageArgs. For example,
        /// "{MemberName} must be at least {0}" with member Age and argument 18 gives "Age must be
        /// at least 18". Without a member it reads "(Unknown) must be at least 18". Message and
        /// Details are fixed from then on.
        /// </summary>
        public BrokenRule(BrokenRuleDefinition definition, object obj, System.Reflection.MemberInfo member, params object[] messageArgs)
        {
            this.definition = definition;
            this.obj = obj;
            this.member = member;
            message = string.Format(definition.MessageFormat.Replace("{MemberName}", MemberName), messageArgs);
            details = string.Format(definition.DetailsFormat.Replace("{MemberName}", MemberName), messageArgs);
        }

        /// <summary>
        /// Passes null as the member, so MemberName becomes "(Unknown)" and messageArgs is empty.
        /// </summary>
        public BrokenRule(BrokenRuleDefinition definition, object obj)
            : this(definition, obj, null)
        {
        }

        public BrokenRule(BrokenRuleDefinition definition)
            : this(definition, null, null)
        {
        }

        // result validation

        public ValidationResult ValidationResult { get { return validationResult; } internal set { validationResult = value; } }

        public BrokenRuleDefinition Definition { get { return definition; } }

        public object Obj { get { return obj; } }

        public object Tag { get { return tag; } set { tag = value; } }

        public System.Reflection.MemberInfo Member { get { return member; } }

        public string MemberName { get { return member == null ? "(Unknown)" : member.Name; } }

        public string Message { get { return message; } }

        public string Details { get { return details; } }

        /// <summary>
        /// Value equality compares definition, details, member name, message, member, object and
        /// tag; the owning ValidationResult is not compared. Definition must be non-null.
        /// </summary>
        public override bool Equals(object obj)
        {
            BrokenRule br = obj as BrokenRule;
            if (br == null) return false;

            if (ReferenceEquals(this, br)) return true;

            if (!Definition.Equals(br.Definition)) return false;

            if (string.Compare(Details, br.Details) != 0) return false;
            if (string.Compare(MemberName, br.MemberName) != 0) return false;
            if (string.Compare(Message, br.Message) != 0) return false;

            // Two null members match, while a null against a non-null member does not; Obj is
            // checked the same way.
            if (Member != null)
            {
                if (!Member.Equals(br.Member)) return false;
            }
            else
            {
                if (br.Member != null) return false;
            }

            if (Obj != null)
            {
                if (!Obj.Equals(br.Obj)) return false;
            }
            else
            {
                if (br.Obj != null) return false;
            }

            if (Tag != null)
            {
                if (Tag != null && br.Tag != null && !Tag.Equals(br.Tag)) return false;
            }
            else
            {
                if (br.Tag != null) return false;
            }

            return true;
        }
    }
}
