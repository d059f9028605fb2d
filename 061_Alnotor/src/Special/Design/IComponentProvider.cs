using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using Special.Drawing;
using Special.Gui;

namespace Special.Design
{
	/// <summary>
	/// Provides design process GUI and services.
	/// </summary>
	public delegate void DesignPageEventHandler(object sender, DesignPageEventArgs e);

	/// <summary>
	/// Provides several IComponents for design process.
	/// </summary>
	public interface IComponentProvider
	{
		/// <summary>
		/// Create new component.
		/// </summary>
		/// <returns>A new component.</returns>
		object CreateComponent();

		/// <summary>
		/// Component Type.
		/// </summary>
		Type ComponentType { get; }

		/// <summary>
		/// Component name.
		/// </summary>
		string ComponentName { get; }


		/// <summary>
		/// Component description.
		/// </summary>
		/// <remarks>
		/// Can be de null.
		/// </remarks>
		string Description { get; }

		/// <summary>
		/// Component image.
		/// </summary>
		/// <remarks>
		/// Can be null.
		/// </remarks>
		Special.Drawing.IImageRenderer Image { get; }
	}

}
