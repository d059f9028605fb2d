/*
 * Holds the column names used to exchange warehouse cell data, with a table from each current name
 * to its legacy field name, which TranslateObsoleteFieldName walks to turn a legacy name back into
 * a current one. ProgressInfo and WorkCompleteInfo are read-only event argument carriers.
 * ProgressInfo reports a progress value, a message and an error flag. WorkCompleteInfo reports a
 * description with an optional result object. Math implements IMath by forwarding every operation
 * to the shared GenericMath.Default instance, and adds its own null handling only in Multiply.
 */
using System;
using System.Collections.Generic;

namespace Alnotor.ZalvaVik
{
    public class CellsColumnNames
    {
        /// <summary>
        /// These names are public static and not readonly, so reassigning one after the static
        /// constructor runs changes the field but not the Mapping key already added for it.
        /// </summary>
        public static string warhouseIdColumn = "WarehouseId";

        public static string nameColumn = "Name";
        public static string barcodeColumn = "Barcode";
        public static string descriptionColumn = "Description";

        /// <summary>
        /// Keys are current column names and values are legacy names. The capacity of 4 matches the
        /// four entries added below, and Dictionary.Add throws on a duplicate key, so two column
        /// fields holding the same string would make type initialization fail.
        /// </summary>
        private static Dictionary<string, string> Mapping = new Dictionary<string, string>(4);

        static CellsColumnNames()
        {
            Mapping.Add(warhouseIdColumn, "РабочееМесто");
            Mapping.Add(nameColumn, "Наименование");
            Mapping.Add(barcodeColumn, "ШтрихКод");
            Mapping.Add(descriptionColumn, "Комментарий");
        }

        /// <summary>
        /// Maps a legacy field name back to its current column name only if
        /// ExchangeHelper.CheckName matches it against a mapped value, and that value's key is
        /// returned. Any name without a match comes back unchanged, so callers can pass current
        /// names through. Null or empty input throws ArgumentNullException.
        /// </summary>
        public static string TranslateObsoleteFieldName(string value)
        {
            if(String.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException("value");
            }
            // Pairs are checked in the dictionary's enumeration order and the first whose legacy
            // value matches wins; for example, an input that matches the legacy value stored for
            // barcodeColumn returns "Barcode".
            foreach (var pair in Mapping)
            {
                string current = pair.Key;
                if (!ExchangeHelper.CheckName(pair.Value, value))
                {
                    continue;
                }
                // An empty current name stops the search and the input is returned as is. No key
                // set in the static constructor is empty.
                if (String.IsNullOrEmpty(current))
                {
                    break;
                }
                return current;
            }
            return value;
        }
    }

    /// <summary>
    /// The three values are set only in the constructor and exposed through getters, so an instance
    /// never changes after it is built; no range is enforced on the progress value.
    /// </summary>
    public class ProgressInfo : EventArgs
    {
        private int progress;
        private string message;
        private bool iserror;

        public ProgressInfo(int progress, string message, bool iserror)
        {
            this.progress = progress;
            this.message = message;
            this.iserror = iserror;
        }

        public int Progress
        {
            get { return progress; }
        }

        public string Message
        {
            get { return message; }
        }

        public bool IsError
        {
            get { return iserror; }
        }
    }

    public class WorkCompleteInfo : EventArgs
    {
        private string description;
        private object result;

        /// <summary>
        /// Chains to the two-argument constructor with a null result, for completions that carry
        /// only a description.
        /// </summary>
        public WorkCompleteInfo(string description)
            : this(null, description)
        {}

        public WorkCompleteInfo(object result, string description)
        {
            this.description = description;
            this.result = result;
        }

        public string Description
        {
            get { return description; }
        }

        public object Result
        {
            get { return result; }
        }
    }

    /// <summary>
    /// Every Math instance shares the one static genMath object. Because it is stored as object and
    /// cast to IMath on each call, an instance that does not implement IMath would throw
    /// InvalidCastException at the first operation rather than when the type loads.
    /// </summary>
    internal class Math : IMath
    {
        private static object genMath = GenericMath.Default;

        public object Add(object left, object right)
        {
            return ((IMath)genMath).Add(left, right);
        }

        public object Substract(object left, object right)
        {
            return ((IMath)genMath).Substract(left, right);
        }

        public object Multiply(object left, object right)
        {
            // Only Multiply returns null when either operand is null, without reaching genMath;
            // for example, Multiply(null, 5) is null. The other methods pass nulls straight
            // through, so their null behaviour is whatever GenericMath.Default does.
            if (left == null)
            {
                return null;
            }
            if (right == null)
            {
                return null;
            }
            return ((IMath)genMath).Multiply(left, right);
        }

        public object Divide(object left, object right)
        {
            return ((IMath)genMath).Divide(left, right);
        }

        public object Mod(object left, object right)
        {
            return ((IMath)genMath).Mod(left, right);
        }

        /// <summary>
        /// This two-argument Equals returns genMath's result as object rather than bool, and it is
        /// separate from the single-argument instance equality inherited from object.
        /// </summary>
        public object Equals(object left, object right)
        {
            return ((IMath)genMath).Equals(left, right);
        }

        public object NotEquals(object left, object right)
        {
            return ((IMath)genMath).NotEquals(left, right);
        }

        public object IsGreaterThan(object left, object right)
        {
            return ((IMath)genMath).IsGreaterThan(left, right);
        }

        public object IsGreaterOrEquals(object left, object right)
        {
            return ((IMath)genMath).IsGreaterOrEquals(left, right);
        }

        public object IsLowerThan(object left, object right)
        {
            return ((IMath)genMath).IsLowerThan(left, right);
        }

        public object IsLowerOrEquals(object left, object right)
        {
            return ((IMath)genMath).IsLowerOrEquals(left, right);
        }

        public object BinaryOr(object left, object right)
        {
            return ((IMath)genMath).BinaryOr(left, right);
        }

        public object BinaryAnd(object left, object right)
        {
            return ((IMath)genMath).BinaryAnd(left, right);
        }

        /// <summary>
        /// Reports genMath's own flag unchanged. LogicalAnd and LogicalOr below forward to genMath
        /// whatever this flag says.
        /// </summary>
        public bool LogicImplemented
        {
            get { return ((IMath)genMath).LogicImplemented; }
        }

        public object LogicalAnd(object left, object right)
        {
            return ((IMath)genMath).LogicalAnd(left, right);
        }

        public object LogicalOr(object left, object right)
        {
            return ((IMath)genMath).LogicalOr(left, right);
        }
    }
}
