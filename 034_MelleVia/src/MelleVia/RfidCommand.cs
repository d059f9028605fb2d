namespace MelleVia
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using RfidCommands;

    /// <summary>
    /// Encapsulates an operation over RFID tags.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public abstract class RfidCommand : MarshalByRefObject, IRfidCommand
    {
        /// <summary>
        /// Assigned once per instance, so two commands never share an identifier unless a subclass
        /// overrides Id.
        /// </summary>
        private string id = Guid.NewGuid().ToString();
        public readonly RfidCommandParamCollection<RfidCommandWhereParam> WhereParams = new RfidCommandParamCollection<RfidCommandWhereParam>();

        /// <summary>
        /// Instantiates a RFID command.
        /// </summary>
        protected RfidCommand()
        {
        }

        /// <summary>
        /// Encapsulates an identifier of this command.
        /// </summary>
        public virtual string Id
        {
            get { return this.id; }
        }

        public int AccessPassword { get; set; }

        /// <summary>
        /// Gets an abstract chip appropriate for processing this command.
        /// </summary>
        /// <param name="bankId">Bank ID to narrow a minimal chip selection criteria.</param>
        /// <returns>Returns chip model capable of processing the command or Default chip if no explicit chips mentioned at all.</returns>
        public RfidChipModel GetMinimalRfidChip(RfidBankId bankId)
        {
            // Picks the mentioned chip with the smallest bank for the given bank; on a tie the
            // first one enumerated wins.
            RfidChipModel minChip = null;
            foreach (RfidChipModel chip in this.EnumerateMentionedRfidChips())
            {
                if (minChip == null || chip.GetBankMaxSize(bankId) < minChip.GetBankMaxSize(bankId))
                {
                    minChip = chip;
                }
            }

            if (minChip != null)
            {
                return minChip;
            }

            // With no chip or TID condition among the filters, the default chip model is used.
            return RfidChipModels.Default96bit;
        }

        /// <summary>
        /// Yields one chip per Chip condition holding a chip model and per TID condition holding a
        /// TID bank or a string; other value types are skipped.
        /// </summary>
        private IEnumerable<RfidChipModel> EnumerateMentionedRfidChips()
        {
            foreach (RfidCommandWhereParam param in this.WhereParams)
            {
                if (param.Field == KnownRfidFields.Chip && param.Value is RfidChipModel)
                {
                    yield return param.Value as RfidChipModel;
                }

                if (param.Field == KnownRfidFields.TID)
                {
                    if (param.Value is RfidTag.TID_BANK)
                    {
                        yield return (param.Value as RfidTag.TID_BANK).ChipModel;
                    }
                    else if (param.Value is string)
                    {
                        // A string TID is decoded here, so a string it cannot decode fails the
                        // chip lookup itself.
                        yield return RfidTag.TID_BANK.Decode(param.Value as string, false).ChipModel;
                    }
                }
            }
        }

        /// <summary>
        /// Applies post-filters to last read tag.
        /// </summary>
        public bool ApplyPostFilters(RfidTag tag)
        {
            // Fixed fields have a known offset and length, so only fields lacking one are checked
            // against the read tag here.
            foreach (RfidCommandWhereParam where in System.Linq.Enumerable.Where(this.WhereParams, x => !x.Field.IsFixed))
            {
                // All conditions must hold; the first mismatch rejects the tag.
                if (where.IsFalse(tag))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks contradictions between query conditions.
        /// </summary>
        /// <example>Write value == "2" WHERE value == "1", null == "1" and "1" == "2".</example>
        protected void Validate_CheckContradictingWhereConditions(Dictionary<RfidField, KeyValuePair<RfidCommandParam, RfidCommandWhereParam>> lookup, RfidCommandParam relatedParam, RfidCommandWhereParam condition)
        {
            KeyValuePair<RfidCommandParam, RfidCommandWhereParam> visited;
            // The first condition seen for a field is recorded, and later conditions on the same
            // field are compared against it.
            if (!lookup.TryGetValue(condition.Field, out visited))
            {
                lookup.Add(condition.Field, new KeyValuePair<RfidCommandParam, RfidCommandWhereParam>(relatedParam, condition));
                return;
            }

            // Values are compared with object.Equals, so null equals only null, and "1" and 1
            // count as different.
            if (!object.Equals(condition.Value, visited.Value.Value))
            {
                StringBuilder sbleft = new StringBuilder(visited.Value.ToString());
                // A condition that came from a read before write is shown with the read that
                // produced it.
                if (visited.Value != visited.Key)
                {
                    sbleft.Append(" (READ ").Append(visited.Key.ToString()).Append(")");
                }

                StringBuilder sbright = new StringBuilder(condition.ToString());
                if (relatedParam != condition)
                {
                    sbright.Append(" (READ ").Append(relatedParam.ToString()).Append(")");
                }

                // Both conflicting conditions and the command itself are put into the message.
                throw new ArgumentException(string.Format(SR.RFID_contradicting_where_conditions, sbleft.ToString(), sbright.ToString(), this));
            }
        }

        /// <summary>
        /// Validates this command.
        /// </summary>
        /// <exception cref="ArgumentException">Thrown when this command is ill-formed.</exception>
        public abstract void Validate();

        /// <summary>
        /// The command a command text gives ("READ tagid", "WRITE epc(32,8) = ..."), as the actions' RfidCommand
        /// settings hold it (written from the actions' calls: 135's RfidCommandParserV2 parses it).
        /// </summary>
        public static RfidCommand Parse(string command)
        {
            return RfidCommandParserV2.Parse(command);
        }
    }
}
