namespace Alnotor.ZalvaVik
{
    using System;

    /// <summary>
    /// Класс, описывающий параметры раздела документа обмена.
    /// </summary>
    public class DocumentTemplateSectionInfo
    {
        private DocumentTemplateItemInfoCollection items;
        private string name;
        private int startRowIndex;
        private string originalName;

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="name">Наименование раздела.</param>
        public DocumentTemplateSectionInfo(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// Наименование раздела.
        /// </summary>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Индекс стартовой строки.
        /// </summary>
        public int StartRowIndex
        {
            get { return this.startRowIndex; }
            set { this.startRowIndex = value; }
        }

        /// <summary>
        /// Произвольное значение в соответствующих настройках документа (на ZalvaVik, на сервере)
        /// </summary>
        public string OriginalNameValue
        {
            get
            {
                // An empty string counts as unset, so the name in angle brackets is returned. For
                // Name "Шапка" this gives "<Шапка>".
                if (String.IsNullOrEmpty(this.originalName))
                    return "<" + this.Name + ">";
                else
                    return this.originalName;
            }
            set
            {
                // The stored value overrides the derived default until it is set back to null or
                // empty.
                this.originalName = value;
            }
        }

        /// <summary>
        /// Список ячеек раздела.
        /// </summary>
        public DocumentTemplateItemInfoCollection Items
        {
            get
            {
                // Created on first access, so Items is never null and cells can be added without a
                // check.
                if (this.items == null)
                {
                    this.items = new DocumentTemplateItemInfoCollection();
                }

                return this.items;
            }
        }
    }
}
