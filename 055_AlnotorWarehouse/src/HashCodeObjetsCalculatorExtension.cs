/*
 * Extends the hash-code calculator so that collections feed it in a stable order. Field values are
 * sorted by field name, and strings are sorted unless the caller passes sort false, so the same
 * contents in a different order give the same hash. A null collection and an empty one both call
 * AddNull once and add nothing else.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Alnotor;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using System.ComponentModel.DataAnnotations;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse
{
	public static class HashCodeObjetsCalculatorExtension
	{
		public static void AddFields(this HashCodeObjectsCalculator hcoc, FieldValueCollection fields)
		{
			if ((fields == null) || (fields.Count == 0))
			{
				hcoc.AddNull();
				return;
			}
			var fieldsArray = (from u in fields.Cast<FieldValue>()
							   orderby u.FieldName
							   select u).ToList();

			foreach (var fld in fieldsArray)
			{
				hcoc.Add(fld.FieldName);
				hcoc.Add(fld.Value);
			}
		}

		public static void AddStrings(this HashCodeObjectsCalculator hcoc, StringCollection fields, Boolean sort = true)
		{
			if ((fields == null) || (fields.Count == 0))
			{
				hcoc.AddNull();
				return;
			}

			IEnumerable enm = fields;
			if (sort)
			{
				enm = (from u in fields
					   orderby u
					   select u).ToList();
			}

			foreach (object obj in enm)
			{
				hcoc.Add(obj);
			}
		}
	}
}
