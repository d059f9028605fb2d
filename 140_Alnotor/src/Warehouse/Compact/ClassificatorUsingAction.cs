using System;
using System.Drawing;
using System.Windows.Forms;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Выбор и применение классификатора
	/// </summary>
	public class ClassificatorUsingAction : VisualAction
	{
		private Alnotor.CompactForms.Label				infoLabel = null;
		private HardwareBarcodeScanner						barcodeScaner = null;
		private Alnotor.CompactForms.ListBox				listBox = null;
		
		private string welcomeText = LocalizationResources.GetString("Core\\Actions\\ClassificatorUsingAction.cs:24"); // "Выберите классификатор из списка ниже или\nотсканируйте штрих-код классификатора"
		private string notFoundErrorText = LocalizationResources.GetString("Core\\Actions\\ClassificatorUsingAction.cs:38"); // "Классификатор с таким штрих-кодом не найден!"
		private bool visual = true;
		private string typeId = "";
		private bool setForProduct = false;
		private bool setForFirstStorage = false;
		private bool setForSecondStorage = false;
		private bool setForDocument = false;
		
		/// <summary>
		/// Создает новый экземпляр класса ClassificatorUsingAction
		/// </summary>
		public ClassificatorUsingAction()
		{
		}
		
		/// <summary>
		/// Получает или устанавливает текст с инструкцией
		/// </summary>
		public string WelcomeText
		{ 
			get { return welcomeText; }
			set { welcomeText = value; }
		}

		/// <summary>
		/// Получает или устанавливает текст ошибки при успешном сканировании, но не найденном классификаторе
		/// </summary>
		public string NotFoundErrorText
		{ 
			get { return notFoundErrorText; }
			set { notFoundErrorText = value; }
		}
		
		/// <summary>
		/// Получает или устанавливает Id типа, классификаторы которого показываются в списке
		/// </summary>
		public string TypeId
		{
			get { return typeId; }
			set { typeId = value; }
		}
		
		/// <summary>
		/// Получает или устанавливает требование привязывать классификатор для выбранного продукта в сессии
		/// </summary>
		public bool SetForProduct
		{
			get { return setForProduct; }
			set { setForProduct = value; }
		}
		
		/// <summary>
		/// Получает или устанавливает требование привязывать классификатор для первого ячейки в сессии
		/// </summary>
		public bool SetForFirstStorage
		{
			get { return setForFirstStorage; }
			set { setForFirstStorage = value; }
		}
		
		/// <summary>
		/// Получает или устанавливает требование привязывать классификатор для второй ячейки в сессии
		/// </summary>
		public bool SetForSecondStorage
		{
			get { return setForSecondStorage; }
			set { setForSecondStorage = value; }
		}
		
		/// <summary>
		/// Получает или устанавливает требование привязывать классификатор для текущего документа в сессии
		/// </summary>
		public bool SetForDocument
		{
			get { return setForDocument; }
			set { setForDocument = value; }
		}
		
		/// <summary>
		/// Переопределено. Индикатор способности действия показывать окно или меню
		/// </summary>
		public override bool Interactive
		{
			get
			{
				return visual;
			}
		}
		
		/// <summary>
		/// Переопределенный метод открытия выполнения действия
		/// </summary>
		public override void Begin()
		{
			// Clearing the flag first means that if Begin finishes without showing the list (zero
			// or one classificator), BeforeLeave sees no visible controls and skips
			// RemoveControls. SetControls sets it back to true only when the list is shown.
			visual = false;
			base.Begin();
			//Прочитаем в массив привязки этого типа классификатора
			ClassificatorCollection classificators = ClassificatorsBook.Classificators.FindByTypeId(typeId);
			//Дополнительно прочитаем привязки этого типа классификатора из заголовка документа
			ClassificatorCollection documentClassificators = Session.Document.Classificators.FindByTypeId(typeId);
			// Document-header classificators are merged into the book's list by Id, so a
			// classificator present in both appears only once.
			foreach(Classificator classificator in documentClassificators)
			{
				Classificator addedClassificator = classificators.FindById(classificator.Id);
				if(addedClassificator == null)
					classificators.Add(classificator);
			}
			//Проверим количество
			if(classificators.Count == 0)
			{
				// With nothing to choose from, the action shows the error and finishes at once. It
				// does not cancel, so the scenario moves on to the next step.
				Baloon.ShowError(LocalizationResources.GetString("Core\\Actions\\ClassificatorUsingAction.cs:153"), Session); // "Не найдено ни одного классификатора удовлетворяющего условиям!"
				Finish();
			}
			else if(classificators.Count == 1)
			{
				// A single candidate is applied without showing any UI, which is why Interactive
				// reports false in this case.
				SetClassificator(classificators[0]);
				Finish();
			}
			else
			{
				//Настроим внешний вид
				SetControls();
				// LocateControls reads infoLabel.RealBottom and barcodeScaner.Bottom, so it must
				// run after SetControls has created the controls and set the label text.
				LocateControls();
				
				// Filling the list after layout lets FillListBox move focus to a control that is
				// already placed and visible.
				FillListBox(classificators);
			}
		}

		/// <summary>
		/// Удаляет объекты визуализации для окна, в котором действие работает
		/// </summary>
		/// <remarks>
		/// Значение визуализации окна для действия удалится в том случае, если окно будет пересоздано
		/// (например при повороте телефона или смене конфигурации визуализации)
		/// </remarks>
		public override void StartupInitialize()
		{
			base.StartupInitialize();
			// Only the references are dropped here. Handlers attached to the old window's Flow are
			// not detached by this method.
			infoLabel = null;
			barcodeScaner = null;
			listBox = null;
		}

		/// <summary>
		/// Переопределенный обработчик события перехода на другую страницу (вызов.F1)
		/// </summary>
		public override void BeforeLeave()
		{
			base.BeforeLeave();
			// RemoveControls runs only when the controls were actually built. The barcodeScaner
			// null check covers a window recreated through StartupInitialize.
			if (visual && barcodeScaner != null)
				RemoveControls();
			// This resets the default so the step counts as interactive until the next Begin
			// decides otherwise.
			visual = true;
		}

		/// <summary>
		/// Отменяет отсканированный штрих-код или все сканирование
		/// </summary>
		private void CancelScanningOrFull()
		{
			// The first cancel only clears a partly entered barcode. A second cancel, with the
			// field empty, cancels the whole action.
			if (barcodeScaner.Barcode != "")
				barcodeScaner.Barcode = "";
			else
				OnFinished("cancel");
		}

		/// <summary>
		/// Заканчивает выполнение действия
		/// </summary>
		protected void Finish()
		{
			OnFinished();
		}

		/// <summary>
		/// Устанавливает параметры визуализации для окна, в котором действие работает
		/// </summary>
		protected void SetControls()
		{
			Session.WorkspaceForm.SuspendLayout();
			visual = true;
			// Создаем контролы
			if (infoLabel == null)
			{
				// The controls are created once per window and reused on later Begin calls.
				// infoLabel alone acts as the "already built" marker for all three.
				infoLabel = new Alnotor.CompactForms.Label();
				barcodeScaner = new HardwareBarcodeScanner();
				listBox = new Alnotor.CompactForms.ListBox();

				infoLabel.ForeColor = Color.Black;
				infoLabel.Font = new Font("Microsoft Sans Serif", 11, FontStyle.Bold);

				barcodeScaner.Font = new Font("Microsoft Sans Serif", 16, FontStyle.Bold);
				barcodeScaner.ForeColor = Color.Navy;

				listBox.DrawBorder = false;
				listBox.ForeColor = Color.Black;
				listBox.SelectedIndex = -1;
				listBox.SelectedItem = null;
				listBox.Enabled = true;
				listBox.TextColor = Color.Black;

				Flow.Controls.Add(infoLabel);
				Flow.Controls.Add(barcodeScaner);
				Flow.Controls.Add(listBox);
			}
			// Задаем настройки свойств контролов
			infoLabel.Text = Session.ProcessTemplateToString(welcomeText);
			barcodeScaner.Barcode = "";

			// Подписываемся на события
			barcodeScaner.BarcodeCaptured -= new BarcodeEventHandler(barcodeScaner_BarcodeCaptured);
			barcodeScaner.BarcodeCaptured += new BarcodeEventHandler(barcodeScaner_BarcodeCaptured);
			Flow.Resize -= new EventHandler(flow_Resize);
			Flow.GotFocus -= new EventHandler(Flow_GotFocus);
			Flow.KeyDown -= new KeyEventHandler(Flow_KeyDown);
			listBox.KeyDown -= new KeyEventHandler(listBox_KeyDown);
			
			Flow.Resize += new EventHandler(flow_Resize);
			Flow.GotFocus += new EventHandler(Flow_GotFocus);
			Flow.KeyDown += new KeyEventHandler(Flow_KeyDown);
			listBox.KeyDown += new KeyEventHandler(listBox_KeyDown);

			// Делаем контролы видимыми на форме
			infoLabel.Visible = true;
			barcodeScaner.Visible = true;
			listBox.Visible = true;
		}
		
		/// <summary>
		/// Перемещает и меняет размеры контролов на форме в соответствии с текущими настройками и размером формы
		/// </summary>
		protected void LocateControls()
		{
			// With a Flow width of 240, the label and list get 236 px and the scanner field gets
			// 232 px, indented by 4.
			int flowW = Flow.Size.Width - 4;
			infoLabel.Location = new Point(2, 2);
			infoLabel.Size = new Size(flowW, infoLabel.Height);
			
			barcodeScaner.Size = new Size(flowW - 4, 28);
			barcodeScaner.Location = new Point(4, infoLabel.RealBottom + 4);
			
			listBox.Location = new Point(2, barcodeScaner.Bottom + 2);
			// The list fills the height left below the scanner field, with a 2 px bottom margin.
			listBox.Size = new Size(flowW, Flow.Height - listBox.Top - 2);
		}

		/// <summary>
		/// Убирает контролы действия с экрана
		/// </summary>
		protected void RemoveControls()
		{
			Flow.Resize -= new EventHandler(flow_Resize);
			Flow.GotFocus -= new EventHandler(Flow_GotFocus);
			Flow.KeyDown -= new KeyEventHandler(Flow_KeyDown);
			if (infoLabel != null)
			{
				FormControl parentForm = infoLabel.ParentForm;
				if (parentForm != null)
					parentForm.SuspendLayout();

				infoLabel.Visible = false;
				if (barcodeScaner != null)
				{
					barcodeScaner.BarcodeCaptured -= new BarcodeEventHandler(barcodeScaner_BarcodeCaptured);
					barcodeScaner.Visible = false;
				}
				if (listBox != null)
				{
					listBox.Visible = false;
					listBox.KeyDown -= new KeyEventHandler(listBox_KeyDown);
				}
			}
		}
		
		/// <summary>
		/// Заполняет список для выбора классификаторов
		/// </summary>
		private void FillListBox(ClassificatorCollection classificators)
		{
			//Очищаем список
			listBox.Items.Clear();
			
			if (classificators.Count > 0)
			{
				//Заполняем список для выбора классификаторов
				MultiLineListItem item;
				foreach (Classificator classificator in classificators)
				{
					item = new MultiLineListItem(classificator.Name, classificator);
					listBox.Items.Add(item);
				}
				//Выбираем первый классификатор в списке для выбора классификаторов
				listBox.SelectedIndex = 0;
				// The first item is preselected so that a single Enter press applies it.
				listBox.Focus();
			}
			else
			{
				listBox.Items.Add(LocalizationResources.GetString("Core\\Actions\\ClassificatorUsingAction.cs:312")); // "Не было найдено ни одного классификатора с таким типом"
				// The list is reachable only through Begin with two or more items, so this empty
				// branch is not reached by the shown code.
				listBox.Enabled = false;
				barcodeScaner.Focus();
			}
		}

		/// <summary>
		/// Обработчик события, когда меняется размер формы
		/// </summary>
		private void flow_Resize(object sender, EventArgs e)
		{
			LocateControls();
		}

		/// <summary>
		/// Обработчик события, когда в листбоксе происходит нажатие клавиши
		/// </summary>
		private void listBox_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Enter:
				{
					// Чтобы случайно не выключить ридер
					if (barcodeScaner.Barcode != "")
						break;
					// Выбираем классификатор
					if (listBox.SelectedItem != null)
					{
						Classificator classificator = listBox.SelectedItem.Tag as Classificator;
						if (classificator != null)
						{
							SetClassificator(classificator);
							Finish();
						}
					}
					break;
				}
			}
		}
		
		/// <summary>
		/// Обработчик события, когда контрол общего контейнера получает фокус ввода
		/// </summary>
		private void Flow_GotFocus(object sender, EventArgs e)
		{
			// Переключаем внимание на листбокс или бар-код ридер
			if (listBox.Enabled && listBox.Items.Count > 0)
				listBox.Focus();
			else
				barcodeScaner.Focus();
		}

		/// <summary>
		/// Обработка сканирования
		/// </summary>
		private void barcodeScaner_BarcodeCaptured(object sender, BarcodeEventArgs e)
		{
			// Сначала ищем сканированный бар-код среди классификаторов в книге
			ClassificatorCollection classificators = ClassificatorsBook.Classificators.FindByBarcode(e.Barcode);
			// Если классификатор не найден в книге, то ищем его в документе
			if (classificators.Count == 0)
				classificators = Session.Document.Classificators.FindByBarcode(e.Barcode);

			// Если классификатор найден в книге или документе
			if (classificators.Count > 0)
			{
				SetClassificator(classificators[0]);
				Finish();
			}
			else
			{
				AudioPlayer.PlayError();
				Baloon.ShowError(notFoundErrorText, Session);
				// The field is cleared so the operator can scan again without cancelling the step.
				barcodeScaner.Barcode = "";
			}
		}
		
		/// <summary>
		/// Привязывание классификатора
		/// </summary>
		private void SetClassificator(Classificator classificator)
		{
			if (classificator == null)
				return;

			// A classificator whose type is missing from the book is not bound to anything. The
			// error is logged and shown, and the action still finishes afterwards.
			ClassificatorType type = ClassificatorsBook.Types.FindById(classificator.TypeId);
			if (type == null)
			{
				string errorText = LocalizationResources.GetString("Core\\Actions\\ClassificatorUsingAction.cs:385"); // "Не найден тип классификатора по классификатору!"
				Log.Write(errorText);
				Baloon.ShowError(errorText, Session);
				if (barcodeScaner != null)
					barcodeScaner.Barcode = "";
			}
			else
			{
				// Сохраняем указанный класификатор для указанных объектов в сессии
				PackedProduct selectedProduct = null;
				object firstStorage = null;
				object secondStorage = null;
				Document document = null;
				
				// Each target is read only if its flag is set, and a target absent from the
				// session is skipped. Any combination of the four targets can receive the same
				// classificator.
				if (setForProduct)
					selectedProduct = Session[SessionKeys.SelectedProduct] as PackedProduct;
				if (setForFirstStorage)
					firstStorage = Session[SessionKeys.FirstStorage];
				if (setForSecondStorage)
					secondStorage = Session[SessionKeys.SecondStorage];
				if (setForDocument)
					document = Session.Document;
				
				// Each call overwrites this result and it is never read. The attachments do not
				// depend on one another.
				bool addToProduct = false;
				if (selectedProduct != null)
					addToProduct = AddClassificatorToProduct(selectedProduct, classificator, type);
				if (firstStorage != null)
					addToProduct = AddClassificatorToStorage(firstStorage, classificator, type);
				if (secondStorage != null)
					addToProduct = AddClassificatorToStorage(secondStorage, classificator, type);
				if (document != null)
					addToProduct = AddClassificatorToDocument(document, classificator, type);
			}
		}
		
		/// <summary>
		/// Привязывает классификатор к продукту
		/// </summary>
		private bool AddClassificatorToProduct(PackedProduct product, Classificator classificator, ClassificatorType type)
		{
			if (product == null)
				return false;

			// The nested product is bound even if it is null or already has the classificator, and
			// the success balloon is still shown in both cases.
			AddClassificatorToProduct(product.Product, classificator, type);

			// "Классификатор '" + classificator.Name + "' успешно привязан к продукту '" + product.Product.Name + "'"
			Baloon.ShowBaloon(string.Format(LocalizationResources.GetString("Core\\Actions\\ClassificatorUsingAction.cs:427"), product.Product.Name, classificator.Name), Session);

			return true;
		}
		
		/// <summary>
		/// Привязывание классификатора к продукту в сессии
		/// </summary>
		/// <param name="product">Продукт, над которым выполняется действие</param>
		/// <param name="classificator">Привязываемый классификатор</param>
		/// <param name="type">Тип классификатора</param>
		private bool AddClassificatorToProduct(Product product, Classificator classificator, ClassificatorType type)
		{
			if (product == null)
				return false;
			// Если продукт уже имеет такой классификатор, то выходим
			if (product.ClassificatorIds.Contains(classificator.Id))
				return false;
			// Добавляем в продукт
			Product newProduct = Session.FindNewProductById(product.Id);
			if (newProduct != null)
			{
				if (newProduct.ClassificatorIds.Contains(classificator.Id))
					return false;
				
				if (type.Exclusive)
				{
					//Если тип исключительный, теперь пересмотрим массив ClassificatorIds
					//и отметим что удалили соответствующие привязки
					for (int i = 0; i < newProduct.ClassificatorIds.Count; i++)
					{
						Classificator alreadyExistsClassificator = ClassificatorsBook.Classificators.FindById(newProduct.ClassificatorIds[i]);
						if (alreadyExistsClassificator == null)
							alreadyExistsClassificator = Session.Document.Classificators.FindById(newProduct.ClassificatorIds[i]);
						if (alreadyExistsClassificator != null && alreadyExistsClassificator.TypeId == classificator.TypeId)
							newProduct.ClassificatorIds.RemoveAt(i--);
					}
				}
				newProduct.ClassificatorIds.Add(classificator.Id);
			}
			else
				AddClassificator(product.Id, classificator, type.Exclusive);
			return true;
		}
		
		/// <summary>
		/// Привязывает классификатор к хранилищу
		/// </summary>
		private bool AddClassificatorToStorage(object storage, Classificator classificator, ClassificatorType type)
		{
			if (storage == null)
				return false;
			
			// Привязка делается через штрих-код ячейки и к ячейке и к паллету
			string barcode = "";
			if (storage is Pallet)
			{
				barcode = (storage as Pallet).Barcode;
			}
			else if (storage is Cell)
				barcode = (storage as Cell).Barcode;
			else
				barcode = storage.ToString();
			
			AddClassificator(barcode, classificator, type.Exclusive);

			if (storage is Pallet)
			{
				AudioPlayer.PlayCell();
				// "Классификатор '" + classificator.Name + "' успешно привязан к паллете '" + (storage as Pallet).Barcode + "'"
				Baloon.ShowBaloon(string.Format(LocalizationResources.GetString("Core\\Actions\\ClassificatorUsingAction.cs:482"), (storage as Pallet).Barcode, classificator.Name), Session);
			}
			else
			{
				AudioPlayer.PlayCell();
				// "Классификатор '" + classificator.Name + "' успешно привязан к ячейке '" + (storage as Cell).Name + "'"
				Baloon.ShowBaloon(string.Format(LocalizationResources.GetString("Core\\Actions\\ClassificatorUsingAction.cs:488"), (storage is Cell) ? (storage as Cell).Name : barcode, classificator.Name), Session);
			}
			return true;
		}
		
		/// <summary>
		/// Установка привязки классификатора
		/// </summary>
		/// <param name="objId">Идентификатор объекта, записываемой в ClassificatorUsing.ClassificatorId</param>
		/// <param name="addedClassificator">Классификатор, устанавливаемый к объекту</param>
		/// <param name="exclusive">Если тип классификатора закрытый, то установленные ранее классификаторы этого же типа будут удалены,.то есть установится лишь один, указанный в этом вызове</param>
		private void AddClassificator(string objId, Classificator addedClassificator, bool exclusive)
		{
			if (exclusive)
			{
				//Если необходимо исключительность, то тогда удаляется все и ставится один.
				ClassificatorUsingCollection oldClassificatorUsings = Session.Document.ClassificatorUsings.FindByObjectId(objId);
				// For an exclusive type, every existing record of the same type for the object is
				// repointed to the new classificator. Records of other types are not touched.
				bool repointed = false;
				for (int i = 0; i < oldClassificatorUsings.Count; i++)
				{
					Classificator oldClassificator = ClassificatorsBook.Classificators.FindById(oldClassificatorUsings[i].ClassificatorId);
					if (oldClassificator == null)
						oldClassificator = Session.Document.Classificators.FindById(oldClassificatorUsings[i].ClassificatorId);
					if (oldClassificator != null && oldClassificator.TypeId == addedClassificator.TypeId)
					{
						//Если такая привязка уже есть, то перезапишем в нее ClassificatorId
						oldClassificatorUsings[i].ClassificatorId = addedClassificator.Id;
						repointed = true;
					}
				}
				if (repointed)
				{
					Session.Document.Modified = true;
					return;
				}
			}

			//Создаем запись об обновлении привязки классификатора
			ClassificatorUsing classificatorUsing = new ClassificatorUsing();
			//Объект, которому устанавливается классификатор
			classificatorUsing.ObjectId = objId;
			classificatorUsing.ClassificatorId = addedClassificator.Id;
			Session.Document.ClassificatorUsings.Add(classificatorUsing);
			// Modified is set in both branches so the document is saved with the changed bindings.
			Session.Document.Modified = true;
		}
		
		/// <summary>
		/// Привязывает классификатор к документу
		/// </summary>
		private bool AddClassificatorToDocument(Document document, Classificator classificator, ClassificatorType type)
		{
			if (document == null)
				return false;
			
			//Вызов функции, аналогичной функции к продуктам
			AddClassificator(document.Id, classificator, type.Exclusive);
			// "Классификатор '"+классификатор.Имя+"' успешно привязан к текущему документу"
			Baloon.ShowBaloon(string.Format(LocalizationResources.GetString("Core\\Actions\\ClassificatorUsingAction.cs:526"), classificator.Name), Session);
			return true;
		}

		private void Flow_KeyDown(object sender, KeyEventArgs e)
		{
		}
	}
}
