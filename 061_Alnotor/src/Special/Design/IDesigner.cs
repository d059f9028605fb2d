using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Special.Drawing;
using Special.Gui;

namespace Special.Design
{
	/// <summary>
	/// Designer for specific component.
	/// </summary>
	public interface IDesigner
	{
		/// <summary>
		/// Get component to design.
		/// </summary>
		object Component { get; }

		/// <summary>
		/// Owner DesignPage.
		/// </summary>
		DesignPage DesignPage { get; }

		/// <summary>
		/// Complete initialization of designer.
		/// </summary>
		/// <remarks>
		/// Called after creation of designer.
		/// </remarks>
		void Initialize();

		/// <summary>
		/// Comfigure properties.
		/// </summary>
		/// <param name="properties">Properties to configure.</param>
		void FilterProperties(PropertyDescriptorCollection properties);

		/// <summary>
		/// Accepts property changing.
		/// </summary>
		/// <remarks>
		/// Used for example for nested components to inform
		/// owner about property change. Automatically called
		/// by PropertyService.
		/// </remarks>
		void AcceptPropertyChange(System.ComponentModel.PropertyDescriptor property, object oldValue);

		/// <summary>
		/// Create nested designer.
		/// </summary>
		/// <param name="designerType">Nested designer to create.</param>
		/// <returns>An instance of nested designer.</returns>
		/// <remarks>
		/// This method is useful when component contains
		/// other components to design, for example, VisualGlyph.
		/// </remarks>
		IDesigner GetNestedDesigner(Type designerType);
	}

	/// <summary>
	/// Designer for model component.
	/// </summary>
	public interface IModelDesigner : IDesigner
	{
		/// <summary>
		/// Name.
		/// </summary>
		/// <remarks>
		/// For example, used in TreeView.
		/// </remarks>
		string Name{get; set;}

		/// <summary>
		/// Notify that name changed.
		/// </summary>
		event EventHandler NameChanged;
	}

	/// <summary>
	/// Designer for visual component.
	/// </summary>
	public interface IVisualDesigner : IDesigner
	{
		/// <summary>
		/// Get visual control to design.
		/// </summary>
		Special.Gui.Glyph Visual{get;}

		/// <summary>
		/// Get selection rules of designed object.
		/// </summary>
		/// <remarks>
		/// Used to configure size corner enlargers.
		/// </remarks>
		SelectionRules SelectionRules{get;}

		/// <summary>
		/// Indiactes if designer supports rotation.
		/// </summary>
		/// <remarks>
		/// Determines, if <see cref="SnapAngle"/> or <see cref="SnapAngle"/>
		/// Adjust method should be called before drawing, is rotation
		/// requested by user.
		/// </remarks>
		bool SupportsRotation{get;}

		/// <summary>
		/// Prefered center when spin FPointcker rotates selection.
		/// </summary>
		/// <remarks>
		/// Resurns position of visual control date to borders.
		/// </remarks>
		Special.Drawing.Point PrefferedRotationCenter{get;}

		/// <summary>
		/// Snap bounds of object according to snap rules.
		/// </summary>
		/// <param name="bounds">Bounds before snapping.</param>
		/// <returns>Snapped bounds.</returns>
		/// <remarks>
		/// Used when controlled object is visual.
		/// </remarks>
		Special.Drawing.Rectangle SnapBounds(Special.Drawing.Rectangle bounds);

		/// <summary>
		/// Snap angle of rotation according to snap rules.
		/// </summary>
		/// <param name="angle">Angle of rotation.</param>
		/// <returns>Snapped angle.</returns>
		/// <remarks>
		/// Used when controlled object is visual.
		/// </remarks>
		float SnapRotationAngle(float angle);
	}

	/// <summary>
	/// Provides design services for specific component.
	/// </summary>
	public interface IModelDesignerProvider
	{
		/// <summary>
		/// Component type.
		/// </summary>
		Type ComponentType{get;}

		/// <summary>
		/// Create designer to design component specified.
		/// </summary>
		/// <param name="component">Component to design.</param>
		/// <param name="designPage">Owner designPage.</param>
		/// <returns>An instance of IModelDesigner.</returns>
		IModelDesigner CreateDesigner(object component,
			DesignPage designPage);
	}

	/// <summary>
	/// Provides design services for specific component.
	/// </summary>
	public interface IVisualDesignerProvider
	{
		/// <summary>
		/// Component type.
		/// </summary>
		Type ComponentType{get;}

		/// <summary>
		/// Create designer to design component specified.
		/// </summary>
		/// <param name="component">Component to design.</param>
		/// <param name="designPage">Owner designPage.</param>
		/// <returns>An instance of IVisualDesigner.</returns>
		IVisualDesigner CreateDesigner(object component,
			DesignPage designPage);
	}
}
