using Android.Graphics;


namespace Alnotor.CompactForms
{
    /// <summary>
    /// Base for prefetch strategies that keep the last measured node and draw from it without a
    /// measure pass first.
    /// </summary>
    public abstract class PrefetchCalcSupportDefaultImpl : IPrefetchCalcSupport
    {
        private TextMarkupMeasureNode _lastMeasureNode;

        #region IPrefetchCalcSupport Members

        /// <summary>
        /// Returns calculation support object, which will be used by drawing method.
        /// Forward means - this object will be used in OnDraw() immediatly without call to OnMesuare() in advance.
        /// </summary>
        public abstract TextMarkupMeasureNode GetForwardMeasured(TextMarkupViewWithPrefetchBase viewObject, int width, int height);


        /// <summary>
        /// Perform actions needed for real measuring.
        /// </summary>
        public abstract void OnRealMeasure(TextMarkupViewWithPrefetchBase viewObject, int width, int height);

        /// <summary>
        /// Last calculating node
        /// </summary>
        public virtual TextMarkupMeasureNode LastMeasureNode
        {
            get { return _lastMeasureNode; }
            set { _lastMeasureNode = value; }
        }

        /// <summary>
        /// Perform drawing and use FromPrefetch strategy
        /// </summary>
        public virtual void OnForwardMeasuredDraw(TextMarkupViewWithPrefetchBase viewObject, Canvas canvas, CustomRenderControllerImpl renderImpl)
        {
            if (LastMeasureNode == null)
            {
                viewObject.DirectMarkuper = null;
                if (viewObject.AllowRenderInGUI)
                {
                    renderImpl.OnDraw(canvas);
                }
                return;
            }

            // When the cached node is near the end of its cache, fetch a fresh one for the same
            // requested size before drawing.
            if (LastMeasureNode.IsNearFromCacheEnd)
            {
                LastMeasureNode = GetForwardMeasured(viewObject, LastMeasureNode.RequestWidth, LastMeasureNode.RequestHeight);

                // If even the refreshed node is still near the cache end, a real measure is run so
                // later draws have data.
                if (LastMeasureNode != null && LastMeasureNode.IsNearFromCacheEnd)
                {
                    OnRealMeasure(viewObject, LastMeasureNode.RequestWidth, LastMeasureNode.RequestHeight);
                }
                // A null refresh falls back to a plain draw with no direct markup, as when nothing
                // was cached.
                if (LastMeasureNode == null)
                {
                    viewObject.DirectMarkuper = null;
                    if (viewObject.AllowRenderInGUI)
                    {
                        renderImpl.OnDraw(canvas);
                    }
                    return;
                }
            }

            CustomRenderControllerImpl renderControllerImpl = LastMeasureNode.RenderImpl;
            ITextMarkup tempMarkup = renderControllerImpl.GetMarkuper();
            ITextMarkupViewBehavior currentBehavior = renderControllerImpl.GetMarkupBehavior();

            // The view stands in as the behavior only for this draw; the previous behavior is
            // restored afterwards so the cached controller is left as it was.
            renderControllerImpl.UpdateMarkupBehavior(viewObject); //system will use the view as the behavior object
            viewObject.DirectMarkuper = tempMarkup;

            renderControllerImpl.OnDraw(canvas);

            renderControllerImpl.UpdateMarkupBehavior(currentBehavior);
        }

        #endregion
    }
}
