using System.Drawing;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Active css display params includes both static and dynamic params.
    /// Static values are used for calculations as far as possible,
    /// i.e. if something is changed in CSS during execution (on the fly), then the control will not update layout,
    /// because of increasing costs. But in some cases params may be changed dynamically, 
    /// so we should check them to refresh layout if there were changes.
    /// Don't serialize and compare. Just construct new with needed data!
    /// </summary>
    public class ActiveCssDisplayParams
    {
        public class NeedUpdateResult
        {
            public bool ActiveColor { get; set; }
            public bool ActiveAlign { get; set; }

            /// <summary>
            /// Setting All or NoAny sets both flags together. Reading All needs both flags true,
            /// and reading NoAny needs both false.
            /// </summary>
            public bool All
            {
                get { return ActiveColor && ActiveAlign; }
                set { ActiveColor = value; ActiveAlign = value; }
            }

            public bool NoAny
            {
                get { return !ActiveColor && !ActiveAlign; }
                set { ActiveColor = !value; ActiveAlign = !value; }
            }

            /// <summary>
            /// Only alignment forces layout, since an alignment change can push content past its
            /// frame; a color change only needs a repaint.
            /// </summary>
            public bool NeedRelayout
            {
                get { return ActiveAlign; }
            }

            public NeedUpdateResult()
            {
            }
        }

        private NeedUpdateResult _lastDynUpdated = new NeedUpdateResult();

        /// <summary>
        /// Get the last result of Update.
        /// </summary>
        public NeedUpdateResult LastDynUpdated
        {
            get { return _lastDynUpdated; }
        }

        private Font _fnt;

        /// <summary>
        /// The copy shares the same NeedUpdateResult instance, so an Update on either object
        /// changes LastDynUpdated on both.
        /// </summary>
        public ActiveCssDisplayParams MakeCopy()
        {
            ActiveCssDisplayParams par = new ActiveCssDisplayParams();
            par._lastDynUpdated = this._lastDynUpdated;
            par.ActiveForeColor = this.ActiveForeColor;
            par.ActiveContentAlign = this.ActiveContentAlign;
            par.ActiveFont = this.ActiveFont;
            par.DynamicParamsValid = this.DynamicParamsValid;

            return par;
        }

        public Font ActiveFont { get { return _fnt; } set { _fnt = value; } }

        private Color _activeForeColor = Color.FromArgb(255, 0, 0, 0);
        public Color ActiveForeColor { get { return _activeForeColor; } set { _activeForeColor = value; } }
        public void ResetForeColor()
        {
            _activeForeColor = Color.FromArgb(255, 0, 0, 0);
        }

        private ContentAlignment _activeContentAlign = ContentAlignment.TopLeft;
        public ContentAlignment ActiveContentAlign { get { return _activeContentAlign; } set { _activeContentAlign = value; } }

        private bool _dynamicParamsValid = true;
        /// <summary>
        /// If params is false, ANY parameter change will be treated as layout change!
        /// i.e. this props is used to switch dynamic params checking off
        /// </summary>
        public bool DynamicParamsValid
        {
            get { return _dynamicParamsValid; }
            set { _dynamicParamsValid = value; }
        }

        /// <summary>
        /// в случае, когда DynamicParamsValid истинно, в результат кладем те параметры, которые поменялись
        /// задача - уметь определить, звать или нет полный лайаут.
        /// Параметром, влияющим на расположение блоков, сейчас считается выравнивание (потому что изменение может вызвать выход за рамку)
        /// </summary>
        public NeedUpdateResult Update(Color foreColor, ContentAlignment sf)
        {
            // With dynamic checking switched off, every call reports all parameters as changed.
            if (!this.DynamicParamsValid)
            {
                _lastDynUpdated.All = true;
            }
            else
            {
                // Flags are cleared before comparing, so the result describes this call only.
                _lastDynUpdated.All = false;
                if (this.ActiveForeColor != foreColor)
                {
                    _lastDynUpdated.ActiveColor = true;
                }

                if (this.ActiveContentAlign != sf)
                {
                    _lastDynUpdated.ActiveAlign = true;
                }
            }
            

            // The new values are stored after comparing, so the next call compares against them.
            this.ActiveForeColor = foreColor;
            this.ActiveContentAlign = sf;


            // The same object is returned and reused on every call, so a caller holding it sees
            // the next Update overwrite its flags.
            return _lastDynUpdated;
        }
    }
}
