namespace Alnotor.Warehouse.Design
{
	using System;
	using System.Linq;
	using System.Collections.Generic;
    using System.ComponentModel;
	using System.Drawing.Design;
	using System.Windows.Forms.Design;
	using Special.Design;
	using Alnotor.Warehouse;
	using Alnotor.Common;

	/// <summary>
	/// Класс для работы со строками с помощью формы редактора StringEditorForm
	/// </summary>
	internal class StringEditor : EditorBase, IDropDownListEditorBehaivor
	{
		protected bool assignEditMode = false;
		protected bool allowTextEdit = true;
		protected bool singleLineMode = false;
		/// <summary>
		/// Убираю звёздочки в редакторе строки при вводе
		/// </summary>
		protected bool removeFigures = false;

		/// <summary>
		/// пытаюсь получить рантайм интерфейс IDropDownListEditorBehaivor для реализации возможности 
		/// указания типа какого энумератора добавить в свойство и по нему формировать список для выбора
		/// пользователю
		/// </summary>
		private DropDownListEditorHelper _dropDownEditorHelper;

		private StringEditorListItemProviderAttribute _stringListItemAttribute; 

		private List<string> _stringList = new List<string>();



		/// <summary>
		/// Создает новый экземпляр StringEditor
		/// </summary>
		public StringEditor()
		{
			_dropDownEditorHelper = new DropDownListEditorHelper(this);
		}


        private StringEditorListItemProviderAttribute GetStringListItemProviderAttribute(ITypeDescriptorContext context)
        {
            // Reset first so that a property without the attribute does not keep the attribute
            // found for an earlier property; GetValueDisplayName reads this field.
            _stringListItemAttribute = null;
            foreach (var item in context.PropertyDescriptor.Attributes)
                if (item != null && item is StringEditorListItemProviderAttribute)
                {
                    _stringListItemAttribute = item as StringEditorListItemProviderAttribute;
                    break;
                }

            return _stringListItemAttribute;
        }

        private bool IsListItemStringProvider
        {
            get { return _stringList.Count > 0; }
        }

        #region implementation of EditorBase
        /// <summary>
        /// Определяет используемый способ редактирования
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            // The list is rebuilt on every call, and EditValue and GetListValues read whatever
            // this call left in it. GetEditStyle must therefore run for the same property before
            // EditValue, or the previous property's choices would be used.
            _stringList.Clear();

            if (context == null || context.PropertyDescriptor == null || context.PropertyDescriptor.Attributes == null)
            {
                return base.GetEditStyle(context);
            }

            var attribute = this.GetStringListItemProviderAttribute(context);
            if (attribute == null)
            {
                return base.GetEditStyle(context);
            }

            // Each member name of the attribute's enum becomes one choice, in the order
            // Enum.GetValues returns them. An enum with no members leaves the list empty, and the
            // property falls back to the base edit style.
            var enumValues = Enum.GetValues(attribute.GetEnumType());
            foreach (var enumInstance in enumValues)
            {
                _stringList.Add(enumInstance.ToString());
            }

            // The drop-down is offered only when at least one name was collected.
            if (this.IsListItemStringProvider)
                return UITypeEditorEditStyle.DropDown;

            return base.GetEditStyle(context);
        }
	    #endregion

        #region implemenattion of EditorBase
        /// <summary>
        /// Вызывает форму редактирования строки - StringEditorForm, либо выпадающий список значений. 
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            // A non-empty list from the last GetEditStyle call selects the drop-down. Otherwise
            // the text dialog is used.
            if (this.IsListItemStringProvider)
            {
                return _dropDownEditorHelper.EditValue(context, provider, value);
            }

            return this.EditValueNonListable(context, provider, value);
        }

        private object EditValueNonListable(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            if (value != null)
            {
                // Only strings and null are edited. A null value opens the dialog with null text,
                // and any other kind is returned as is.
                if (!(value is string))
                {
                    // Это наш каст для форм генератора редактора отчетов - мы его не трогаем - 
                    // иначе все пропадет - можно получить переменную, но поменять мы её не сможем
                    return value;
                }
            }
            // Помещаю во временную переменную указатель в редактор редактируемого свойства
            IWindowsFormsEditorService editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (editorService != null)
            {
                // Засовываю код в StringEditorForm что бы получить возможность узнать ASW_IN или тип документа
                IActivity parentName;
                EnvironmentHost parentHost;
                GetDocTypeAndHost(editorService, context, out parentName, out parentHost);
                bool lrf = this.removeFigures;
                var r = context.Instance as ComponentPropertiesWrapper;
                if (r != null)
                {
                    FieldInfo fi = r.Component as FieldInfo;
                    if (fi != null)
                    {
                        // FieldType holds a type name as text, so it is compared with the name of
                        // TypeCode.String.
                        if (fi.FieldType == TypeCode.String.ToString())
                        {
                            // читаем свойство - но пока оно ни на что не влияет
                            singleLineMode = singleLineMode;
                        }
                        else
                        {
                            // Any non-text field gets a single-line editor, so a line break cannot
                            // be entered.
                            this.singleLineMode = true; // на этот тип поля - однострочный тип, что бы нельзя было ввести перенос строки
                        }
                        // Single-line editing also turns on star removal, but only through the
                        // local copy. The removeFigures field is left as it was.
                        if (singleLineMode) lrf = true;
                    }
                }
                StringEditorForm editForm = new StringEditorForm(this.allowTextEdit, parentName, parentHost);
                editForm.AssignEditMode = assignEditMode;
                editForm.RemoveFigures = lrf;
                editForm.SingleLineMode = singleLineMode;

                string text = value as string;
                editForm.EditText = text;
                // Only OK returns the edited text. Cancel or close falls through to the base
                // editor with the original value.
                if (editorService.ShowDialog(editForm) == System.Windows.Forms.DialogResult.OK)
                {
                    return editForm.EditText;
                }
            }

            return base.EditValue(context, provider, value);
        }

        #endregion

        #region Implementation of IDropDownListEditorBehaivor

        public object[] GetListValues(string filter = null)
        {
            return _stringList.Cast<object>().ToArray();
        }

        public string GetValueDisplayName(object value)
        {
            // Null is shown as an empty string rather than passed to the enum helpers.
            if (value == null)
               return string.Empty;

            // A string here is an enum member name from the list, shown by its localized name for
            // the enum of the current attribute.
            if (value is string)
            {
                return
                    EnumValuesHelper.Instance.GetLocalaziedName(_stringListItemAttribute.GetEnumType(),
                        (string) value);
            }
           
            // An enum value is shown by its name within the attribute's enum type.
            if (value.GetType().IsEnum)
            {
                return EnumValuesHelper.Instance.GetEnumName(_stringListItemAttribute.GetEnumType(), value);
            }

            return value.ToString();
        }

        public void SetEditingObject(object editingObject)
        {
        }

        public object OriginalValue { get; set; }

        #endregion
    }
}
