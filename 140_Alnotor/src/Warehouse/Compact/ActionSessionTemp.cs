/*
 * Gives expression code scopes that sit on top of a parent ILocalScope. ActionSessionTemp keeps a
 * case-insensitive table of local variables and forwards every other name, along with property
 * access and function calls, to the parent. ActionSessionTempEx also resolves names from an
 * expandable's fields and from field templates. ActionSessionTempInplace instead writes temporary
 * values into the parent itself and puts the old ones back on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Alnotor.DataCollection;
using Alnotor.Parsing;
using Alnotor.Parsing.Parsers;
using Alnotor.CompactForms;
using Alnotor.Parsing.Debug;

namespace Alnotor.Warehouse.Compact
{
	public class ValueChangedEventArgs : EventArgs
	{
		public string Name;
		public object Value;

		public ValueChangedEventArgs(string strName, object objValue)
		{
			Name = strName;
			Value = objValue;
		}

		public SessionPair ToSessionPair()
		{
			return new SessionPair(Name, Value);
		}
	}

	public class ActionSessionTemp : ILocalScope, IDebugLocalScope
	{
		readonly ILocalScope _parent = null;
		public ILocalScope Parent
		{
			get { return _parent; }
		}

		/// <summary>
		/// Reads the parent's list, and assignments are ignored, so errors always collect in the
		/// parent.
		/// </summary>
		public System.Collections.ArrayList ErrorList
		{
			get
			{
				return this._parent.ErrorList;
			}
			set
			{
			}
		}

		IDebuggerAssignAction ILocalScope.DebuggerAssignAction
		{
			get { return null; }
		}

		/// <summary>
		/// Case-insensitive, so "Qty" and "qty" share one local slot; any name held here hides the
		/// parent's variable for both reads and writes.
		/// </summary>
		protected readonly Dictionary<string, object> _vars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Copies each listed variable's current value from the parent into the local table, so
		/// later writes to those names stay local. Add throws on a repeated name, including one
		/// that differs only in case.
		/// </summary>
		public ActionSessionTemp(ILocalScope parent, params string[] tempVars)
		{
			_parent = parent;
			if (tempVars != null && tempVars.Length > 0)
			{
				foreach (var v in tempVars)
				{
					_vars.Add(v, parent.GetVariableValue(v));
				}
			}
		}

		/// <summary>
		/// Seeds the locals from query parameters; the indexer lets a later parameter with the same
		/// name overwrite an earlier one instead of throwing.
		/// </summary>
		public ActionSessionTemp(ILocalScope parent, IEnumerable<DocumentQueryInternalParameter> queryParams)
		{
			_parent = parent;
			foreach (var i in queryParams)
				_vars[i.Name] = i.Value;
		}

		public virtual object GetVariableValue(string name)
		{
			if (_vars.ContainsKey(name))
			{
				return _vars[name];
			}
			else
			{
				return _parent.GetVariableValue(name);
			}
		}

		/// <summary>
		/// Only names that are already local are updated here; a new name is written through to the
		/// parent, so use SetTempVariableValue to create a local shadow.
		/// </summary>
		public void SetVariableValue(string name, object value)
		{
			if (_vars.ContainsKey(name))
			{
				_vars[name] = value;
			}
			else
			{
				_parent.SetVariableValue(name, value);
			}
		}

		public void SetTempVariableValue(string name, object value)
		{
			_vars[name] = value;
		}

		public object GetPropertyValue(object obj, string propertyName)
		{
			return _parent.GetPropertyValue(obj, propertyName);
		}

		public void SetPropertyValue(object obj, string propertyName, object value)
		{
			_parent.SetPropertyValue(obj, propertyName, value);
		}

		public object InvokeFunction(string name, Object[] args)
		{
			return _parent.InvokeFunction(name, args);
		}

		/// <summary>
		/// Lists local entries first, then parent entries that no local name hides, dropping parent
		/// keys that are null. Example: local Qty=5 over a parent holding qty=3 and Loc=A yields
		/// Qty=5 and Loc=A.
		/// </summary>
		List<KeyValuePair<string, object>> IDebugLocalScope.GetSessionObjects()
		{
			List<KeyValuePair<string, object>> result = new List<KeyValuePair<string, object>>();

			foreach (KeyValuePair<string, object> v in _vars)
				result.Add(new KeyValuePair<string, object>(v.Key, v.Value));

			var p = _parent as IDebugLocalScope;
			if (p != null)
			{
				foreach (KeyValuePair<string, object> pair in p.GetSessionObjects())
				{
					var key = pair.Key;
					if (key != null && !_vars.ContainsKey(key))
					{
						result.Add(new KeyValuePair<string, object>(key, pair.Value));
					}
				}
			}

			return result;
		}
	}

	public class ActionSessionTempEx : ActionSessionTemp
	{
		IExpandable _exp;
		FieldInfoCollection _fields;

		public ActionSessionTempEx(ILocalScope parent, IExpandable exp, FieldInfoCollection fields, params string[] tempVars)
			: base(parent, tempVars)
		{
			_exp = exp;
			_fields = fields;
		}

		/// <summary>
		/// Looks a name up in the local table, then in the expandable's live field values, then in
		/// field templates evaluated on demand, and finally in the parent. Writes still follow the
		/// base rules and never reach the fields.
		/// </summary>
		public override object GetVariableValue(string name)
		{
			if (_vars.ContainsKey(name))
			{
				return _vars[name];
			}
			if (_exp != null)
			{
				var fv = _exp.Fields.FindByFieldName(name);
				if (fv != null)
				{
					return fv.Value;
				}
			}
			if (_fields != null)
			{
				var fi = _fields.FindByFieldName(name);
				if (fi != null)
				{
					return EvaluateFieldInfoTemplateToPrimitiveValue(fi);
				}
			}

			return base.GetVariableValue(name);
		}

		/// <summary>
		/// Evaluates against this scope, so templates can read temp variables and other fields.
		/// String fields go through ProcessTemplate and yield a TextBlock; other types get their
		/// value from FindTemplateValue.
		/// </summary>
		public virtual object EvaluateFieldInfoTemplate(FieldInfo fi)
		{
			object v = null;
			if (fi.FieldTypeCode == System.TypeCode.String)
				v = SessionHelper.ProcessTemplate(fi.ValueTemplate, this);    // если строка - то через ProcessTemplate, так как тогда выравнивание работает
			else
				v = SessionHelper.FindTemplateValue(fi.ValueTemplate, this);

			return v;
		}


		/// <summary>
		/// String fields come back as a TextBlock, so they end up as its ToString text; other
		/// results are converted to FieldNativeType when one is set, and are otherwise returned
		/// unchanged.
		/// </summary>
		public virtual object EvaluateFieldInfoTemplateToPrimitiveValue(FieldInfo fi)
		{
			object v = EvaluateFieldInfoTemplate(fi);
			if (v is TextBlock)
				return v.ToString();
			else
			{
				var nativeType = fi.FieldNativeType;
				if (nativeType != null)
					v = Convertion.Convert(v, nativeType);
				return v;
			}
		}
	}

	/// <summary>
	/// Temp session, used to temporary replace session vars to desired values, the execute commands, and finally restore vars back to previous state.
	/// </summary>
	public class ActionSessionTempInplace : ILocalScope, IDisposable, IDebugLocalScope
	{
		KeyValuePair<string, object>[] _tempValues;
		ILocalScope _session;
		System.Collections.ArrayList errorList;

		IDebuggerAssignAction ILocalScope.DebuggerAssignAction
		{
			get { return null; }
		}

		public System.Collections.ArrayList ErrorList
		{
			get
			{
				return this.errorList;
			}
			set
			{
				this.errorList = value;
			}
		}

		/// <summary>
		/// Saving must run before setting so that the snapshot holds the earlier values. With a
		/// repeated key, both snapshot entries keep the original value, so restoring still ends
		/// with that value.
		/// </summary>
		public ActionSessionTempInplace(ILocalScope parentSession, params KeyValuePair<string, object>[] kvarr)
		{
			_session = parentSession;

			SaveSessionValues(kvarr);
			SetSessionValues(kvarr);
		}

		/// <summary>
		/// Writes the saved values back through the parent in their original order; a call after
		/// Dispose writes them again.
		/// </summary>
		public void RestoreValues()
		{
			foreach (var kv in _tempValues)
			{
				_session.SetVariableValue(kv.Key, kv.Value);

			}
		}

		public void Dispose()
		{
			RestoreValues();
		}

		public object GetPropertyValue(object obj, string propertyName)
		{
			return _session.GetPropertyValue(obj, propertyName);
		}

		public object GetVariableValue(string name)
		{
			return _session.GetVariableValue(name);
		}

		public object InvokeFunction(string name, object[] args)
		{
			return _session.InvokeFunction(name, args);
		}

		public void SetPropertyValue(object obj, string propertyName, object value)
		{
			_session.SetPropertyValue(obj, propertyName, value);
		}

		public void SetVariableValue(string name, object value)
		{
			_session.SetVariableValue(name, value);
		}

		/// <summary>
		/// Only mirrors the parent, because the temporary values already live in the parent
		/// session; the list is empty when the parent has no debug view.
		/// </summary>
		List<KeyValuePair<string, object>> IDebugLocalScope.GetSessionObjects()
		{
			List<KeyValuePair<string, object>> result = new List<KeyValuePair<string, object>>();

			var parentAsDebugLocalScope = _session as IDebugLocalScope;
			if (parentAsDebugLocalScope == null)
				return result;

			foreach (KeyValuePair<string, object> pair in parentAsDebugLocalScope.GetSessionObjects())
			{
				result.Add(new KeyValuePair<string, object>(pair.Key, pair.Value));
			}

			return result;
		}

		void SaveSessionValues(KeyValuePair<string, object>[] kvarr)
		{
			_tempValues = new KeyValuePair<string, object>[kvarr.Length];
			for (var i = 0; i < _tempValues.Length; i++)
			{
				_tempValues[i] = new KeyValuePair<string, object>(kvarr[i].Key, _session.GetVariableValue(kvarr[i].Key));
			}
		}

		void SetSessionValues(KeyValuePair<string, object>[] kvarr)
		{
			for (var i = 0; i < kvarr.Length; i++)
			{
				_session.SetVariableValue(kvarr[i].Key, kvarr[i].Value);
			}
		}
	}
}
