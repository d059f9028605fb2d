using System;
using System.Reflection;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Alnotor.Parsing;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Класс, инкапсулирующий трансляцию вызовов к объекту для группового сбора данных.
    /// Позволяет парсить объекты по шаблону для поиска соответствия с объектом.
    /// </summary>
    public class TemplateSupportItemObjectWrapper : IExpandable, IMethodCallerObjectWrapper
    {
        private string _matchedTemplatedField;
        protected ParsingResult _parsedTemplatedResult;
        private TemplateDescription _parsedTemplatedDescription;

        private Platform.Data.DocumentQueryHierarchicalParams _hierarchicalParams = null;
        private Dictionary<string, string> _hierCache = null;

        /// <summary>Инициализация экземпляра класса-обертки</summary>
        /// <param name="wrappedObject">Объект, на который транслируются вызовы (обычно - товар для поиска)</param>
        public TemplateSupportItemObjectWrapper(IExpandable wrappedObject)
        {
            WrappedObject = wrappedObject;
        }

        /// <summary>
        /// Задание связи с объектом, определяемым по штрихкоду и отданным для парсинга шаблона найденного штрихкода
        /// </summary>
        /// <param name="matchedFieldName">Имя шаблонного поля найденного объекта</param>
        /// <param name="parsingResult">Результат парсинга, полностью </param>
        /// <param name="parsedTemplatedResult">Шаблонное описание, с которым сравнивается штрихкод</param>
        /// <param name="barcode">Штрихкод, сравниваемый с шаблоном</param>
        public void SetTemplatedResult(string matchedFieldName, ParsingResult parsingResult, TemplateDescription parsedTemplatedResult, string barcode)
        {
            _matchedTemplatedField = matchedFieldName;
            _parsedTemplatedResult = parsingResult;
            _parsedTemplatedDescription = parsedTemplatedResult;
            Barcode = barcode;
        }

        public string Barcode { get; private set; }

        /// <summary>
        /// Исходный объект, обернутый в этом классе (обычно это поисковый объект, например - товар).
        /// </summary>
        public IExpandable WrappedObject { get; internal set; }

        /// <summary>
        /// Кеш иерархических связей id-parentId, полученных из базы
        /// </summary>
        public Dictionary<string, string> HierCache
        {
            get { return _hierCache; }
            set { _hierCache = value; }
        }

        /// <summary>
        /// Параметры, описывающие связь объектов в иерархию
        /// </summary>
        public Platform.Data.DocumentQueryHierarchicalParams HierarchicalParams
        {
            get { return _hierarchicalParams; }
            set { _hierarchicalParams = value; }
        }

        /// <summary>Имя шаблонного поля найденного объекта</summary>
        public string MatchedTemplateFieldName
        {
            get { return _matchedTemplatedField; }
        }

        /// <summary>Результат парсинга, полностью </summary>
        public ParsingResult ParsedTemplatedResult
        {
            get { return _parsedTemplatedResult; }
        }

        /// <summary>Шаблонное описание, с которым сравнивается штрихкод</summary>
        public TemplateDescription ParsedTemplatedDescription
        {
            get { return _parsedTemplatedDescription; }
        }

        #region IExpandable interface
        /// <summary>
        /// Коллекция полей, возвращенных при селекте товара (обборачивание).
        /// </summary>
        /// <exception cref="NotSupportedException">TemplateSupportItemObjectWrapper не поддерживает работу с коллекцией полей</exception>
        public FieldValueCollection Fields
        {
            get { throw new NotSupportedException(); }
        }
        /// <summary>
        /// Прочитать значение поля товара по его имени. Этот метод игнорирует наличие шаблонных полей.
        /// </summary>
        /// <param name="fieldName">Имя поля (например, fieldName1)</param>
        public object GetOriginalFieldValue(string fieldName)
        {
            return WrappedObject.GetField(fieldName);
        }
        /// <summary>
        /// Прочитать значение поля товара по его имени
        /// </summary>
        /// <param name="fieldName">Имя поля (например Field1)</param>
        public virtual object GetField(string fieldName)
        {
            // Fields the wrapped object lacks fall back to values parsed from the matched barcode,
            // so template fields such as a weight or a batch can be queried.
            object oVal = WrappedObject.GetField(fieldName);
            if (null == oVal && null != _parsedTemplatedResult)
                return _parsedTemplatedResult.GetField(fieldName);
            string strVal = Convertion.ToString(oVal);
            // Null or empty values are returned as they are, because an empty template cannot
            // match anything.
            if (String.IsNullOrEmpty(strVal))
                return oVal;
            // Any non-empty value is handed back as a template field, so comparing it with a
            // barcode runs the template parser instead of a plain string comparison.
            return new TemplateSupportItemField(this, strVal, fieldName);
        }
        /// <summary>
        /// Получить свойства объекта этого класса для сериализации
        /// </summary>
        /// <param name="declaredFields">Коллекция полей, возвращенная при селекте объекта. Может быть null, если селекта не было, например, если объект был создан вручную</param>
        public PropertyInfo[] GetProperties(FieldInfoCollection declaredFields)
        {
            // Nothing is exposed for serialization; this wrapper only lives during a query.
            return new PropertyInfo[0];
        }
        /// <summary>
        /// Выставить значение свойства объекта (для десериализации)
        /// </summary>
        /// <param name="propertyName">Имя свойства (например, fieldName1)</param>
        /// <param name="declaredFields">Коллекция полей, возвращенная при селекте объекта. Может быть null, если селекта не было, например, если объект был создан вручную</param>
        public PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields)
        {
            return null;
        }
        /// <summary>
        /// Вызывается для выставления значений полей при сборке объекта при чтении из БД
        /// </summary>
        public void SetField(string fieldName, object value)
        {
        }
        #endregion
        #region IMethodCallerObjectWrapper interface

        /// <summary>
        /// Получить экстенсионный объект, фактически вызываемый при реализации интерфейса IMethodCallerObjectWrapper
        /// </summary>
        public object GetRealObjectToInvoke(string methodName)
        {
            // Only LocatedIn runs on the wrapper itself, because it needs the hierarchy cache;
            // every other script method goes to the wrapped object. The name is matched
            // case-insensitively.
            if (0 == String.Compare(methodName, "LocatedIn", true))
                return this;
            else return WrappedObject;
        }

        /// <summary>
        /// Проверка нахождения объекта в иерархии по id родительского (верхнего) узла объекта
        /// </summary>
        /// <param name="topLevelLocationId">id родительского объекта, проверяется иерархическая связь с ним</param>
        public bool LocatedIn(string topLevelLocationId)
        {
            return LocatedIn(topLevelLocationId, true);
        }

        /// <summary>
        /// Проверка нахождения объекта в иерархии по id родительского (верхнего) узла объекта
        /// </summary>
        /// <param name="topLevelLocationId">id родительского объекта, проверяется иерархическая связь с ним</param>
        /// <param name="includeTopLevel">Учитывать ли уровень, с которым идет сравнение. true если учитывать, false если нет</param>
        public bool LocatedIn(string topLevelLocationId, bool includeTopLevel)
        {
            // Without hierarchy settings, every object counts as located anywhere.
            if (HierarchicalParams == null)
                return true;

            string objectHierId = Convertion.ToString(GetOriginalFieldValue(HierarchicalParams.RealIdFieldName));
            string objectHierParentId = Convertion.ToString(
                GetOriginalFieldValue(HierarchicalParams.RealParentIdFieldName));

            // The cache has to be filled before the walk, because CheckIdInHier treats an id
            // missing from the cache as being outside the hierarchy.
            UpdateHierCache(objectHierId, objectHierParentId);
            bool res = CheckIdInHier(objectHierId, topLevelLocationId);

            // With includeTopLevel false the location itself is excluded. For example,
            // LocatedIn("A", false) on object "A" is false, while on a child of "A" it is true.
            if (!includeTopLevel)
                return (objectHierId != topLevelLocationId) && res;

            return res;
        }

        /// <summary>
        /// Keeps a map from child id to parent id. Roots map to an empty string, which ends the
        /// walk in CheckIdInHier.
        /// </summary>
        private void UpdateHierCache(string objectHierId, string objectHierParentId)
        {
            if (objectHierParentId == null)
                objectHierParentId = String.Empty;

            if (HierCache == null)
                HierCache = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            // Ids already cached are skipped, so each object's chain is loaded at most once while
            // the dictionary lives.
            if (HierCache.ContainsKey(objectHierId))
                return;

            // If the parent is already known, its chain is cached too, so one new link is enough
            // and the database is not queried.
            if (HierCache.ContainsKey(objectHierParentId))
            {
                HierCache[objectHierId] = objectHierParentId;
                return;
            }

            // Assumed to return the chain from this id upward to the root. An empty string is
            // appended so the root gets a parent too. For example, [c, b, a] becomes c→b, b→a,
            // a→"".
            var entities = LocationManager.Instance.GetInDepthIdListByIdInDB(objectHierId);
            entities.Add(String.Empty); 
            for (int i = 1; i < entities.Count; ++i)
                HierCache[entities[i-1]] = entities[i];
        }

        /// <summary>
        /// Walks up parent links from id. The result is true once topValidParentId is reached; a
        /// missing link or reaching the root gives false. Ids are compared with ==, which is
        /// case-sensitive, even though the cache keys are not.
        /// </summary>
        private bool CheckIdInHier(string id, string topValidParentId)
        {
            var currentId = id;
            while (!String.IsNullOrEmpty(currentId))
            {
                if (!HierCache.ContainsKey(currentId))
                    return false;

                if (currentId == topValidParentId)
                    return true;

                currentId = HierCache[currentId];
            }

            return false;
        }
        #endregion //IMethodCallerObjectWrapper
    }


}
