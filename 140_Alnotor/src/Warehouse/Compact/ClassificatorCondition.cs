/*
 * Decides whether an object in the session has, or lacks, given classificators. Execute resolves
 * the Object template to a packed product, product, cell, pallet or document and takes its
 * directly assigned classificator ids. It can also add the document's classificator usings
 * recorded for that object, then expands everything to classificator type ids. Each listed id may
 * name either a classificator or a classificator type. The exclusion list is checked first, then
 * the inclusion list, and the inherited Not flag inverts every outcome.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Specialized;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Условие, проверяющее наличие классификаторов
	/// </summary>
	public class ClassificatorCondition : Condition
	{
		/// <summary>
		/// Список идентификаторов классификаторов, которые должны присутствовать у объекта
		/// </summary>
		StringCollection inclusiveIds = new StringCollection();
		/// <summary>
		/// Список идентификаторов классификаторов, которые присутсвующим не должны быть у объекта
		/// </summary>
		StringCollection exclusiveIds = new StringCollection();
		/// <summary>
		/// Объект, проверяемый на наличие классификаторов
		/// </summary>
		string objct = "";
		/// <summary>
		/// Осуществлять ли поиск выбранного объекта в документе
		/// </summary>
		bool searchInDocument = false;

		/// <summary>
		/// Конструктор
		/// </summary>
		public ClassificatorCondition()
		{
		}

		/// <summary>
		/// Список идентификаторов классификаторов, которые должны присутствовать у объекта
		/// </summary>
		public StringCollection InclusiveIds
		{
			get
			{
				return this.inclusiveIds;
			}
		}

		/// <summary>
		/// Список идентификаторов классификаторов, которые присутсвующим не должны быть у объекта
		/// </summary>
		public StringCollection ExclusiveIds
		{
			get
			{
				return this.exclusiveIds;
			}
		}

		/// <summary>
		/// Объект, проверяемый на наличие классификаторов
		/// </summary>
		public string Object
		{
			get
			{
				return this.objct;
			}
			set
			{
				this.objct = value;
			}
		}

		/// <summary>
		/// Осуществлять ли поиск выбранного объекта в документе
		/// </summary>
		public bool SearchInDocument
		{
			get
			{
				return this.searchInDocument;
			}
			set
			{
				this.searchInDocument = value;
			}
		}

		/// <summary>
		/// Проверяет условие
		/// </summary>
		/// <param name="session">Сессия исполнения</param>
		/// <returns>Результат проверки</returns>
		public override bool Execute(ActionSession session)
		{
			// A null or empty template name is rejected before any session lookup.
			if (objct == null || objct.Length == 0) 
			{
				throw new Exception("Condition target not set.");
			}

            StringCollection classificatorIds = null;
            object target = session.FindTemplateValue(objct);
            if (target == null)
            {
                throw new Exception("Undefined object '" + this.objct + "'.");
            }
            // For a target of any other type, no ids are read and itemId stays empty, so the
            // object counts as having no direct classificators.
            string itemId = "";

			Document targetDocument = null;
			// session.Document is captured only when document search is on, because the usings
			// below are read from it.
			if (this.searchInDocument)
				targetDocument = session.Document;

            if (target is PackedProduct)
            {
                // Packed product entity
				classificatorIds = (target as PackedProduct).Product.ClassificatorIds;
				itemId = (target as PackedProduct).Product.Id;
            }
			else if (target is Product)
            {
                // Product entity
				classificatorIds = (target as Product).ClassificatorIds;
				itemId = (target as Product).Id;
            }
			else if (target is Cell)
            {
                // Cell entity
				classificatorIds = (target as Cell).ClassificatorIds;
				// Cells and pallets are identified by barcode rather than Id when usings are
				// looked up by object id.
				itemId = (target as Cell).Barcode;
            }
			else if (target is Pallet)
            {
                // Pallet entity
				classificatorIds = (target as Pallet).ClassificatorIds;
				itemId = (target as Pallet).Barcode;
            }
			else if (target is Document)
			{
				classificatorIds = (target as Document).ClassificatorIds;
				itemId = (target as Document).Id;
			}

			// A null list is replaced with an empty one so the Contains calls below need no null
			// checks.
			if (classificatorIds == null) 
			{
				classificatorIds = new StringCollection();
			}

            // search in document's classificator usings for specified for child objects
			ClassificatorUsingCollection usings = null;
			// Only usings recorded for this object's id are collected. Without document search,
			// usings stays null and every check below skips it.
			if (this.searchInDocument)
				usings = targetDocument.ClassificatorUsings.FindByObjectId(itemId);

            StringCollection typeIds = new StringCollection();
            Classificator currentClassificator;
			
			foreach (string classId in classificatorIds)
			{
				
				// The global book is tried first, and the current document's own classificators
				// are the fallback. An id found in neither adds no type but can still match
				// directly by id. Example: ids C1 and C2, both of type T1, yield typeIds = [T1].
				currentClassificator = ClassificatorsBook.Classificators.FindById(classId);

                if(currentClassificator == null)
                    currentClassificator = session.Document.Classificators.FindById(classId);

                if (currentClassificator != null)
                {
                    if (!typeIds.Contains(currentClassificator.TypeId))
                    {
                        typeIds.Add(currentClassificator.TypeId);
                    }
                }
				
			}

            // process classificator usings
            if (usings != null)
            {
                // Types of classificators assigned through usings join the same set, so an
                // inclusive type id can be satisfied by a using alone.
                foreach (ClassificatorUsing usingItem in usings)
                {
                    currentClassificator = ClassificatorsBook.Classificators.FindById(usingItem.ClassificatorId);

                    if (currentClassificator == null)
                        currentClassificator = session.Document.Classificators.FindById(usingItem.ClassificatorId);

                    if (currentClassificator != null)
                    {
                        if (!typeIds.Contains(currentClassificator.TypeId))
                        {
                            typeIds.Add(currentClassificator.TypeId);
                        }
                    }
                }
            }
            

			// Exclusions are tested before inclusions, so an id listed in both lists makes the
			// check fail. Usings are matched here by classificator id, and their types are already
			// part of typeIds.
			foreach (string exclId in exclusiveIds) 
			{
				if (classificatorIds.Contains(exclId) 
                    || typeIds.Contains(exclId)
                    || (usings != null && usings.FindByClassificatorId(exclId).Count > 0)
                    )
				{
					// When Not is set, finding an excluded id makes the condition true instead of
					// false.
					if (this.Not) 
						return true;
					else 
						return false;
				}
			}

			foreach (string inclId in inclusiveIds) 
			{
				// Example: the inclusive id is T1 and the object holds C5, whose TypeId is T1.
				// typeIds contains T1, so this id passes. An id missing from both sets can still
				// pass through a matching document using.
				if (!classificatorIds.Contains(inclId) && !typeIds.Contains(inclId))
				{
                    if (usings != null && usings.FindByClassificatorId(inclId).Count > 0)
                        continue;
			
					if (this.Not) 
						return true;
					else 
						return false;
				}
			}

			// Reached only when no exclusion matched and every inclusion was found. With both
			// lists empty, the result is simply !Not.
			return !this.Not;
		}
       
	}
}
