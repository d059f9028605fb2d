/*
 * Undoable edits for the glyph designer: each command applies one change to a GlyphDesignerPage in
 * Execute and builds, through GetAntipode, a command that applies the opposite change. The shared
 * base class holds the page and, once a subclass has made its change and calls base.Execute,
 * refreshes the page's property grid when one is attached. The property command writes through a
 * PropertyDescriptor and swaps its old and new values for the reverse. Rotation adds a relative
 * angle and reverses with its negation, resizing records the old size when it is built, and
 * removal records location and binding so a PlaceComponentCommand can restore them. Some commands
 * record state in Execute, so their antipode should be built after Execute runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Special.CommonClasses.TransactionServices;
using Special.Design;
using Special.Gui;
using PropertyDescriptor = System.ComponentModel.PropertyDescriptor;

namespace Alnotor.GlyphDesigner
{
    public class PropertyDesrcChangeCommand : TransactionCommand
    {
        #region Fields

        private readonly object component;
        private readonly PropertyDescriptor descr;

        /// <summary>
        /// Not readonly because Execute may replace it with the font returned by CheckFont; an
        /// antipode built afterwards then uses that replacement as the value to restore.
        /// </summary>
        private object newValue;
        private readonly object oldValue;

        #endregion

        #region Constructors

        public PropertyDesrcChangeCommand(GlyphDesignerPage designPage, object component, PropertyDescriptor descr,
            object newValue, object oldValue) : base(designPage)
        {
            this.component = component;
            this.descr = descr;
            this.newValue = newValue;
            this.oldValue = oldValue;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Returns the given font unchanged unless ToHfont yields a zero handle or throws. In
        /// either of those cases a new Font with the same family, size, style and unit is built and
        /// returned instead.
        /// </summary>
        private object CheckFont(Font font)
        {
            object value = font;

            try
            {
                if (font.ToHfont() == IntPtr.Zero)
                {
                    value = new Font(font.FontFamily, font.Size, font.Style, font.Unit);
                }
            }
            catch
            {
                value = new Font(font.FontFamily, font.Size, font.Style, font.Unit);
            }

            return value;
        }

        public override void Execute()
        {
            // Both a bare Font and a ComponentPropertiesWrapper around a Font are checked; in the
            // wrapper case newValue becomes the checked Font itself, not the wrapper.
            if (newValue is Font)
            {
                newValue = CheckFont(newValue as Font);
            }
            else
            {
                var componentPropertiesWrapper = newValue as ComponentPropertiesWrapper;

                if (componentPropertiesWrapper != null && componentPropertiesWrapper.Component is Font)
                {
                    newValue = CheckFont(componentPropertiesWrapper.Component as Font);
                }
            }

            // The value is written and the design surface is invalidated so it redraws; only then
            // does base.Execute refresh the property grid so it shows the new value.
            descr.SetValue(component, newValue);
            designPage.DesignSurface.Invalidate();
            base.Execute();
        }

        public override ITransaction GetAntipode()
        {
            // Old and new are swapped, so executing the result writes oldValue back through the
            // same descriptor and component.
            var tsc = new PropertyDesrcChangeCommand(designPage, component, descr, oldValue, newValue);
            return tsc;
        }

        #endregion
    }

    public class RemoveComponentCommand : TransactionCommand
    {
        #region Fields

        private readonly object component;
        /// <summary>
        /// Filled in by Execute from the glyph's position; it stays at its default (0,0) until
        /// then, which is what GetAntipode would pass if called first.
        /// </summary>
        private Point location;

        /// <summary>
        /// The binding found for the component's name when the command is built, or the one passed
        /// in; null when there is none.
        /// </summary>
        private readonly DataBinding dataBinding;

        #endregion

        #region Constructors

        public RemoveComponentCommand(GlyphDesignerPage designPage, object component) : base(designPage)
        {
            if (component == null)
            {
                throw new ArgumentNullException("component");
            }

            this.component = component;

            // The binding table is keyed by the name the naming service gives the component, and
            // that name is looked up here at construction, before Execute removes anything.
            var name = this.designPage.NamingService.GetName(component);

            if (this.designPage.BindingTable.Contains(name))
            {
                dataBinding = this.designPage.BindingTable[name];
            }
        }

        public RemoveComponentCommand(GlyphDesignerPage designPage, object component, DataBinding dataBinding)
            : this(designPage, component)
        {
            if (component == null)
            {
                throw new ArgumentNullException("component");
            }

            this.component = component;
            // Runs after the first constructor, so this overrides any binding found by name, even
            // when the passed binding is null.
            this.dataBinding = dataBinding;
        }

        #endregion

        #region public methods

        public override void Execute()
        {
            // A component with no registered visual designer is left untouched, and location keeps
            // its previous value.
            var visualDesigner = designPage.ComponentService.Visuals[component];

            if (visualDesigner == null)
            {
                return;
            }

            var glyph = visualDesigner.Visual;
            // The position is recorded before RemoveComponent so the reverse command can place the
            // component back at the same point.
            location = (Point)glyph.Location;

            designPage.ComponentService.RemoveComponent(component);
            if (dataBinding != null)
            {
                designPage.BindingTable.Remove(dataBinding);
            }

            // The selection is dropped only when the removed component is currently selected.
            if (designPage.SelectionService.SelectedComponents.Contains(component))
            {
                designPage.SelectionService.DropSelection(component);
            }
        }

        public override ITransaction GetAntipode()
        {
            return new PlaceComponentCommand(designPage, location, component, dataBinding);
        }

        #endregion
    }

    public class RotateCommand : TransactionCommand
    {
        #region Consructors

        public RotateCommand(GlyphDesignerPage designPage, GlyphVisualDesigner designer, float newAngle) :
            base(designPage)
        {
            this.designer = designer;
            this.newAngle = newAngle;
        }

        #endregion

        #region Fields

        private readonly GlyphVisualDesigner designer;
        private readonly float newAngle;

        #endregion

        #region public methods

        public override void Execute()
        {
            // The angle is relative: with RotationAngle 30 and newAngle 15 this gives 45, and the
            // antipode's -15 brings it back to 30. Executing twice rotates twice.
            designer.RotationAngle += newAngle;
            base.Execute();
        }

        public override ITransaction GetAntipode()
        {
            return new RotateCommand(designPage, designer, -newAngle);
        }

        #endregion
    }

    public class SizeChangeCommand : TransactionCommand
    {
        #region Constructors

        public SizeChangeCommand(GlyphDesignerPage designPage, Glyph glyph, Size newSize) : base(designPage)
        {
            this.glyph = glyph;
            this.newSize = newSize;

            // The size is captured at construction, so the antipode restores the size the glyph
            // had then, even if it changed before Execute ran.
            oldSize = glyph.Size;
        }

        #endregion

        #region Fields

        private readonly Glyph glyph;
        private readonly Size newSize;
        private readonly Size oldSize;

        #endregion

        #region public methods

        public override void Execute()
        {
            glyph.Size = newSize;
            base.Execute();
        }

        public override ITransaction GetAntipode()
        {
            return new SizeChangeCommand(designPage, glyph, oldSize);
        }

        #endregion
    }

    public abstract class TransactionCommand : ITransaction
    {
        #region Constructors

        /// <summary>
        /// A null page is rejected here, so subclasses can use designPage without checking it.
        /// </summary>
        public TransactionCommand(GlyphDesignerPage designPage)
        {
            if (designPage == null)
            {
                throw new ArgumentNullException("designPage");
            }

            this.designPage = designPage;
        }

        #endregion

        #region public methods

        public abstract ITransaction GetAntipode();

        /// <summary>
        /// Subclasses call this after their own change so the property grid shows current values;
        /// nothing happens when no PropertyGridSync is set.
        /// </summary>
        public virtual void Execute()
        {
            if (designPage.PropertyGridSync != null)
            {
                designPage.PropertyGridSync.RefreshProperties();
            }
        }

        #endregion

        #region Fields

        protected readonly GlyphDesignerPage designPage;

        #endregion
    }
}
