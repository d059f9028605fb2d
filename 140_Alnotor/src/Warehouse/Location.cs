/*
 * Models a warehouse location node that stores its parent's id and resolves the parent and its
 * ancestors through LocationManager. Id falls back to Barcode when no explicit id is set. Name
 * keeps an upper-cased copy in NameUC, and changing ParentId drops the cached parent. Child lists
 * are queried on demand instead of stored. CheckBarcodeTemplate builds a new, uncollected Location
 * from a barcode that matches a template, substituting parsed field values into a name pattern.
 */
using System;
using System.Collections.Generic;
using Alnotor.Compact.Common;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.SQLite;
using Alnotor.Platform.Metadata;

namespace Alnotor.Warehouse
{
    public class Location : Expandable
    {
        private string _id = string.Empty;
        /// <summary>
        /// Cached parent, paired with _parentLocationValid; the ParentId setter clears both.
        /// </summary>
        private Location _parentLocation;
        private bool _parentLocationValid = false;

		private string _nameUC;
		private string _name;
		private string _parentId;

        //lazy load
        public Location GetParent()
        {
            if (!_parentLocationValid)
            {
                _parentLocation = LocationManager.Instance.FindById(ParentId);
                _parentLocationValid = false;
            }
            return _parentLocation;
        }

        //alias
        public string GetParentName()
        {
            // Returns an empty string when no parent is found.
            Location parentLocation = GetParent();
            return parentLocation == null ? string.Empty : parentLocation.Name;
        }

        public IList<string> GetParentLocationNames()
        {
            // The in-memory search returns the chain nearest parent first. Iterating backwards
            // then lists names from the root down: the chain [Shelf, Aisle, Warehouse] gives
            // [Warehouse, Aisle, Shelf].
            LocationCollection parents = LocationManager.Instance.GetParentLocations(ParentId);
            List<string> names = new List<string>();
            for (int ii = parents.Count - 1; ii >= 0; ii--)
            {
                names.Add((parents[ii] as Location).Name);
            }
            return names;
        }

        public bool HasParent
        {
            get
            {
                // A location is a root when ParentId is null or empty.
                return !string.IsNullOrEmpty(ParentId);
            }
        }

        [XmlSerializable(XmlSerializationType.Exclude)]
        public LocationCollection Cells
        {
            get
            {
                // A new collection is built on every access, and nothing is cached on the
                // location.
                LocationCollection cells = new LocationCollection(true);  // Фейковый массив, чтобы не загружался в память
				cells.GetAllChilds(Id);
                return cells;
            }
        }

        [XmlSerializable(XmlSerializationType.Exclude)]
        public LocationCollection Locations
        {
            get
            {
                return Cells;
            }
        }

		[SQLProperty(IsSQLIndex = true, IsKeyIndex = true)]
        public string Id
        {
            get
            {
                // Returns the explicit id, else the barcode, else null. A location with only the
                // barcode "A-01" reports Id "A-01" until Id is set.
                if (!string.IsNullOrEmpty(_id))
                {
                    return _id;
                }
                else if (!string.IsNullOrEmpty(Barcode))
                {
                    return Barcode;
                }
                return null;
            }
            set
            {
                _id = value;
            }
        }

		[SQLProperty(IsSQLIndex = true)]
        public string ParentId
        {
            get
            {
                return _parentId;
            }
            set
            {
                // Only a real change resets the cached parent, so assigning the same id keeps it.
                if (_parentId != value)
                {
                    _parentId = value;
                    _parentLocationValid = false;
                    _parentLocation = null;
                }
            }
        }

		[SQLProperty(IsSQLIndex = true)]
        public string Barcode { get; set; }

		[SQLProperty(IsSQLIndex = true)]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                // ToUpper throws on a null value, so Name cannot be set to null.
                _nameUC = value.ToUpper();
            }
        }

		[XmlSerializable(XmlSerializationType.Exclude)]
		public string NameUC
		{
			get
			{
				return _nameUC;
			}
			// Assignments are ignored; the value always follows Name.
			set
			{
			}
		}

        public string Description { get; set; }

		[Intellisense(false)]
		public override FieldInfo GetAssociatedFieldInfo(string fieldName)
		{
			// Fields defined in the environment's location schema take priority over the base
			// lookup.
			var fieldInfo = Environment.LocationSchema.Fields.FindByFieldName(fieldName);
			if (fieldInfo != null)
			{
				return fieldInfo;
			}
			return base.GetAssociatedFieldInfo(fieldName);
		}

		#region indexed
		[SQLProperty(IsSQLIndex = true)]
        public bool NotSelectable { get; set; }

		[SQLProperty(IsSQLIndex = true)]
		public bool IsTemplate { get; set; }

	    public bool IsGroup { get; set; }
	    #endregion

        public override string ToString()
        {
            return Name;
        }

        public static Location CheckBarcodeTemplate(string template, string locationName, string checkingBarcode)
        {
            // Returns null when the template cannot be processed or the barcode does not parse
            // against it.
            TemplateDescription templateDescr = TemplateParser.ProcessTemplate(template);
            if (templateDescr == null)
            { return null; }

            ParsingResult parsRes = TemplateParser.Parse(checkingBarcode, templateDescr);
            if (parsRes == null)
            { return null; }

            Location result = new Location();
            result.Barcode = checkingBarcode;
            string newName = locationName;
            // Each parsed field replaces its {field} placeholder in the name and is also set as a
            // field on the result. The pattern "Cell {row}" with row=5 gives the name "Cell 5".
            foreach (string fieldName in parsRes.Values.Keys)
            {
                newName = newName.Replace("{" + fieldName + "}", parsRes.Values[fieldName]);
                result.SetField(fieldName, parsRes.Values[fieldName]);
            }
            result.Name = newName;
            return result;
        }
    }
}
