/*
 * A host glyph whose children are painted and hit-tested through per-group transformation
 * matrices. TransformGroupCollection keeps the groups and maps each glyph of a group back to that
 * group, updating the map as glyphs join or leave. TransformHostPanelDispatcher uses that map:
 * painting multiplies the group matrix in around a child's paint, and point translation applies
 * the matrix outward and its inverse inward. The panel also draws design-time frames and reports
 * the rotation read back from its matrix.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;

using Special.Gui;
using Point = Special.Drawing.Point;
using Rectangle = Special.Drawing.Rectangle;
using Special.Drawing;


namespace Alnotor.GlyphDesigner
{
	public class TransformationHostPanel : Glyph
	{
        /// <summary>
        /// Owned by this panel; groups whose ParentGlyph is another glyph are refused on insert.
        /// </summary>
        private TransformGroupCollection transformGroups;

		public TransformationHostPanel()
		{
            transformGroups = new TransformGroupCollection(this);
            this.MouseTransparent = true;

            LocationChanged += TransformationHostPanel_LocationChanged;
		}

        private void TransformationHostPanel_LocationChanged(object sender, EventArgs e)
        {
        }

        public override bool UseTransformations
		{
			get { return true; }
		}

		protected override DispatchingStrategy CreateDispatchingStrategy()
		{
			// Routes painting and point translation through the group matrices.
			return new TransformHostPanelDispatcher(this);
		}

        public TransformGroupCollection TransformGroups
        {
            get { return transformGroups; }
        }

        protected override void SetChildVirtualBounds(Glyph child, Rectangle virtualBounds)
		{
			// suppress changing child bounds when setting bounds 
			// changing positions child glyphs is meaning less here
		}

        /// <summary>
        /// Expects the panel two levels below a GlyphPanel; any other nesting, including no parent,
        /// yields null through the catch.
        /// </summary>
        internal GlyphDesignerPage GetDesignerPage()
        {
            try
            {
                GlyphPanel glyphPanel = Parent.Parent as GlyphPanel;
                return glyphPanel.DesignPage;
            }
            catch { return null; }
        }

        /// <summary>
        /// Frames are drawn only at design time on a page that was found. With the borders setting
        /// on, every panel gets a gray dotted frame; otherwise only the panel whose glyph is
        /// selected gets a dark gray frame.
        /// </summary>
        protected override void Render(RenderingPaintEventArgs e)
        {
            base.Render(e);

            GlyphDesignerPage designerPage = GetDesignerPage();
            if (designerPage == null || !designerPage.DesignTime)
                return;


            if (GlyphDesignerApp.Settings.ShowGlyphBorders) 
            {
                if (designerPage != null && designerPage.DesignTime)
                    e.Surface.DrawRectangle(new Pen(new HatchBrush(
                       System.Drawing.Color.Gray, System.Drawing.Drawing2D.HatchStyle.DottedGrid), 0.5f), 0, 0, Width, Height);
            }
            else if (designerPage.SelectionService.SelectedComponents.Contains(Component))
            {
                Pen pen = new Pen(new HatchBrush(System.Drawing.Color.DarkGray, System.Drawing.Drawing2D.HatchStyle.DottedGrid), 0.5f);
                e.Surface.DrawRectangle(pen, ClientRectangle);
            }
        }


        /// <summary>
        /// These forward mouse events so code outside the panel can raise its own handlers.
        /// </summary>
        internal void HandleMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            OnMouseMove(e);
        }


        internal void HandleMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            OnMouseDown(e);
        }


        internal void HandleMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            OnMouseUp(e);
        }

        /// <summary>
        /// The first Glyph child, which is the hosted glyph, or null when the panel has no
        /// children.
        /// </summary>
        public Special.Gui.Glyph Component
        {
            get
            {
                foreach (Special.Gui.Glyph gl in Children.OfType<Special.Gui.Glyph>())
                    return gl;

                return null;
            }
        }

        /// <summary>
        /// Raised through RotateChanged, which GlyphVisualDesigner calls after changing the
        /// rotation.
        /// </summary>
        public event Action OnRotateChanged;

        public void RotateChanged()
        {
            OnRotateChanged?.Invoke();
        }

        /// <summary>
        /// Reads the angle back from the cosine and sine terms of the matrix. Atan2 covers -180 to
        /// 180, so the sign of the rotation is kept and uniform scaling cancels out.
        /// </summary>
        public int GetRotateFromMatrix()
        {
            // The group is found through the hosted glyph, so an empty panel has no group to read.
            TransformationGroup group = TransformGroups[Component];
            
           var matrix = group.Matrix;

            // Извлекаем угол из элементов (0, 0) и (0, 1) матрицы
            float[] elements = matrix.Elements;
            double angleRadians = System.Math.Atan2(elements[1], elements[0]);
            // Example: elements 0.5 and 0.866 give atan2 = 1.047 rad, which rounds to 60 degrees.
            // A uniform scale multiplies both elements alike, so the angle is unaffected.
            int angleDegrees = (int)System.Math.Round(angleRadians * 180.0 / System.Math.PI, 0);
            return angleDegrees;
        }


        /// <summary>
        /// Holds transformation groups with two lookups: glyph to group, and a group's glyph
        /// collection to that group, which identifies the group behind a Glyphs event.
        /// </summary>
        public class TransformGroupCollection : Special.Collections.TypedCollection
        {
            private TransformationHostPanel panel;
            private Hashtable glyphToGroup = new Hashtable();
            private Hashtable glyphsCollectionToGroup = new Hashtable();

            internal TransformGroupCollection(TransformationHostPanel panel)
            {
                this.panel = panel;
            }

            protected override Type ItemType
            {
                get { return typeof(TransformationGroup); }
            }

            protected override void OnInsert(int index, object value)
            {
                TransformationGroup group = value as TransformationGroup;
                // Rejects a group built for a different panel before it is inserted.
                if (group.ParentGlyph != panel)
                    throw new ArgumentNullException("Parent glyph of given transformation "
                         + "should be equals to this collection Blackboard instance.", "group");

                base.OnInsert(index, value);
            }
  
            protected override void OnInsertComplete(int index, object value)
            {
                TransformationGroup group = value as TransformationGroup;
                group.Glyphs.Added += new GlyphEventHandler(Glyphs_Added);
                group.Glyphs.Removed += new GlyphEventHandler(Glyphs_Removed);

                // Hashtable.Add throws for a glyph already mapped, so a glyph can belong to only
                // one group.
                glyphsCollectionToGroup.Add(group.Glyphs, group);
                foreach (Glyph glyph in group.Glyphs)
                    glyphToGroup.Add(glyph, group);

                base.OnInsertComplete(index, value);
            }

            protected override void OnRemoveComplete(int index, object value)
            {
                TransformationGroup group = value as TransformationGroup;
                // Unsubscribing with new delegate instances works because delegates compare by
                // target and method.
                group.Glyphs.Added -= new GlyphEventHandler(Glyphs_Added);
                group.Glyphs.Removed -= new GlyphEventHandler(Glyphs_Removed);

                glyphsCollectionToGroup.Remove(group.Glyphs);
                foreach (Glyph glyph in group.Glyphs)
                    glyphToGroup.Remove(glyph);

                base.OnRemoveComplete(index, value);
            }

            public void Add(TransformationGroup group)
            {
                List.Add(group);
            }

            public void Remove(TransformationGroup group)
            {
                List.Remove(group);
            }

            public TransformationGroup this[int index]
            {
                get { return List[index] as TransformationGroup; }
            }

            public TransformationGroup this[Glyph glyph]
            {
                // Null for glyphs outside every group, which the dispatcher then treats as
                // untransformed.
                get { return glyphToGroup[glyph] as TransformationGroup; }
            }

            private void Glyphs_Added(object sender, GlyphEventArgs e)
            {
                // A glyph added after the group was inserted is mapped through the collection that
                // raised the event.
                TransformationGroup group = glyphsCollectionToGroup[sender] as TransformationGroup;
                glyphToGroup.Add(e.Glyph, group);
            }

            private void Glyphs_Removed(object sender, GlyphEventArgs e)
            {
                glyphToGroup.Remove(e.Glyph);
            }
        }
    }


	/// <summary>
	/// Dispatches painting and point translation for a TransformationHostPanel, applying each
	/// child's group matrix where one exists.
	/// </summary>
	public class TransformHostPanelDispatcher : StandardDispatcher
	{
		public TransformHostPanelDispatcher(TransformationHostPanel owner)
			: base(owner)
		{
		}

		public TransformationHostPanel OwnerGlyph
		{
			get { return base.OwnerGlyph as TransformationHostPanel; }
		}

		/// <summary>
		/// The base translation runs first and the group matrix then maps the point into panel
		/// space. Example: if the base gives (5, 5) and the matrix only shifts by (10, 0), the
		/// result is (15, 5).
		/// </summary>
		public override Point TranslateFromChildPoint(Glyph child, Point point)
		{
			if (child == null)
				throw new ArgumentNullException("child");

			// Only direct children of the owner can be translated.
			if (child.Parent != OwnerGlyph)
				throw new ArgumentException("Given child glyph parent"
					+ " differs from this dispatcher owner glyph.", "child");

			Point result = base.TranslateFromChildPoint(child, point);

            TransformationGroup group = OwnerGlyph.TransformGroups[child] as TransformationGroup;
            if (group != null)
            {
                System.Drawing.Point[] pointArr = new System.Drawing.Point[] { result };
                group.Matrix.TransformPoints(pointArr);
                result = pointArr[0];
            }

			return result;
		}

		/// <summary>
		/// The reverse of TranslateFromChildPoint in reverse order: the inverted matrix first, then
		/// the base translation, so a point round-trips.
		/// </summary>
		public override Point TranslateToChildPoint(Glyph child, Point point)
		{
			if (child == null)
				throw new ArgumentNullException("child");

			if (child.Parent != OwnerGlyph)
				throw new ArgumentException("Given child glyph parent"
					+ " differs from this dispatcher owner glyph.", "child");

            TransformationGroup group = OwnerGlyph.TransformGroups[child] as TransformationGroup;
            if (group != null)
            {
                System.Drawing.Point[] pointArr = new System.Drawing.Point[] { point };
                group.InvertedMatrix.TransformPoints(pointArr);
                point = pointArr[0];
            }
			
            return base.TranslateToChildPoint(child, point);
		}

		/// <summary>
		/// A grouped glyph is painted with the group matrix applied and the origin moved to its
		/// bounds, with an unbounded clip in place of clipRegion. Ungrouped glyphs use the base
		/// painting.
		/// </summary>
		protected override void DispatchPaint(
			Glyph glyph, System.Drawing.Region clipRegion, RenderingPaintEventArgs e)
		{
			if (!glyph.Visible)
				return;

			TransformationGroup group = OwnerGlyph.TransformGroups[glyph];

			if (group != null)
			{
				e.Surface.MultiplyTransform(group.Matrix);
				e.Surface.TranslateTransform(glyph.Bounds.X, glyph.Bounds.Y);
				glyph.ReceivePaint(new RenderingPaintEventArgs(e.Surface, Rectangle.Infinite));
				e.Surface.TranslateTransform(-glyph.Bounds.X, -glyph.Bounds.Y);
				// Undoes the earlier multiplication so the next sibling paints on an unchanged
				// surface.
				e.Surface.MultiplyTransform(group.InvertedMatrix);
			}
			else
			{
				base.DispatchPaint(glyph, clipRegion, e);
			}
		}
    }
}
