/*
 * Two static helpers. One is a formatter whose placeholders use parentheses instead of braces. The
 * other collects the classificators of one type that are attached to a document, pallet, cell or
 * product. GetClassificatorsForObject builds the candidate list for the type and adds the
 * directive classificators of the passed document to it. It then passes the object's own id list
 * and its usage records to FindAndAddClassificator, which copies each match into the result once.
 */
using System;
using System.Text;
using System.Collections.Specialized;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Summary description for AdvancedOps.
	/// </summary>
	class AdvancedOps
	{
		/// <summary>Object formatter. Uses String.Format with parantheses instead brackets</summary>
		public static string Format(object obj, string format)
		{
			if (obj == null) return "";
			// Every parenthesis becomes a brace, so "(0:N2)" turns into "{0:N2}"; parentheses
			// meant as plain text are converted too.
			format = format.Replace("(", "{").Replace(")", "}");
			// A malformed pattern or a format the object rejects yields the localized fallback
			// text instead of an exception.
			try
			{
				return String.Format(format, obj);
			}
			catch
			{
				return LocalizationResources.GetString("Design\\Debugging\\AdvancedOps.cs:24");
			}
		}

		/// <summary>
		/// Список классификаторов по типу
		/// </summary>
		private static ClassificatorsBook ClassificatorsBook
		{
			get
			{
				return null;
			}
		}

		public static ClassificatorCollection GetClassificatorsForObject(string typeId, object obj, Document document)
		{
			ClassificatorCollection classifiers = new ClassificatorCollection();
			ClassificatorType cType = ClassificatorsBook.Types.FindById(typeId);
			// An unknown type id gives null, while a known type with no candidates gives an empty
			// collection, so callers have to tell the two apart.
			if (cType == null) return null;
			ClassificatorCollection typeClassifiers = ClassificatorsBook.Classificators.FindByTypeId(typeId);

			//add classificators defined by directive
			ClassificatorCollection directiveClassificators;
			// Classificators defined on the passed document are appended to the candidates, so
			// they can match an object of any of the four kinds.
			if (document != null)
			{
				directiveClassificators = document.Classificators.FindByTypeId(typeId);
				foreach (Classificator cl in directiveClassificators)
					typeClassifiers.Add(cl);
			}
			if (typeClassifiers.Count == 0) return classifiers;

			// These are independent ifs, not else-ifs; an object of none of the four kinds returns
			// the empty collection.
			if (obj is Document)
			{
				Document doc = obj as Document;
				// A document's usages come from its own records, looked up by its Id, not from the
				// document argument.
				FindAndAddClassificator(doc.ClassificatorIds, doc.ClassificatorUsings.FindByObjectId(doc.Id), typeClassifiers, classifiers);
			}

			if (obj is Pallet)
			{
				Pallet p = obj as Pallet;
				// Pallets and cells look up usages by barcode and products by Id; without a
				// document only the object's own id list is searched.
				if (document != null) FindAndAddClassificator(p.ClassificatorIds, document.ClassificatorUsings.FindByObjectId(p.Barcode), typeClassifiers, classifiers);
				else FindAndAddClassificator(p.ClassificatorIds, null, typeClassifiers, classifiers);
			}

			if (obj is Cell)
			{
				Cell c = obj as Cell;
				if (document != null) FindAndAddClassificator(c.ClassificatorIds, document.ClassificatorUsings.FindByObjectId(c.Barcode), typeClassifiers, classifiers);
				else FindAndAddClassificator(c.ClassificatorIds, null, typeClassifiers, classifiers);
			}

			if (obj is Product)
			{
				Product p = obj as Product;
				if (document != null) FindAndAddClassificator(p.ClassificatorIds, document.ClassificatorUsings.FindByObjectId(p.Id), typeClassifiers, classifiers);
				else FindAndAddClassificator(p.ClassificatorIds, null, typeClassifiers, classifiers);
			}

			return classifiers;
		}

		/// <summary>
		/// Adds each candidate named first in the id list, then in the usage records. Ids not found
		/// among the candidates are skipped, and a classificator already in the result is not added
		/// twice. A null usage collection ends the method after the id pass.
		/// </summary>
		private static void FindAndAddClassificator(StringCollection classifiersIds, ClassificatorUsingCollection clUsings, ClassificatorCollection from, ClassificatorCollection to)
		{
			Classificator cl;

			foreach (string s in classifiersIds)
			{
				cl = from.FindById(s);
				if (cl != null && to.FindById(cl.Id) == null)
					to.Add(cl);
			}

			if (clUsings == null) return;
			foreach (ClassificatorUsing clu in clUsings)
			{
				cl = from.FindById(clu.ClassificatorId);
				if (cl != null && to.FindById(cl.Id) == null)
					to.Add(cl);
			}
		}
	}
}
