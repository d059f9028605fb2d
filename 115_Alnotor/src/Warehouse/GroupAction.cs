/*
 * Describes a server-hosted group of child actions together with how the group runs: whether it
 * repeats, whether it shows an exit button and with what text, an exit group code, whether it can
 * always finish, a LockObjects name list, a TransactionNotch flag and a fullscreen setting.
 * Fullscreen is three-valued, and FullscreenValue resolves an inherited setting by walking up
 * parent groups to the document type.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Alnotor.Warehouse.Design;
using System.Collections.Specialized;
using MultiLang;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	[ml_DisplayTypeName("BMG4UA-827", "Group")]
	[ml_DisplayGroup("BMG4JA-819", "Programming")]
	[Icon(@"Action - Группа")]
	[Alnotor.Warehouse.Design.Designer( "Alnotor.Warehouse.Design.GroupActionDesigner, Alnotor.ZalvaVik.Design" )]
	[Alnotor.ComponentModel.ServerHosted( true )]
	public class GroupAction : Action
	{		
		public GroupAction()
		{
			// Built here rather than in the field initializer because it passes this as the
			// collection's owner; the null initializer on actions runs first and is then
			// overwritten.
			this.actions = new ActionCollection( this );
		}
		
		[System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool ButtonExit
		{
			get { return manualExit; }
			set { manualExit = value; }
		}

		[System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string ExitButtonText
		{
			get { return this.exitButtonText; }
			set { this.exitButtonText = value; }
		}

		[System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public virtual bool Cyclic
		{
			get { return cyclic; }
			set { cyclic = value; }
		}

		public string ExitGroupCode
		{
			get { return exitGroupCode; }
			set { exitGroupCode = value; }
		}

		[System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool CanFinishAlways
		{
			get { return canFinishAlways; }
			set { canFinishAlways = value; }
		}

		[System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.TemplatesCollectionEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.CollectionTypeConverter, Alnotor.ZalvaVik.Design")]
		public StringCollection LockObjects
		{
			// Get-only list, one per group, that starts empty; callers edit its contents in place.
			get { return this.lockObjects; }
		}

		[System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool TransactionNotch
		{
			get { return this.transactionNotch; }
			set { this.transactionNotch = value; }
		}

		[System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.InheritableBoolConverter, Alnotor.ZalvaVik.Design")]
		[System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.InheritableBoolEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public InheritableBool Fullscreen
		{
			get { return this.fullscreen; }
			set { this.fullscreen = value; }
		}

		[System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool FullscreenValue
		{
			get
			{
				// An explicit True or False wins; Inherit asks the parent group, which may itself
				// inherit, then the document type, and with neither gives false. For example, a
				// group set to Inherit inside a parent set to True returns true whatever the
				// document type says.
				if ( InheritableBool.Inherit != this.fullscreen )
					return InheritableBool.True == this.fullscreen ? true : false;
				else if ( this.ParentGroup != null )
					return this.ParentGroup.FullscreenValue;
				else if ( this.DocumentType != null )
					return this.DocumentType.Fullscreen;
				else
					return false;
			}
		}

		[System.ComponentModel.Browsable(false)]
		public ActionCollection Actions
		{
			get { return this.actions; }
		}
		
		private bool transactionNotch = false;
		private ActionCollection actions = null;		
		private bool manualExit = false;		
		private string exitButtonText = "";
		private bool cyclic = false;
		private string exitGroupCode = "";	
		private bool canFinishAlways = false;
		private StringCollection lockObjects = new StringCollection();
		private InheritableBool fullscreen = InheritableBool.Inherit;
	}
}
