/*
 * Hosts a glyph inside its own transformation panel on the design surface so it can be moved,
 * rotated and resized, and exposes position, millimetre position and rotation as designer
 * properties. Construction builds the panel, its single transformation group and a selection
 * designer. It then subscribes to the glyph's bounds and size events, the panel's size event and
 * the page's removal event. Rotation and size changes keep the panel wrapped around the
 * transformed glyph: they compare the glyph's virtual bounds before and after, move the panel by
 * the difference, and shift the group's centre back by the same amount. Property edits reach the
 * page's transaction service as commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

using Special.Drawing;
using Special.Gui;
using Special.Design;

using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;


namespace Alnotor.GlyphDesigner
{
    public class GlyphVisualDesigner : VisualDesignerBase
    {
        /// <summary>
        /// The glyph being designed, which can differ from the designer's Component when the second
        /// constructor is used.
        /// </summary>
        private Glyph componentGlyph;
        private SelectionDesignerBase selectionDesigner;

        /// <summary>
        /// Last angle set, in degrees; the setter's remainder step keeps it strictly between -360
        /// and 360.
        /// </summary>
        private float rotationAngle;

        /// <summary>
        /// Owns the glyph and is returned as Visual; every layout change moves or resizes this
        /// panel.
        /// </summary>
        private TransformationHostPanel transformPanel;
        /// <summary>
        /// The page's shared selection layer, which receives the selection glyph.
        /// </summary>
        private TransformationHostPanel selectionPanel;

        public GlyphVisualDesigner(Glyph component, GlyphDesignerPage designPage)
            : base(component, designPage)
        {
            this.componentGlyph = component;
            // Must follow the assignment above, because initialization reads ComponentGlyph.
            InitializeDesigner();
        }

        public GlyphVisualDesigner(object component, Glyph componentGlyph, GlyphDesignerPage designPage)
            : base(component, designPage)
        {
            this.componentGlyph = componentGlyph;
            InitializeDesigner();
        }

        /// <summary>
        /// Finds the property case-insensitively and reports whether anything was removed.
        /// </summary>
        internal static bool RemoveProperty(Special.Design.PropertyDescriptorCollection properties, string propName)
        {
            System.ComponentModel.PropertyDescriptor desrc = properties.Find(propName, true);
            if (desrc != null)
            {
                properties.Remove(desrc);
                return true;
            }
            return false;
        }

        public virtual Glyph ComponentGlyph
        {
            get { return componentGlyph; }
        }

        /// <summary>
        /// Does nothing here; overrides supply command handling.
        /// </summary>
        public virtual void ExecuteCommand(string commandName)
        {

        }
        

        private void InitializeDesigner()
        {
            
            // Must run first, because it creates transformPanel, which the size handler
            // subscription below needs.
            InitializeVisuals();
            ComponentGlyph.BoundsChanging += new BoundsChangingEventHandler(component_BoundsChanging);
            ComponentGlyph.SizeChanged += new EventHandler(component_SizeChanged);
            transformPanel.SizeChanged += new EventHandler(transformPanel_SizeChanged);
            DesignPage.ComponentRemoved += new ComponentServiceEventHandler(designPage_ComponentGlyphRemoved);
        }

        public new GlyphDesignerPage DesignPage
        {
            get { return base.DesignPage as GlyphDesignerPage; }
        }

        /// <summary>
        /// Returns the host panel rather than the glyph, so moving Visual moves the panel while the
        /// glyph keeps its place inside it.
        /// </summary>
        public sealed override Glyph Visual
        {
            get { return transformPanel; }
        }

        public SelectionDesignerBase SelectionDesigner
        {
            get { return selectionDesigner; }
        }

        public Point Location
        {
            get
            {
                return (Point)Visual.Location;
            }
            set
            {
                Visual.Location = value;
            }
        }


        /// <summary>
        /// Converts the panel's top-left corner from the glyph's resolution to millimetres.
        /// DevXGlyph instances use their control's Dpi and all others a fixed 100, so at 100 a
        /// point 100 units in is one inch away.
        /// </summary>
        public Point LocationInMillimeter
        {
            get
            {
                if (ComponentGlyph is Alnotor.GlyphDesigner.LabelDesign.DevXGlyph
                    glyphDevEx)
                {
                    return DevExpress.XtraPrinting.GraphicsUnitConverter.Convert(new Point(Visual.Left, Visual.Top), glyphDevEx.XrControl.Dpi,
                DevExpress.XtraPrinting.GraphicsDpi.Millimeter);
                }
                else
                {
                    return DevExpress.XtraPrinting.GraphicsUnitConverter.Convert(new Point(Visual.Left, Visual.Top), 100,
                DevExpress.XtraPrinting.GraphicsDpi.Millimeter);
                }
            }
            set
            {
                // Converts millimetres back to the same resolution; integer points lose fractions,
                // so reading after a write may differ slightly.
                Special.Drawing.Point location = Special.Drawing.Point.Zero;
                if(ComponentGlyph is Alnotor.GlyphDesigner.LabelDesign.DevXGlyph glyphDevEx)
                {
                    location = (Special.Drawing.Point)DevExpress.XtraPrinting.GraphicsUnitConverter.Convert(value,
                DevExpress.XtraPrinting.GraphicsDpi.Millimeter, glyphDevEx.XrControl.Dpi);
                }
                else
                {
                    location = (Special.Drawing.Point)DevExpress.XtraPrinting.GraphicsUnitConverter.Convert(value,
                DevExpress.XtraPrinting.GraphicsDpi.Millimeter, 100);
                }

                Visual.Location = new Point(location.X, location.Y);
            }
        }

        /// <summary>
        /// Reads and writes the centre of the group that holds the glyph, so the glyph must be
        /// registered in one of the panel's groups.
        /// </summary>
        public Point RotationCenter
        {
            get
            {
                TransformationGroup group = transformPanel.TransformGroups[ComponentGlyph];
                return (Point)group.CenterPoint;
            }
            set
            {
                TransformationGroup group = transformPanel.TransformGroups[ComponentGlyph];
                group.CenterPoint = value;
            }
        }

        /// <summary>
        /// Only the difference from the current angle is applied. The matrix is rotated once to
        /// measure the rotated virtual bounds, then rotated back. The group's centre and matrix are
        /// then shifted opposite to the bounds' movement while the panel moves with it, so the
        /// glyph stays where it was on screen and the panel grows to fit.
        /// </summary>
        public float RotationAngle
        {
            get { return rotationAngle; }
            set
            { 
                if (rotationAngle != value) 
                {
                    float angleDiff = value - rotationAngle;

                    // Captured before any change, so the deltas below compare the unrotated and
                    // rotated extents.
                    Rectangle old = ComponentGlyph.VirtualBounds;

                    // Применяем поворот для проверки границ
                    transformPanel.TransformGroups[0].Rotate(angleDiff);

                    // Вычисляем новые границы после поворота
                    Rectangle newBounds = ComponentGlyph.VirtualBounds;

                    // Восстанавливаем исходную матрицу
                    transformPanel.TransformGroups[0].Rotate(-angleDiff);

                    // Корректируем положение и размер контрольной панели
                    int deltaX = newBounds.Location.X - old.Location.X;
                    int deltaY = newBounds.Location.Y - old.Location.Y;
                    int deltaWidth = newBounds.Width - old.Width;
                    int deltaHeight = newBounds.Height - old.Height;

                    // Example: if the rotated bounds start 20 units left and 10 above the old
                    // ones, deltaX is -20 and deltaY is -10. The centre and matrix move by +20,+10
                    // inside the panel, and the panel itself moves by -20,-10.
                    transformPanel.TransformGroups[0].CenterPoint += new Point(-deltaX, -deltaY);
                    transformPanel.TransformGroups[0].Matrix.Translate(-deltaX, -deltaY, System.Drawing.Drawing2D.MatrixOrder.Append);

                    transformPanel.TransformGroups[0].Rotate(angleDiff);
                    transformPanel.Location += new Point(deltaX, deltaY);
                    transformPanel.Size = newBounds.Size;
                    rotationAngle = value;
                    // Keeps the angle under one full turn: 370 is stored as 10, and -30 stays -30.
                    rotationAngle %= 360;

                    // Subscribers are notified only after the angle and layout are updated.
                    transformPanel.RotateChanged();
                } 
            }
        }

        /// <summary>
        /// Multiplies the given matrix into the group and refits the panel to the new virtual
        /// bounds. Only the centre point is shifted back, the matrix receives no compensating
        /// translation, and the angle is stored as given without the remainder step.
        /// </summary>
        public void ApplyTransform(System.Drawing.Drawing2D.Matrix matrix, float rotationAngle)
        {
            this.rotationAngle = rotationAngle;

            Rectangle old = ComponentGlyph.VirtualBounds;

            // Применяем поворот для проверки границ
            transformPanel.TransformGroups[0].Matrix.Multiply(matrix);

            // Вычисляем новые границы после поворота
            Rectangle newBounds = ComponentGlyph.VirtualBounds;

            // Корректируем положение и размер контрольной панели
            int deltaX = newBounds.Location.X - old.Location.X;
            int deltaY = newBounds.Location.Y - old.Location.Y;
            int deltaWidth = newBounds.Width - old.Width;
            int deltaHeight = newBounds.Height - old.Height;

            transformPanel.TransformGroups[0].CenterPoint += new Point(-deltaX, -deltaY);

            transformPanel.Location += new Point(deltaX, deltaY);

            transformPanel.Size = newBounds.Size;
        }

        protected override void OnInitialization()
        {
            // Puts the panel on the page's transformation layer and aligns the selection glyph
            // with the panel's bounds.
            DesignPage.DesignPanel.GlyphPanel.TransformationPanel.Children.Add(Visual);
            selectionDesigner.SelectionGlyph.Bounds = Visual.Bounds;
            
        }


        /// <summary>
        /// Replaces the Location, LocationInMillimeter and RotationAngle descriptors with ones
        /// bound to this designer, so grid edits reach the panel, and drops RotationCenter from the
        /// grid. It rebinds Size to Component, adds Visibility for IGlyphVisible glyphs, and
        /// finally localizes the names for ru-RU.
        /// </summary>
        public override void FilterProperties(Special.Design.PropertyDescriptorCollection properties)
        {
            System.ComponentModel.PropertyDescriptor propToDel = properties.Find("Location", false);
            if (propToDel != null)
            {
                properties.Remove(propToDel);
            }

            // Bound to this designer, so editing Location moves the host panel rather than the
            // glyph.
            Special.Design.PropertyDescriptor desrc = new Special.Design.PropertyDescriptor(this, "Location",
                new System.Attribute[] {
                        new System.ComponentModel.ReadOnlyAttribute(false),
                        System.ComponentModel.CategoryAttribute.Layout});
            properties.Add(desrc);

            propToDel = properties.Find("LocationInMillimeter", false);
            if (propToDel != null)
            {
                properties.Remove(propToDel);
            }

            desrc = new Special.Design.PropertyDescriptor(this, "LocationInMillimeter",
                new System.Attribute[] {
                        new System.ComponentModel.ReadOnlyAttribute(false),
                        System.ComponentModel.CategoryAttribute.Layout});
            properties.Add(desrc);


            System.ComponentModel.PropertyDescriptor propRotateToDel = properties.Find("RotationAngle", false);
            if (propRotateToDel != null)
            {
                properties.Remove(propRotateToDel);
            }

            Special.Design.PropertyDescriptor propRotateDescription = new Special.Design.PropertyDescriptor(this, "RotationAngle",
                new System.Attribute[] {
                        System.ComponentModel.CategoryAttribute.Layout});
            properties.Add(propRotateDescription);

            System.ComponentModel.PropertyDescriptor centerPointToDel = properties.Find("RotationCenter", false);
            if (centerPointToDel != null)
            {
                properties.Remove(centerPointToDel);
            }

            System.ComponentModel.PropertyDescriptor sizeToDel = properties.Find("Size", false);
            if (sizeToDel != null)
            {
                properties.Remove(sizeToDel);
            }

            // Bound to Component, unlike the position and rotation descriptors.
            Special.Design.PropertyDescriptor descSize = new Special.Design.PropertyDescriptor(Component, "Size",
                new System.Attribute[] { System.ComponentModel.CategoryAttribute.Layout });
            properties.Add(descSize);


            if (ComponentGlyph is IGlyphVisible visible)
            {
                Special.Design.PropertyDescriptor descVisible = 
                    new Special.Design.PropertyDescriptor(ComponentGlyph, "GlyphVisible",
                    MultiLang.TR.Translate("BLLshA-19", "Visibility"),
                    new System.Attribute[] {
                        System.ComponentModel.CategoryAttribute.Data,
                        new Alnotor.GlyphDesigner.NotLocalizeAttribute()});
                properties.Add(descVisible);
            }

            Alnotor.GlyphDesigner.ModelDesignUtils.LocalizeProperties(Component, properties,
                new System.Globalization.CultureInfo("ru-RU"), false);
        }

        /// <summary>
        /// With several components selected, the target is the whole selection as an array.
        /// Otherwise it is the descriptor's owner, a wrapped descriptor's owner, or the component.
        /// The new value is read from that target and paired with oldValue in a command, so the
        /// transaction service records the change. Any failure only repaints the surface.
        /// </summary>
        public override void AcceptPropertyChange(System.ComponentModel.PropertyDescriptor property, object oldValue)
        {
            try
            {
                object target;
                if (DesignPage.SelectionService.SelectedComponents.Count > 1)
                    target = DesignPage.SelectionService.SelectedComponents.OfType<object>().ToArray();
                else if (property is Special.Design.PropertyDescriptor)
                {
                    Special.Design.PropertyDescriptor descriptor = property as Special.Design.PropertyDescriptor;
                    target = descriptor.PropertyOwner;
                }
                else
                {
                    Special.Design.WrapperPropertyDescriptor wrapDescrptor = property as Special.Design.WrapperPropertyDescriptor;
                    if (wrapDescrptor != null)
                        target = wrapDescrptor.PropertyDescriptor.PropertyOwner;
                    else
                        target = Component;
                }

                PropertyDesrcChangeCommand command = new PropertyDesrcChangeCommand(DesignPage,
                    this, property, property.GetValue(target), oldValue);
                DesignPage.TransactionService.ExecuteCommand(command);
            }
            catch { DesignPage.DesignSurface.Invalidate(); }
        }


        protected virtual void InitializeVisuals() 
        {
            // The panel starts at the glyph's bounds and holds the glyph as its only child.
            // Overrides must still create transformPanel, because InitializeDesigner subscribes to
            // it afterwards.
            transformPanel = new TransformationHostPanel();
            transformPanel.Bounds = ComponentGlyph.Bounds;

            transformPanel.Children.Add(ComponentGlyph);

            TransformationGroup group = new TransformationGroup(transformPanel);
            group.Glyphs.Add(ComponentGlyph);
            // Centres the group on the panel's middle in panel coordinates: a 200 by 100 panel
            // gives (100, 50).
            group.CenterPoint = new Special.Drawing.Point(transformPanel.Width / 2, transformPanel.Height / 2);
            transformPanel.TransformGroups.Add(group);

            // Created after the panel because the selection designer receives Visual.
            selectionDesigner = CreateSelectionDesigner();
            selectionPanel = DesignPage.DesignPanel.GlyphPanel.SelectionPanel;
            selectionPanel.Children.Add(selectionDesigner.SelectionGlyph);
        }



        protected virtual SelectionDesignerBase CreateSelectionDesigner()
        {
            return new GlyphSelectionDesigner(Component, ComponentGlyph, Visual, DesignPage);
        }

        protected override void OnComponentSelected(SelectionService selectionService)
        {
            // Clipboard and ordering verbs are enabled while this component is selected and
            // disabled again when the selection drops.
            DesignPage.EnebaleVerbs("Copy", "Cut", "BringToFront", "SendToBack");
            base.OnComponentSelected(selectionService);
        }

        
        protected override void OnComponentSelectionDropped(SelectionService selectionService)
        {
            DesignPage.DisableVerbs("Copy", "Cut", "BringToFront", "SendToBack");
            base.OnComponentSelectionDropped(selectionService);
        }


        /// <summary>
        /// Uses the bounds stored by the BoundsChanging handler as the before state, so the deltas
        /// are measured against whatever that handler last saved. It applies the same compensation
        /// as RotationAngle: matrix and centre move opposite, and the panel moves with the bounds.
        /// </summary>
        private void component_SizeChanged(object sender, EventArgs e)
        {
            Rectangle newBounds = ComponentGlyph.VirtualBounds;

            int deltaX = newBounds.Location.X - beforeBounds.Location.X;
            int deltaY = newBounds.Location.Y - beforeBounds.Location.Y;
            int deltaWidth = newBounds.Width - beforeBounds.Width;
            int deltaHeight = newBounds.Height - beforeBounds.Height;

            transformPanel.TransformGroups[0].Matrix.Translate(-deltaX, -deltaY, System.Drawing.Drawing2D.MatrixOrder.Append);
            transformPanel.TransformGroups[0].CenterPoint += new Point(-deltaX, -deltaY);

            transformPanel.Location += new Point(deltaX, deltaY);
            transformPanel.Size = newBounds.Size;
        }

        private Rectangle beforeBounds;
        private void component_BoundsChanging(object sender, BoundsChangingEventArgs e)
        {
            beforeBounds = ComponentGlyph.VirtualBounds;
        }


        private void transformPanel_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the group centre at the panel's centre relative to the panel's location: a
            // panel at (50, 40) whose centre is (150, 90) gives (100, 50).
            transformPanel.TransformGroups[0].CenterPoint = transformPanel.CenterPoint - transformPanel.Location;
        }

        private void designPage_ComponentGlyphRemoved(ComponentService service, object sender, ComponentServiceEventArgs e)
        {
            // Only the removal of this designer's own glyph detaches the panel from the surface;
            // other removals are ignored.
            if (e.DesignBlock.Component == ComponentGlyph)
            {
                transformPanel.Parent = null;
            }
        }

    }
}
