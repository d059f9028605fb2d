/*
 * Answers document queries over containers by wrapping every Container from ContainersBook and
 * every ContainerType from ContainerTypesBook in template-aware wrappers and letting the query
 * filter them. When a compared field value is a barcode template, the field wrapper parses the
 * queried barcode against it. On a match it stores the parse on the wrapper and swaps the wrapped
 * object for a built Container. Matched wrappers are then turned into Container results through
 * IContainer.Create.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Alnotor.Parsing;
using Alnotor.DataCollection;
using System.IO;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Для Select-а по контейнерам.
	/// Контейнеры и типы тары оборачиваются для сравнения по шаблону штрихкода,
	/// найденные обертки разбираются в контейнеры.
	/// </summary>
	[IntellisenseAttribute(true)]
	public class ContainersAccessObject : Compact.IQueryable
	{
		/// <summary>
		/// Селектит контейнеры по шаблону без данных аггрегации
		/// </summary>
		/// <param name="localScope">Локальный контекст запроса</param>
		/// <param name="query">Запрос</param>
		/// <returns>Контейнеры</returns>
		public System.Collections.ICollection SelectLines(ILocalScope localScope, Compact.DocumentQuery query)
		{
            // A query with no condition returns no containers at all rather than every one.
            if (query.WhereExpression.Length == 0)
            {
                return new Container[0];
            }

            // The wrapper list is rebuilt from both books on every query, so results follow their
            // current contents.
            List<TemplateSupportItemObjectWrapper> wrappers = WrapContainers();
            List<Container> res = new List<Container>();
            ICollection foundWrappers = query.SelectLines(wrappers, localScope);
            if (foundWrappers == null)
                return res;

            foreach (TemplateSupportItemObjectWrapper item in foundWrappers)
            {
                // Wrappers that cannot be turned into a container are dropped from the result.
                Container container = ParseWrappedContainer(item);

                if (container != null)
                    res.Add(container);
            }
            return res;
		}

        private static Container ParseWrappedContainer(TemplateSupportItemObjectWrapper templateWrapper)
        {
            IContainer containerBarcode = null;
            // A type wrapper is unwrapped to its ContainerType. A wrapped object that is itself an
            // IContainer, such as a Container swapped in during matching, overrides that choice.
            // Create then builds the result from the wrapper's barcode and parsed values.
            if (templateWrapper.WrappedObject is ContainerBarcodeWrapper)
            {
                containerBarcode = (templateWrapper.WrappedObject as ContainerBarcodeWrapper).Container;
            }

            if (templateWrapper.WrappedObject is IContainer)
            {
                containerBarcode = templateWrapper.WrappedObject as IContainer;
            }

            return containerBarcode.Create(templateWrapper);
        }

		/// <summary>
		/// Выбирает только первый контейнер, подходящий под условие запроса.
		/// </summary>
		public object SelectLine(ILocalScope localScope, Compact.DocumentQuery query)
		{
            // Without a condition, no container is returned.
            if (query.WhereExpression.Length == 0)
                return null;

            List<TemplateSupportItemObjectWrapper> wrappers = WrapContainers();

			// Only the first wrapper that the query accepts is converted.
			var templateWrapper =
                    query.SelectLine((IList)wrappers, localScope) as TemplateSupportItemObjectWrapper;

            if (templateWrapper == null)
                return null;

            return ParseWrappedContainer(templateWrapper);
		}

		private List<TemplateSupportItemObjectWrapper> WrapContainers()
		{
			List<TemplateSupportItemObjectWrapper> res = new List<TemplateSupportItemObjectWrapper>();
			// Concrete containers are listed before container types. Each type is first placed in
			// a ContainerBarcodeWrapper so that its properties can be read as fields.
			foreach (Container container in ContainersBook.Containers)
				res.Add(new ContainersTemplateSupportItemObjectWrapper(container));
			foreach (ContainerType container in ContainerTypesBook.ContainerTypes)
				res.Add(new ContainersTemplateSupportItemObjectWrapper(new ContainerBarcodeWrapper(container)));
			return res;
		}

        public int DeleteLines(ILocalScope localScope, Compact.DocumentQuery dq)
        {
            throw new NotSupportedException();
        }
	}

    public class ContainerBarcodeWrapper : Expandable
    {
        public ContainerType Container { get; private set; }

        public ContainerBarcodeWrapper(ContainerType container)
        {
            Container = container;
        }

        public override object GetField(string fieldName)
        {
            // Public properties of the wrapped type, found through the reflection cache, take
            // precedence, for example Barcode or Name; other names fall back to this object's own
            // expandable fields.
            System.Reflection.PropertyInfo info = Compact.ReflectionCache.GetProperty(Container.GetType(), fieldName);

            if (info != null)
                return info.GetValue(Container, null);
            return base.GetField(fieldName);
        }
    }

	#region IContainersTemplateSupportItemObjectWrapper helpers
	public class ContainersTemplateSupportItemObjectWrapper : TemplateSupportItemObjectWrapper
	{
		public ContainersTemplateSupportItemObjectWrapper(IExpandable wrappedObject) : base(wrappedObject) { }

		public override object GetField(string fieldName)
		{
			// A null field value is taken from the stored template parse when one exists. A
			// non-empty value is wrapped as a template field so that query comparisons go through
			// CustomCompareTo, while null or empty values are returned as they are.
			object oVal = WrappedObject.GetField(fieldName);
			if (oVal == null && _parsedTemplatedResult != null)
				return _parsedTemplatedResult.GetField(fieldName);
			
			string strVal = Convertion.ToString(oVal);
			if (String.IsNullOrEmpty(strVal))
				return oVal;
			return new ContainersTemplateSupportItemField(this, strVal, fieldName);
		}
	}

	public class ContainersTemplateSupportItemField : TemplateSupportItemField
	{
		public ContainersTemplateSupportItemField(
			TemplateSupportItemObjectWrapper math,
			string template,
			string templateFieldName
			) : base(math, template, templateFieldName) { }

		/// <summary>
		/// Returns 0 when the queried value matches this field's template and 1 otherwise.
		/// </summary>
		public override int CustomCompareTo(object obj)
		{
			// Сравнение с template
			if (obj == null)
				return 1;
			// Without a parsed template, the values are compared for plain equality: equal values
			// give !true, which converts to 0, and unequal values give 1.
			if (_templateDescription == null)
				return Convertion.ToInt32(!(bool)GenericMath.Default.Equals(_template, obj));
			// Сравнение с реальным штрихкодом
			string strBarcode = Convertion.ToString(obj);
			// The queried value is parsed as a barcode against the template, and a failed parse
			// counts as a mismatch.
			ParsingResult parsingResult = TemplateParser.Parse(strBarcode, _templateDescription);
			if (parsingResult == null)
				return 1;
			// On a match the parse is stored on the owning wrapper, and the Create calls below and
			// later field reads depend on it.
			_math.SetTemplatedResult(_templateFieldName, parsingResult, _templateDescription, strBarcode);

            // A wrapped type is first turned into a Container built from the parse. The final
            // Create call then builds a container from that one and the same parse, leaving a
            // Container as the wrapped object.
            if (_math.WrappedObject is ContainerBarcodeWrapper)
            {
                _math.WrappedObject = (_math.WrappedObject as ContainerBarcodeWrapper).Container.Create(_math);
            }

            if (_math.WrappedObject is Container)
            {
                _math.WrappedObject = _math.WrappedObject as Container;
            }

            _math.WrappedObject = (_math.WrappedObject as IContainer).Create(_math);

			return 0;
		}
	}
	#endregion //IContainersTemplateSupportItemObjectWrapper helpers
}
