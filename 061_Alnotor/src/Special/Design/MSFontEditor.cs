/*
 * Modal font editor for the property grid. It opens one reused FontDialog, without apply, color or
 * vertical fonts, preset to the current font. The current value may be a Font or a
 * ComponentPropertiesWrapper around one. After OK the dialog's Font is returned; otherwise the
 * original value comes back unchanged, as it also does when no editor service is available.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using MultiLang;
using DevExpress.XtraPrinting.Native;

namespace Special.Design
{
	public class MSFontEditor : System.Drawing.Design.UITypeEditor
	{
		/// <summary>
		/// Created on first edit and reused afterwards, so the dialog keeps its settings between
		/// edits.
		/// </summary>
		private FontDialog fontDialog;

		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (provider != null)
			{
				IWindowsFormsEditorService svc = (IWindowsFormsEditorService) provider.GetService(typeof(IWindowsFormsEditorService));
				if (svc != null)
				{
					if(this.fontDialog == null)
					{
						this.fontDialog = new System.Windows.Forms.FontDialog();
						this.fontDialog.ShowApply = false;
						this.fontDialog.ShowColor = false;						
						this.fontDialog.AllowVerticalFonts = false;
					}

					if (value is Font)
					{
						fontDialog.Font = (Font)value;
					}
					else
					{
						ComponentPropertiesWrapper to = value as ComponentPropertiesWrapper;
						if (to != null)
						{
							Font font = to.Component as Font;
							if (font != null)
							{
								fontDialog.Font = font;
							}
						}
					}

					// A confirmed choice returns a plain Font even when a wrapper came in.
					if (DialogRunner.ShowDialog(this.fontDialog) == DialogResult.OK)
						value = fontDialog.Font;
				}
			}
			return value;
		}

		public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) 
		{
			return UITypeEditorEditStyle.Modal;
		}
	}
}
