/*
 * Wraps a Classificator for the design environment tree, showing its name as display text and
 * letting it be renamed and copied. A rename goes through Validate, which checks Id, Name and
 * Barcode for uniqueness among objects under the same parent node and shows a balloon when it
 * rejects a value. Only after validation is the new name stored, reported to the host and the view
 * refreshed.
 */
using System;

namespace Alnotor.Warehouse.Design
{
	class ClassificatorManager : EnvObjectManager
	{
		public ClassificatorManager(Classificator cls, EnvironmentHost host) : base(cls, host)
		{
		}

		public Classificator Classificator
		{
			get
			{
				return this.Object as Classificator;
			}
		}

		public override string GetDisplayText()
		{
			return Classificator.Name;
		}

		#region Name edit
		public override bool NameEditable
		{
			get
			{
				return true;
			}
		}

		public override bool CanBeCopied
		{
			get
			{
				return true;
			}
		}

		public override string GetName()
		{
			return Classificator.Name;
		}
		/// <summary>
		/// An unchanged name returns true without touching the object or notifying the host;
		/// otherwise the host is notified only after Validate accepts and the name is stored.
		/// </summary>
		public override bool SetName(string name, string oldName)
		{
			if(name == oldName) return true;
			if(Validate("Name", name, oldName))
			{
				Classificator.Name = name;

				this.Host.NotifyChanged(this);

				this.UpdateView();

				return true;
			}
			return false;
		}
		#endregion

		public override bool Validate(string propertyName, object newValue, object oldValue)
		{
			// An empty or missing Id is rejected with a balloon, unlike Name and Barcode; a unique
			// Id is reported to the host as changing before base validation runs.
			if(propertyName == "Id")
			{
				string id = newValue as string;

				#region Checking for null or empty
				if(id == null || id == string.Empty)
				{
					Host.ShowBallon(ObjectNode, LocalizationResources.GetString("Design\\EnvironmentTree\\ClassificatorManager.cs:85"));
					return false;
				}
				if(!Host.IsUniqueInParentName(Classificator, id, "Id", ObjectNode.ParentNode, true))
				{
					Host.ShowBallon(ObjectNode, LocalizationResources.GetString("Design\\EnvironmentTree\\ClassificatorManager.cs:91"));
					return false;
				}
				#endregion

				this.Host.ClassifierIdChanging(ObjectNode, id, oldValue as string);
			}
			else if(propertyName == "Name")
			{
				string name = newValue as string;

                #region Checking for null or empty
				// Empty names and barcodes are accepted at once, skipping both the uniqueness
				// check and base validation.
				if(name == null || name == string.Empty)
					return true;
				if(!Host.IsUniqueInParentName(Classificator, name, "Name", ObjectNode.ParentNode))
				{
					Host.ShowBallon(ObjectNode, LocalizationResources.GetString("Design\\EnvironmentTree\\ClassificatorManager.cs:106"));
					return false;
				}
                #endregion
			}
			else if(propertyName == "Barcode")
			{
				string barcode = newValue as string;

                #region Checking for null or empty
				if(barcode == null || barcode == string.Empty)
					return true;
				if(!Host.IsUniqueInParentName(Classificator, barcode, "Barcode", ObjectNode.ParentNode))
				{
					Host.ShowBallon(ObjectNode, LocalizationResources.GetString("Design\\EnvironmentTree\\ClassificatorManager.cs:118"));
					return false;
				}
                #endregion
			}

			return base.Validate(propertyName, newValue, oldValue);
		}
	}
}
