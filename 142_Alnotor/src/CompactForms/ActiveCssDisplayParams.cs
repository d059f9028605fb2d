/*
 * Holds the applied colours, content alignment and font of a display element, and reports which of
 * colour and alignment changed when new values arrive. Update compares the incoming values with
 * the stored ones, records differences in one reused NeedUpdateResult, then stores the new values.
 * While DynamicParamsValid is false, every flag is raised regardless of the comparison. MakeCopy
 * duplicates the values but shares the flags object and font with the original.
 */
using System.Drawing;

namespace Alnotor.CompactForms
{
    public class ActiveCssDisplayParams
    {
        /// <summary>
        /// The copy gets the same NeedUpdateResult instance, so an Update on either object
        /// overwrites the flags seen through both.
        /// </summary>
        public ActiveCssDisplayParams MakeCopy()
        {
            return new ActiveCssDisplayParams
            {
                _lastDynUpdated = _lastDynUpdated,

                ActiveForeColor = ActiveForeColor,
                ActiveBackColor = ActiveBackColor,
                ActiveContentAlign = ActiveContentAlign,
                ActiveFont = ActiveFont,

                DynamicParamsValid = DynamicParamsValid,
            };
        }

        /// <summary>
        /// Change flags written by Update; one instance is reused by every call.
        /// </summary>
        public class NeedUpdateResult
        {
            private bool _activeColor;
            public bool ActiveColor
            {
                get { return _activeColor; }
                set { _activeColor = value; }
            }

            private bool _activeAlign;
            public bool ActiveAlign
            {
                get { return _activeAlign; }
                set { _activeAlign = value; }
            }

            /// <summary>
            /// Reading is true only when both flags are set; setting writes both.
            /// </summary>
            public bool All
            {
                get { return ActiveColor && ActiveAlign; }
                set { ActiveColor = value; ActiveAlign = value; }
            }
            /// <summary>
            /// NoAny = true clears both flags, NoAny = false sets both.
            /// </summary>
            public bool NoAny
            {
                get { return !ActiveColor && !ActiveAlign; }
                set { ActiveColor = !value; ActiveAlign = !value; }
            }

            public bool NeedRelayout
            {
                get { return ActiveAlign; } //now just font color doesn't change layout
            }
        }

        private NeedUpdateResult _lastDynUpdated = new NeedUpdateResult();
        public NeedUpdateResult LastDynUpdated { get { return _lastDynUpdated; } }

        private Font _fnt = null;
        public Font ActiveFont { get { return _fnt; } set { _fnt = value; } }

        private Color _activeForeColor = Color.FromArgb(-16777216);
        public Color ActiveForeColor { get { return _activeForeColor; } set { _activeForeColor = value; } }

        private Color _activeBackColor = Color.FromArgb(0);
        public Color ActiveBackColor { get { return _activeBackColor; } set { _activeBackColor = value; } }

        public void ResetForeColor()
        {
            _activeForeColor = Color.FromArgb(0);
        }

        private ContentAlignment _activeContentAlign = ContentAlignment.TopLeft;
        public ContentAlignment ActiveContentAlign { get { return _activeContentAlign; } set { _activeContentAlign = value; } }

        private bool _dynamicParamsValid = true;
        public bool DynamicParamsValid { get { return _dynamicParamsValid; } set { _dynamicParamsValid = value; } }

        /// <summary>
        /// Example: with valid params, an unchanged colour and alignment going from TopLeft to
        /// MiddleCenter give ActiveColor false and ActiveAlign true, so NeedRelayout is true.
        /// </summary>
        public NeedUpdateResult Update(Color foreColor, ContentAlignment sf)
        {
            if (!DynamicParamsValid)
            {
                // DynamicParamsValid is not set back to true here, so each later call also reports
                // all changes until a caller sets it.
                _lastDynUpdated.All = true;
            }
            else
            {
                // Clearing first keeps flags from the previous call from carrying over.
                _lastDynUpdated.All = false;
                if (ActiveForeColor != foreColor)
                {
                    _lastDynUpdated.ActiveColor = true;
                }
                if (ActiveContentAlign != sf)
                {
                    _lastDynUpdated.ActiveAlign = true;
                }
            }

            // Both branches store the new values, after the comparison has used the old ones.
            ActiveForeColor = foreColor;
            ActiveContentAlign = sf;

            return _lastDynUpdated;
        }
    }
}
