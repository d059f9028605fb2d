/*
 * Holds a design page as plain, serializable data and turns it back into a live page. The
 * page-taking constructor fills every field at once from the page through CollectInfo. The
 * parameterless constructor leaves the fields for the serializer or the property setters.
 * RestoreDesignPage builds a new GlyphDesignerPage from the stored panels, bindings and page
 * settings. Bind and GetFontFileNames work on the stored panels' glyphs directly, without building
 * a page, and designPage is set only by the page-taking constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Alnotor.Barcoding;

namespace Alnotor.GlyphDesigner
{
    [Serializable]
    public class DesignPageInfo
    {
        /// <summary>
        /// Excluded from binary serialization, so on a deserialized copy it is null and only
        /// members that do not touch it (RestoreDesignPage, Bind, GetFontFileNames) can be used.
        /// </summary>
        [NonSerialized]
        GlyphDesignerPage designPage;

        /// <summary>
        /// One entry per TransformationHostPanel child of the page, in child order. It stays null
        /// under the parameterless constructor until set, and RestoreDesignPage, Bind and
        /// GetFontFileNames enumerate it without a null check.
        /// </summary>
        TransformationPanelInfo[] panels;
        Special.Drawing.Point pageOrigin;
        float pageScale;
        PrintingPageInfo pageInfo;
        /// <summary>
        /// Created with the object, so both constructors start with an empty collection. The
        /// page-taking constructor fills it from the page's BindingTable, and RestoreDesignPage may
        /// remove entries from it.
        /// </summary>
        DataBindingCollection bindingCollection = new DataBindingCollection();
        System.Drawing.Printing.Margins margins;
        /// <summary>
        /// Size.Empty means no grid size was stored; in that case RestoreDesignPage leaves the new
        /// page's own grid size as it is.
        /// </summary>
        System.Drawing.Size gridSize = System.Drawing.Size.Empty;

        /// <summary>
        /// Reads the page's state at once through CollectInfo and keeps the page for
        /// ResizeProportionally.
        /// </summary>
        public DesignPageInfo(GlyphDesignerPage designPage)
        {
            this.designPage = designPage;

            CollectInfo();
        }

        /// <summary>
        /// Used by deserialization or by callers that fill the properties themselves. Every field
        /// except bindingCollection and gridSize starts at its type default, so panels is null and
        /// pageScale is 0.
        /// </summary>
        public DesignPageInfo()
        {

        }

        public TransformationPanelInfo[] Panels
        {
            get
            {
                return panels;
            }
            set
            {
                panels = value;
            }
        }

        public Special.Drawing.Point PageOrigin
        {
            get
            {
                return pageOrigin;
            }
            set
            {
                pageOrigin = value;
            }
        }

        public float PageScale
        {
            get
            {
                return pageScale;
            }
            set
            {
                pageScale = value;
            }
        }

        public PrintingPageInfo PrintingPageInfo
        {
            get
            {
                return pageInfo;
            }
            set
            {
                pageInfo = value;
            }
        }

        public DataBindingCollection BindingCollection
        {
            get
            {
                return bindingCollection;
            }
        }

        public System.Drawing.Printing.Margins Margins
        {
            get
            {
                return margins;
            }
            set
            {
                margins = value;
            }
        }

        public System.Drawing.Size GridSize
        {
            get
            {
                return gridSize;
            }
            set
            {
                gridSize = value;
            }
        }

        /// <summary>
        /// Copied from the page's Version on capture and written back to the new page on restore,
        /// unchanged.
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// Keeps only the TransformationHostPanel children of the page's transformation panel and
        /// skips any other glyphs there. It then copies the page settings and the bindings.
        /// </summary>
        void CollectInfo()
        {
            ArrayList panelInfos = new ArrayList();

            foreach (Special.Gui.Glyph cp in designPage.DesignPanel.GlyphPanel.TransformationPanel.Children)
            {
                var tsp = cp as TransformationHostPanel;
                if (tsp != null)
                {
                    panelInfos.Add(new TransformationPanelInfo(tsp, designPage));
                }
            }
            // ToArray with an element type gives a typed array, which is empty when there are no
            // host panels; the as-cast turns it into TransformationPanelInfo[].
            panels = panelInfos.ToArray(typeof(TransformationPanelInfo)) as TransformationPanelInfo[];
            margins = designPage.PrintingPage.PageSettings.Margins;

            pageOrigin = designPage.PageOrigin;
            pageScale = designPage.PageScale;
            gridSize = designPage.GridSize;
            pageInfo = new PrintingPageInfo(designPage.PrintingPage);
            Version = designPage.Version;

            // Only the values of BindingTable are kept, because RestoreDesignPage rebuilds the
            // keys from each binding's ObjectId.
            foreach (DictionaryEntry de in designPage.BindingTable)
            {
                bindingCollection.Add(de.Value as DataBinding);
            }
        }
         /// <summary>
         /// Scales every panel by new/old size ratios, so a panel at X 100 with width 200 going to
         /// width 100 moves to X 50. Needs the page-taking constructor, since designPage is not
         /// serialized.
         /// </summary>
         public void ResizeProportionally(Size newPageSize)
        {
            // The ratios come from the page's current size. If the page already has the new size,
            // both ratios are 1 and nothing moves.
            var oldPageSize = designPage.PrintingPage.PageSize;
            double rateX = (double) newPageSize.Width/oldPageSize.Width;
            double rateY = (double)newPageSize.Height / oldPageSize.Height;

            foreach (Special.Gui.Glyph cp in designPage.DesignPanel.GlyphPanel.TransformationPanel.Children)
            { 
                var tsp = cp as TransformationHostPanel;
                if (tsp!=null)
                {

                    // Casting to int truncates, so with a ratio of 0.5 a left edge of 101 becomes
                    // 50. Only the live panels change; the Panels array and the page size stay as
                    // they are.
                    int newPanelLeft = (int)(tsp.Location.X * rateX);
                    int newPanelTop= (int)(tsp.Location.Y * rateY);
                    
                    tsp.SetLocation(newPanelLeft, newPanelTop);
                    tsp.Width =(int) (tsp.Width * rateX);
                    tsp.Height =(int) (tsp.Height * rateY);
                }
            }

        }
        /// <summary>
        /// Drops every binding whose ObjectId is not a name registered with the given page, so
        /// bindings to components that were not restored never reach its BindingTable. Removal
        /// happens in a second pass so the collection is not changed while it is being enumerated.
        /// </summary>
        void CheckdataBindingObjectId(GlyphDesignerPage designPage)
         { 
            List<DataBinding> wrongBindItem=new List<DataBinding>();
            foreach (DataBinding databinding in bindingCollection)
            {
                if (!designPage.NamingService.ContainsName(databinding.ObjectId))
                {
                    wrongBindItem.Add(databinding);
                }
            }
            foreach (DataBinding databinding in wrongBindItem)
            {
                bindingCollection.Remove(databinding);
            }
             
         }

        public GlyphDesignerPage RestoreDesignPage(GlyphDesignerApp designApp)
        {
            // The new page starts empty. Each stored panel is rebuilt, named and placed before the
            // bindings are checked, because CheckdataBindingObjectId looks their ObjectIds up in
            // this page's NamingService.
            GlyphDesignerPage thisPage = new GlyphDesignerPage(designApp);
            bool isDeprecatedBarCode = false;
            foreach (TransformationPanelInfo pi in panels)
            {
                var glyph = pi.Restore();
                // With |= the flag stays set once any panel reports true; it affects only the
                // Modified flag at the end.
                isDeprecatedBarCode |= pi.CheckDevXBarCodeGlyph(glyph,pi);
                thisPage.NamingService.AddName(glyph, pi.ComponentName);
                // Placing at 0,0 creates the design block around the glyph. The stored transform
                // and bounds location are then applied to that block's designer, so the final
                // position comes from pi.Bounds.
                thisPage.Place(glyph, 0, 0);

                var block = thisPage.GetDesignBlockByVisual(glyph.Parent);
                var dvd = (block.VisualDesigner) as GlyphVisualDesigner;
                dvd.ApplyTransform(pi.Matrix, pi.RotationAngle);
                dvd.Location = pi.Bounds.Location;
            }
            // This removes entries from this object's own bindingCollection, so those bindings are
            // also gone for later calls to Bind.
            CheckdataBindingObjectId( thisPage);
            foreach (DataBinding binding in bindingCollection)
            {
                thisPage.BindingTable.Add(binding.ObjectId, binding);
            }

            // Page-level settings are applied only after all panels are placed.
            pageInfo.Restore(thisPage);
            thisPage.PageOrigin = pageOrigin;
            thisPage.PageScale = pageScale;
            thisPage.Version = Version;

            // A null margins value leaves the new page's own margins unchanged.
            if (margins != null)
            {
                thisPage.PrintingPage.PageSettings.Margins = margins;
            }
            if (gridSize != Size.Empty)
            {
                thisPage.GridSize = gridSize;
            }

            // Set only when some panel's CheckDevXBarCodeGlyph returned true; otherwise Modified
            // stays as the new page has it.
            if (isDeprecatedBarCode)
              thisPage.Modified = true;

            return thisPage;
        }

        /// <summary>
        /// Collects font file names from the stored glyphs that implement IFontInfo. Names are
        /// uppercased so ones differing only in case, such as "a.ttf" and "A.TTF", count once.
        /// Fonts that map to a null or empty file name are skipped.
        /// </summary>
        public HashSet<string> GetFontFileNames()
        {
            var res = new HashSet<string>();
            foreach (TransformationPanelInfo pi in panels)
            {
                var glyph = pi.GlyphInfo.Glyph;
                if (glyph is IFontInfo glyphFontInfo)
                {
                    string fontFileName = FontInfoForAndroid.GetFontFileName(glyphFontInfo.Font);
                    if (!string.IsNullOrEmpty(fontFileName))
                    {
                        res.Add(fontFileName.ToUpper());
                    }
                }
                    

            }
            return res;
        }

        /// <summary>
        /// The label's name, the raw job's document name (PrintingRaw).
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Binds the values to the page's glyphs by their keys: each binding takes the value of the key its binding
        /// name starts with (the name's first segment, as DataBinder reads it) and sets it on the glyph of its
        /// ObjectId. Written from its callers (PrintingRaw, 140's PrintPageInfo).
        /// </summary>
        public Dictionary<string, object> Bind(string[] keys, object[] values)
        {
            // Keys match case-sensitively and null or empty keys are skipped. A repeated key keeps
            // its last value: keys {"Qty", "", "Qty"} with values {1, 2, 3} give {"Qty": 3}.
            // values must have at least as many items as keys.
            var keyValues = new Dictionary<string, object>();
            for (int i = 0; i < keys.Length; i++)
            {
                if (!string.IsNullOrEmpty(keys[i]))
                    keyValues[keys[i]] = values[i];
            }
            Bind(keyValues);
            // The returned dictionary is the one used for binding, so the caller sees exactly
            // which key/value pairs were offered.
            return keyValues;
        }

        public void Bind(Dictionary<string, object> keyValues)
        {
            foreach (DataBinding binding in bindingCollection)
            {
                object value;
                // The lookup key is the text before the first '.' or ':', so "Order.Date" and
                // "Order:Total" both look up "Order". A binding whose key is absent is left
                // unbound.
                if (!keyValues.TryGetValue(binding.BindingName.Split('.', ':')[0], out value))
                    continue;
                // Every panel whose ComponentName equals the binding's ObjectId receives the
                // value, so several panels sharing that name are all bound.
                foreach (TransformationPanelInfo panel in panels)
                {
                    if (panel.ComponentName == binding.ObjectId)
                        binding.BindData(panel.GlyphInfo.Glyph, value);
                }
            }
        }
    }
}
