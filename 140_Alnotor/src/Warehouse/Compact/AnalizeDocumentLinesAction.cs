using System.Collections;
using Alnotor.DataCollection.Xml;
using Alnotor.Platform.Metadata;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Получает в сессию, получает несколько наборов строк, выбираемых по документным условиям для анализа.
    /// Затем, формирует список объединения этих наборов строк и помещает его в сессию в виде коллекции объектов DocumentItem.
    /// По умолчанию, результат помещается в ключ "SelectedLines" или указанный в свойстве SessionVariable.
    /// Данное действие работает аналогично команде Analize в языке HW Script.
    /// </summary>
    public class AnalizeDocumentLinesAction: Action
    {
        readonly DocumentQuery _currentQuery=new DocumentQuery();
        readonly DocumentQuery _declaredQuery = new DocumentQuery();
        private string _sessionVariable="SelectedLines";

        public AnalizeDocumentLinesAction()
        {
            
        }

        #region Properties
        /// <summary>
        /// Это - выборка, задаваемая свойством (для этого в языке HW script есть предложение Declare 
        /// и свойство текущей сессии SelectedLines)
        /// </summary>
        [XmlSerializable(XmlSerializationType.Element)]
        public DocumentQuery DeclaredQuery
        {
            get { return _declaredQuery; }
        }

        /// <summary>
        /// Это - выборка, соответствующая текущему макетному состоянию. Обычно, это условие определется в 
        /// SelectLinesAction
        /// </summary>
        [XmlSerializable(XmlSerializationType.Element)]
        public DocumentQuery CurrentQuery
        {
            get { return _currentQuery; }
        }

        /// <summary>
        /// Переменная сессии, куда помещается результат. Если не указана, кладётся в SelectedLines.
        /// </summary>
        public string SessionVariable
        {
            get
            {
                return _sessionVariable;
            }
            set
            {
                _sessionVariable = value;
            }
        }
        #endregion

        #region Implementation

        protected override void BeginImpl()
        {
            // Both queries are run before any merging, so each sees the session as it was before
            // the result is written.
            ICollection declaredLinesCollection = _declaredQuery.SelectLines(Session);
            ICollection currentLinesCollection = _currentQuery.SelectLines(Session);

            var resultCollection = new DocumentItemCollection();

            // Declared lines come first and are kept as is, even duplicates inside that set.
            foreach (DocumentItem declaredLine in declaredLinesCollection)
            {
                resultCollection.Add(declaredLine);           
            }

            foreach (DocumentItem currentLine in currentLinesCollection)
            {
                // Only current lines not already present are added; equality depends on
                // DocumentItemCollection.Contains.
                if (!resultCollection.Contains(currentLine))
                    resultCollection.Add(currentLine);
            }

            // A null or empty name falls back to the standard SelectedLines key.
            if(string.IsNullOrEmpty(_sessionVariable))
                Session[SessionKeys.SelectedLines] = resultCollection;
            else
                Session[_sessionVariable] = resultCollection;

            base.BeginImpl();

            // The action finishes synchronously right after the result is stored.
            OnFinished();
        }


        protected override void DisposeInternalResources(){}

        #endregion
    }
}
