/*
 * Wraps an object so that named values can be read with per-name overrides, and matches scanned
 * values against a barcode template. ExpandableObjectWrapper checks its override dictionary before
 * falling back to reflection or to IExpandable.GetField. The IExpandable subclass routes GetField
 * through those lookups, but exposes no properties or fields and ignores SetField.
 * TemplateSupportItemField parses its template once in the constructor. On a successful match it
 * records the parse result in the shared wrapper through SetTemplatedResult.
 */
using System;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    public class ExpandableObjectWrapper : IExpandableObjectWrapper
    {
	    private object _wrappedObject;

	    System.Collections.Generic.Dictionary<string, object> _overridenProperties = new System.Collections.Generic.Dictionary<string, object>();

		public ExpandableObjectWrapper(object wrapperdObject)
		{
			this._wrappedObject = wrapperdObject;
		}

	    public object WrapperdObject	    {
		    get { return this._wrappedObject; }
	    }

		/// <summary>
		/// An override under the property's name takes precedence over reading the property by
		/// reflection.
		/// </summary>
		public object GetPropertyValue(System.Reflection.PropertyInfo propertyInfo)
		{
			object overridenValue = null;
			if(_overridenProperties.TryGetValue(propertyInfo.Name, out overridenValue))
				return overridenValue;

			return propertyInfo.GetValue (_wrappedObject, null);
		}

	    public object GetPropertyValue(string propertyName)
	    {
		    object overridenValue = null;
		    if (_overridenProperties.TryGetValue(propertyName, out overridenValue))
			    return overridenValue;

		    // Name-based lookup without an override requires the wrapped object to implement
		    // EDO.IExpandable, and throws otherwise.
		    var expandable = _wrappedObject as EDO.IExpandable;
		    if(expandable == null)
			    throw new InvalidOperationException("Wrapped object is not expandable");
			return expandable.GetField(propertyName); 
	    }

	    public void OverridePropertyValue(string propertyName, object value)
	    {
		    // Later calls replace earlier values for the same name, and nothing here removes an
		    // override.
		    _overridenProperties[propertyName] = value;
	    }
    }

	public class ExpandableObjectWrapperAsIExpandable:ExpandableObjectWrapper, IExpandable
	{
		public ExpandableObjectWrapperAsIExpandable(object wrappedObject) : base(wrappedObject){}

		public object GetField(string fieldName)
		{
			return GetPropertyValue(fieldName);
		}

	    public System.Reflection.PropertyInfo[] GetProperties(FieldInfoCollection declaredFields)
	    {
		    return new System.Reflection.PropertyInfo[0];
	    }

	    public System.Reflection.PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields)
	    {
		    return null;
	    }

	    public void SetField(string fieldName, object value)
		{
		}

		public FieldValueCollection Fields
		{
			get{return new FieldValueCollection();}
		}
	}

    public class TemplateSupportItemField : ICustomObjectComparable
    {
        protected string _template;
        protected string _templateFieldName;
        protected TemplateDescription _templateDescription;
        protected TemplateSupportItemObjectWrapper _math;

        public TemplateSupportItemField(TemplateSupportItemObjectWrapper math, string template, string templateFieldName)
        {
            _template = template;
            _math = math;
            _templateFieldName = templateFieldName;
            if (!String.IsNullOrEmpty(_template))
                _templateDescription = TemplateParser.ProcessTemplate(_template);
        }

        /// <summary>
        /// Returns 0 for a match and 1 otherwise, and always 1 for null. Without a parsed template,
        /// the literal template is compared with the value and the negated equality is converted,
        /// so equal gives 0. With a template, a successful parse also writes the result into _math.
        /// </summary>
        public virtual int CustomCompareTo(object obj)
        {
            if (obj == null)
                return 1;

            if (_templateDescription == null)
                return Convertion.ToInt32(!GenericMath.Default.Equals(_template, obj));

            var barcode = Convertion.ToString(obj);
            ParsingResult parseResult = TemplateParser.Parse(barcode, _templateDescription);

	        //ничего не спарсилось при условии, что есть шаблон
	        if (parseResult == null)
		        return 1;

	        _math.SetTemplatedResult(_templateFieldName, parseResult, _templateDescription, barcode);
	        return 0;
        }
    }
}
