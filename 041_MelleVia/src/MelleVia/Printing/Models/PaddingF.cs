using MelleVia.Printing.Models.Converters;
using Newtonsoft.Json;
using System;
using System.Globalization;

namespace MelleVia.Printing.Models
{
    /// <summary>
    /// Structure describes padding on content inside the cell.
    /// </summary>
    [Serializable]
    [JsonConverter(typeof(PaddingFConverter))]
    public struct PaddingF
    {
        #region Internal properties

        /// <summary>
        /// These are auto-properties, not plain fields, so the constructor must assign both before
        /// the struct is complete.
        /// </summary>
        private float _left { get; set; }

        private float _right { get; set; }

        #endregion

        /// <summary>
        /// Structure constructor based on parameters.
        /// </summary>
        /// <param name="left">Left indentation.</param>
        /// <param name="right">Right indentation.</param>
        public PaddingF(float left, float right)
        {
            _left = left;
            _right = right;
        }

        /// <summary>
        /// Left indentation.
        /// </summary>
        public float Left
        {
            get
            {
                return _left;
            }
            set
            {
                _left = value;
            }
        }

        /// <summary>
        /// Right indentation.
        /// </summary>
        public float Right
        {
            get
            {
                return _right;
            }
            set
            {
                _right = value;
            }
        }

        /// <summary>
        /// Returns true if both left and right padding are empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Exact float comparison is used: only true zeros count as empty, and a tiny value
                // such as 0.0001 does not.
                return _left == 0f && _right == 0f;
            }
        }

        /// <summary>
        /// The structure casting to the string.
        /// </summary>
        public override string ToString()
        {
            // The current culture is used here, so the decimal separator varies by machine. This
            // text is for display only; JSON goes through PaddingFConverter with the invariant
            // culture.
            return "{Left padding=" + _left.ToString(CultureInfo.CurrentCulture) +
                ", Right padding=" + _right.ToString(CultureInfo.CurrentCulture) + "}";
        }
    }
}
