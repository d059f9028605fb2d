namespace Alnotor.ZalvaVik
{
    using System;

    /// <summary>
    /// Класс, описывающий параметры ячейки с информацией в шаблоне.
    /// </summary>
    public class DocumentTemplateItemInfo
    {
        private int column;
        private string name;
        private string originalName;
        private DocumentTemplateSectionInfo parentSection;
        private int row;

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="section">Раздел документа.</param>
        /// <param name="name">Наименование ячейки документа.</param>
        public DocumentTemplateItemInfo(DocumentTemplateSectionInfo section, string name)
        {
            // The parent section is fixed at construction; only the name, row and column can
            // change later.
            this.ParentSection = section;
            this.Name = name;
        }

        /// <summary>
        /// Раздел, в котором содержится ячейка.
        /// </summary>
        public DocumentTemplateSectionInfo ParentSection
        {
            get { return this.parentSection; }
            private set { this.parentSection = value; }
        }

        /// <summary>
        /// Наименование ячейки документа.
        /// </summary>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Индекс строки шаблона.
        /// </summary>
        public int Row
        {
            get { return this.row; }
            set { this.row = value; }
        }

        /// <summary>
        /// Индекс колонки шаблона.
        /// </summary>
        public int Column
        {
            get { return this.column; }
            set { this.column = value; }
        }

        /// <summary>
        /// Произвольное значение в соответствующих настройках документа (на ZalvaVik, на сервере)
        /// </summary>
        public string OriginalNameValue
        {
            get
            {
                // With no explicit value set, an empty string counts as unset, and the name is
                // wrapped in angle brackets. For Name "Факт" this returns "<Факт>".
                if (String.IsNullOrEmpty(this.originalName))
                    return "<" + this.Name + ">";
                else
                    return this.originalName;
            }
            set
            {
                // Setting null or an empty string brings back the default derived from Name, so
                // the default follows later changes to Name.
                this.originalName = value;
            }
        }
    }
}
