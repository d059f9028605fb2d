/*
 * Attaches classificators to an object taken from the session. Begin gathers them either from the
 * session template value named by Source, which may be one Classificator or a
 * ClassificatorCollection, or by looking up ClassificatorId; it then resolves Target to an object
 * and hands both to SetClassificators. That method checks each classificator's type and dispatches
 * by target kind: a product the session holds as new gets its own ClassificatorIds list edited,
 * while other products, pallets, cells and documents get ClassificatorUsing records in the session
 * document. The document is persisted once at the end if anything changed.
 */
namespace Alnotor.Warehouse.Compact
{
	using System;
	using System.Text;

	/// <summary>
	/// Добавляет к объектам указанные классификаторы.
	/// Если указан SourceAttribute, то классификаторы берутся из атрибутов документа.
	/// </summary>
	public class SetClassificatorAction : Action
	{
		private string target;

		/// <summary>
		/// PackedProduct to set classificator
		/// </summary>
		public string Target
		{
			// Empty string and null are interchangeable: an empty value is stored as null and null
			// is read back as an empty string.
			get { return target == null ? "" : target; }
			set { target = (value == "" ? null : value); }
		}

		/// <summary>
		/// Document to take attribute from
		/// </summary>
		private string source;

		/// <summary>
		/// Attribute to take classificator from
		/// </summary>
		public string Source
		{
			get { return source == null ? "" : source; }
			set { source = (value == "" ? null : value); }
		}

		/// <summary>
		/// Id классификатора.
		/// </summary>
		public string ClassificatorId
		{
			get
			{
				return this.classificatorId;
			}
			set
			{
				this.classificatorId = value;
			}
		}

		private string classificatorId = string.Empty;

		public SetClassificatorAction()
		{
		}

		/// <summary>
		/// ВЫполняет действие.
		/// </summary>
		public override void Begin()
		{
			base.Begin();

			ClassificatorCollection classifiers;
			// A non-empty Source takes precedence, and ClassificatorId is then ignored.
			if (source != null && source.Length > 0)
			{
				object tmp_classifiers = Session.FindTemplateValue(source);
				if (tmp_classifiers is Classificator)
				{
					classifiers = new ClassificatorCollection();
					classifiers.Add((Classificator)tmp_classifiers);
				}
				else if (tmp_classifiers is ClassificatorCollection)
				{
					classifiers = tmp_classifiers as ClassificatorCollection;
				}
				else
					throw new ArgumentException(String.Format(LocalizationResources.GetString("Core\\Actions\\SetClassificatorAction.cs:71"), source));
			}
			else
			{
				// The global book is searched first and the session document's own classificators
				// second; failing both raises an exception.
				Classificator cl = ClassificatorsBook.Classificators.FindById(classificatorId);
				if (cl == null) cl = Session.Document.Classificators.FindById(classificatorId);
				if (cl == null)
					throw new Exception("Classificator with id = " + classificatorId + " is not found.");

				classifiers = new ClassificatorCollection();
				classifiers.Add(cl);
			}

			// From here the local target shadows the field; it holds the object resolved from the
			// session, not the template name.
			object target = Session.FindTemplateValue(this.target);
			if (target == null)
				throw new ArgumentException(String.Format(LocalizationResources.GetString("Core\\Actions\\SetClassificatorAction.cs:90"), source));

			// Информационные объекты - создаются сессией
			// В случае PackedProduct, она по идее должна будет превратить его в Product
			if (target is NotFoundObject)
				throw new ArgumentException(String.Format(LocalizationResources.GetString("Core\\Actions\\SetClassificatorAction.cs:92"), source));

			SetClassificators(target, classifiers);

			OnFinished();
		}

		private void SetClassificators(object target, ClassificatorCollection classifiers)
		{
			// Collects whether any helper made a change; despite the name it also covers pallets,
			// cells and documents.
			bool modifiedProducts = false;

			// Добавляем каждый классификатор
			foreach (Classificator cl in classifiers)
			{
				if (cl == null)
					continue;

				ClassificatorType t = ClassificatorsBook.Types.FindById(cl.TypeId);

				// Every classificator's type must be in ClassificatorsBook.Types; if not, the
				// exception leaves additions from earlier iterations in memory and skips the
				// Persist call below.
				if (t == null)
				{
					string message = string.Format(LocalizationResources.GetString("Core\\Actions\\SetClassificatorAction.cs:110"), cl.TypeId);
					throw new Exception(message);
				}

				// Product is tested before PackedProduct; targets of other kinds are skipped
				// without error.
				if (target is Product)
					modifiedProducts |= AddClassificatorToProduct(target as Product, cl, t);
				else if (target is PackedProduct)
					modifiedProducts |= AddClassificatorToProduct(target as PackedProduct, cl, t);
				else if (target is Pallet || target is Cell)
					modifiedProducts |=
						AddClassificatorToStorage(target, cl, t);
				else if (target is Document)
					modifiedProducts |=
						AddClassificatorToDocument(target as Document, cl, t);
				else
					continue;

			}

			if (modifiedProducts)
				DocumentStorage.Persist(Session.Document);
		}

		/// <summary>
		/// Unwraps a packed product to its Product and applies the same rules.
		/// </summary>
		private bool AddClassificatorToProduct(PackedProduct product, Classificator classificator,
											   ClassificatorType type)
		{
			if (product == null)
				return false;
			return AddClassificatorToProduct(product.Product, classificator, type);
		}

		private bool AddClassificatorToProduct(Product product, Classificator classificator, ClassificatorType type)
		{
			if (product == null)
				return false;

			// Already classified products report no change.
			if (product.ClassificatorIds.Contains(classificator.Id))
				return false;

			// A product the session holds as new has its ClassificatorIds edited directly; any
			// other product gets a ClassificatorUsing record instead.
			Product newProduct = Session.FindNewProductById(product.Id);

			if (newProduct != null)
			{
				if(newProduct.ClassificatorIds.Contains(classificator.Id))
					return false;

				if (type.Exclusive)
				{
					// For an exclusive type, ids of the same type are removed first; RemoveAt(i--)
					// rechecks the slot just shifted down, so with ids [A, B, C] where A and B
					// share the type, removing A at i=0 leaves i at 0 to examine B. Ids found in
					// neither book are kept.
					for (int i = 0; i < newProduct.ClassificatorIds.Count; i++)
					{
						Classificator cl = ClassificatorsBook.Classificators.FindById(
							newProduct.ClassificatorIds[i]);
						if (cl == null) cl = Session.Document.Classificators.FindById(newProduct.ClassificatorIds[i]);
						if (cl != null && cl.TypeId == classificator.TypeId)
							newProduct.ClassificatorIds.RemoveAt(i--);
					}
				}
				newProduct.ClassificatorIds.Add(classificator.Id);
			}
			else
				AddClassificator(product.Id, classificator, type.Exclusive);
			// Returns true on both paths, since each one changes the session data.
			return true;
		}

		private bool AddClassificatorToStorage(object storage, Classificator classificator, ClassificatorType type)
		{
			if (storage == null)
				return false;

			// Pallets and cells are identified by barcode when recorded as usages.
			String id = "";
			if (storage is Pallet)
				id = ((Pallet)storage).Barcode;
			else if (storage is Cell)
				id = ((Cell)storage).Barcode;
			else
				id = storage.ToString();

			AddClassificator(id, classificator, type.Exclusive);
			return true;
		}

		private bool AddClassificatorToDocument(Document document, Classificator classificator, ClassificatorType type)
		{
			if (document == null)
				return false;

			AddClassificator(document.Id, classificator, type.Exclusive);
			return true;
		}

		/// <summary>
		/// For an exclusive type, the first usage recorded for objId whose classificator has the
		/// same type gets its classificator replaced. Otherwise a new usage is added. Either way
		/// the document is marked modified.
		/// </summary>
		private void AddClassificator(string objId, Classificator addedClassificator, bool exclusive)
		{
			if (exclusive)
			{
				// Запрос только по id, потому что из всех фильтров только по id осуществляется 
				// проверка для удаления, остальные - µ(^__^)µ
				ClassificatorUsingCollection cs = Session.Document.ClassificatorUsings.FindByObjectId(objId);

				for (int i = 0; i < cs.Count; i++)
				{
					Classificator old = ClassificatorsBook.Classificators.FindById(cs[i].ClassificatorId);
					if (old == null) old = Session.Document.Classificators.FindById(cs[i].ClassificatorId);
					// Usages whose classificator cannot be found in either book are passed over
					// and never treated as the same type.
					if (old == null || old.TypeId != addedClassificator.TypeId)
						continue;
					cs[i].ClassificatorId = addedClassificator.Id;
					Session.Document.Modified = true;
					return;
				}
			}

			// No check for an identical existing usage is made here; for products the caller has
			// already tested ClassificatorIds.
			ClassificatorUsing use = new ClassificatorUsing();
			use.ObjectId = objId;
			use.ClassificatorId = addedClassificator.Id;
			Session.Document.ClassificatorUsings.Add(use);
			Session.Document.Modified = true;
		}

		protected override void DisposeInternalResources()
		{
		}
	}
}
