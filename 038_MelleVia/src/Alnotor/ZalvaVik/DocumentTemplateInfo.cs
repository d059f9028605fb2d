namespace Alnotor.ZalvaVik
{
    /// <summary>
    /// Класс, описывающий информацию о шаблоне документов обмена
    /// </summary>
    public class DocumentTemplateInfo
    {
        private string name;
        private DocumentSectionInfoCollection sections;

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        public DocumentTemplateInfo(string documentName)
        {
            // The name is set only here; the private setter keeps it fixed for the object's
            // lifetime.
            this.DocumentName = documentName;
        }

        /// <summary>
        /// Наименование документа в шаблоне.
        /// </summary>
        public string DocumentName
        {
            get { return name; }
            private set { name = value; }
        }

        /// <summary>
        /// Разделы документа.
        /// </summary>
        public DocumentSectionInfoCollection Sections
        {
            get
            {
                // Created on first access, so Sections is never null and callers can add to it
                // without checking.
                if (sections == null)
                {
                    sections = new DocumentSectionInfoCollection();
                }

                return sections;
            }
        }
    }
}
