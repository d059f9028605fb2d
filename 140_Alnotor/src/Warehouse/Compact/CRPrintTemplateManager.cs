/*
 * Resolves a print template name to its template code through a lazily created single instance.
 * LoadTemplate puts the default slip name in place of a null or empty name and strips a trailing
 * ".lbl" extension. It then looks the template up with LabelTemplate.GetTemplate and returns its
 * code. It returns an empty string when no template is found, or when an exception occurs, which
 * it logs first.
 */
using System;

namespace Alnotor.Warehouse.Compact
{
	public class CRPrintTemplateManager
	{
		
		#region Define Private Variables

		public const string SLIP_DEFAULT_FILE_NAME = "slipdefault";

		private static CRPrintTemplateManager _instance = null;

		#endregion
		
		#region Define Constructor

		private CRPrintTemplateManager() { }

		#endregion

		#region Define Public Properties

		public static CRPrintTemplateManager Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new CRPrintTemplateManager();
				}

				return _instance;
			}
		}

		#endregion

		#region Define Public Method

		public string LoadTemplate(string templateName)
		{
			try
			{
				// Null and empty names both fall back to the default slip template, so the
				// normalizer below always receives a non-empty name from here.
				if (String.IsNullOrEmpty(templateName))
				{
					templateName = SLIP_DEFAULT_FILE_NAME;
				}

				templateName = this.GetNormalizedLabelTemplateName(templateName);
				LabelTemplate template = LabelTemplate.GetTemplate(templateName, "");
				if (template == null)
				{
					return "";
				}
				else
				{
					return template.TemplateCode;
				}
			}
			catch (Exception ex)
			{
				Alnotor.Log.Write("LoadSlipTemplate", ex);
				return "";
			}
		}

		#endregion

		#region Define Private Method

		private string GetNormalizedLabelTemplateName(string labelTemplateName)
		{
			if (String.IsNullOrEmpty(labelTemplateName))
			{
				return labelTemplateName;
			}

			string[] arr = labelTemplateName.Split('.');
			// Example: "slip.LBL" splits into ["slip","LBL"], and the last part matches
			// case-insensitively, so the last four characters are cut, giving "slip". A bare "lbl"
			// has only one part and is kept as it is.
			if (arr.Length > 1 && string.Compare(arr[arr.Length - 1], "lbl", true) == 0)
			{
				return labelTemplateName.Substring(0, labelTemplateName.Length - 4).Trim();
			}

			return labelTemplateName;
		}

		#endregion
	}
}
