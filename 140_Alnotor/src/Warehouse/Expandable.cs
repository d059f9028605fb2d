/*
 * Gives objects a set of named fields that are resolved, in order, as real CLR properties,
 * described fields from the shared field catalogue, field groups, or raw entries in a per-object
 * value collection. Reads go through _baseGetField, which consults the per-type ReflectionCache
 * first and otherwise resolves the name and records how it was resolved for that type. Described
 * fields can fall back from their name to an alias and then to a composite key, can be computed
 * from a value template, and are converted to their native type. Template results are cached per
 * action flow in precalcedValues until the flow Guid changes. SetField mirrors the read path and
 * then notifies subclasses through OnFieldSetted.
 */
using System;
using System.Collections;
using System.CodeDom;
using System.ComponentModel;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Объект, в который можно добавлять и изменять поля.
	/// </summary>
	public abstract class Expandable : IExpandable
	{
		/// <summary>
		/// Presents a described field as a read-write property so reflection-style callers can
		/// treat dynamic and real properties alike; it reports Expandable as its declaring type and
		/// has no accessors, attributes or index parameters.
		/// </summary>
		class ExpandedPropertyInfo : PropertyInfo
		{
			public ExpandedPropertyInfo(FieldInfo fi)
			{
				this.fi = fi;
			}

			FieldInfo fi;

			public override PropertyAttributes Attributes
			{
				get { return PropertyAttributes.None; }
			}

			public override bool CanRead
			{
				get { return true; }
			}

			public override bool CanWrite
			{
				get { return true; }
			}

			public override Type DeclaringType
			{
				get { return typeof(Expandable); }
			}

			public override Type ReflectedType
			{
				get { return typeof(Expandable); }
			}

			public override Type PropertyType
			{
				get { return fi.FieldNativeType; }
			}

			public override string Name
			{
				get { return fi.FieldName; }
			}

			public override object[] GetCustomAttributes(bool inherit)
			{
				return null;
			}

			public override object[] GetCustomAttributes(Type attributeType, bool inherit)
			{
				return null;
			}

			public override bool IsDefined(Type attributeType, bool inherit)
			{
				return false;
			}

			public override MethodInfo[] GetAccessors(bool nonPublic)
			{
				return null;
			}

			public override MethodInfo GetGetMethod(bool nonPublic)
			{
				return null;
			}

			public override MethodInfo GetSetMethod(bool nonPublic)
			{
				return null;
			}

			public override ParameterInfo[] GetIndexParameters()
			{
				return null;
			}

			/// <summary>
			/// The binder, index and culture arguments are ignored; the value is read through the
			/// target's own GetField by field name, so aliasing, templates and conversion all
			/// apply.
			/// </summary>
			public override object GetValue(object obj, BindingFlags invokeAttr, Binder binder, object[] index, System.Globalization.CultureInfo culture)
			{
				IExpandable expand = obj as IExpandable;
				if (!(obj is IExpandable))
					throw new ArgumentException("Value should be an IExpandable object.", "obj");

				return expand.GetField(fi.FieldName);
			}

			/// <summary>
			/// Writes go through the target's SetField, so read-only checks and type conversion
			/// apply here just as they do for script assignments.
			/// </summary>
			public override void SetValue(object obj, object value, BindingFlags invokeAttr, Binder binder, object[] index, System.Globalization.CultureInfo culture)
			{
				IExpandable expand = obj as IExpandable;
				if (!(obj is IExpandable))
					throw new ArgumentException("Value should be an IExpandable object.", "obj");
				expand.SetField(fi.FieldName, value);
			}
		}

		/// <summary>
		/// Runtime type of this object, set on first use in _baseGetField and used there as the
		/// ReflectionCache key.
		/// </summary>
		private Type _forFieldType = null;
		/// <summary>
		/// Промежуточное хранилище для связывания с системой интерфейса.
		/// </summary>
		[LocalizedName("Fields", "")]
		[DefaultValue("code: new Alnotor.Warehouse.FieldValueCollection()")]
		[Intellisense(false)]
		public FieldValueCollection Fields
		{
			get
			{
				return fields;
			}
		}
		/// <summary>
		/// Динамическое хранилище полей
		/// </summary>
		protected FieldValueCollection fields = new FieldValueCollection();

		/// <summary>
		/// Flow Guid that precalcedValues was filled under; a different current Guid clears that
		/// cache on the next template calculation.
		/// </summary>
		Guid lastPrecalcGuid = Guid.Empty;
		/// <summary>
		/// Template results for the current flow, keyed as "&lt;flow Guid&gt;_&lt;field name&gt;";
		/// created on the first template calculation.
		/// </summary>
		Dictionary<string, object> precalcedValues = null;

		/// <summary>
		/// Конструктор.
		/// </summary>
		protected Expandable()
		{
		}

		/// <summary>
		/// Получает свойство по имени.
		/// В отличие от <see cref="Type.GetProperty(string)"/> поддерживает динамические поля.
		/// </summary>
		/// <param name="propertyName">Имя свойства.</param>
		/// <param name="declaredFields">Описанные в скрипте поля.</param>
		/// <returns>Информация о запрошенном свойстве.</returns>
		[Intellisense(false)]
		public PropertyInfo GetProperty(string propertyName, FieldInfoCollection declaredFields)
		{
			// A real CLR property of the runtime type takes precedence over a declared field of
			// the same name.
			PropertyInfo pi = Compact.ReflectionCache.GetProperty(this.GetType(), propertyName);
			if (pi != null)
				return pi;

			FieldInfo fi = declaredFields[propertyName];
			if (fi == null)
				return null;

			return new ExpandedPropertyInfo(fi);
		}

		/// <summary>
		/// Получает все свойства объекта, включая динамические поля.
		/// </summary>
		/// <param name="declaredFields">Описанные в скрипте поля.</param>
		/// <returns>Все свойства объекта.</returns>
		[Intellisense(false)]
		public PropertyInfo[] GetProperties(FieldInfoCollection declaredFields)
		{
			// CLR public properties come first and one wrapper is appended per declared field; a
			// field whose name matches a property is not filtered out, so both can appear.
			ArrayList props = new ArrayList();
			foreach (PropertyInfo pi in this.GetType().GetProperties())
			{
				props.Add(pi);
			}
			foreach (FieldInfo fi in declaredFields)
			{
				props.Add(new ExpandedPropertyInfo(fi));
			}
			return props.ToArray(typeof(PropertyInfo)) as PropertyInfo[];
		}

		/// <summary>
		/// Возвращает поле заданного типа.
		/// </summary>
		/// <param name="fieldName">Имя свойства.</param>
		/// <returns></returns>
		[Intellisense(false)]
		public virtual object GetField(string fieldName)
		{
			return _baseGetField(fieldName, true);
		}

		/// <summary>
		/// Не присваивает значение несуществующему или пустому полю skinExpando.fields["..."] = value,
		/// а полностью удаляет поле из коллекции.
		/// Аналогичен методу fields.Remove(fields.FindByFieldName("..."))
		/// </summary>
		/// <param name="fieldName">Имя удаляемого поля</param>
		protected void RemoveExpandoField(string fieldName)
		{
			// Does nothing when no entry with that name exists.
			FieldValue fValue =
				this.fields.FindByFieldName(fieldName);

			if (fValue != null)
				this.fields.Remove(fValue);
		}

		/// <summary>
		/// Сокращает код когда установка значения подразумевает либо установку поля, либо его
		/// полное удаление.
		/// Вместо того чтобы писать 
		/// <code>
		/// if (value == null) this.fields.Remove(value);
		/// else Externals.fields[name] = value;
		/// </code>
		/// нужно писать просто
		/// <code>this.SetOrRemoveNullableField(name, value);</code>
		/// </summary>
		/// <param name="fieldName">Имя поля.</param>
		/// <param name="value">Значение поля или null для его удаления.</param>
		protected void SetOrRemoveNullableField(string fieldName, object value)
		{
			// This writes straight to the value collection, so unlike SetField it does no
			// read-only check, type conversion or OnFieldSetted call.
			if (value == null)
				this.RemoveExpandoField(fieldName);
			else
				this.fields[fieldName] = value;
		}

		/// <summary>
		/// Выполняет внутренний алгоритм получения поля.
		/// </summary>
		/// <param name="fieldName">Имя поля.</param>
		/// <param name="addToReflCache">Кешировать ли результат поиска.</param>
		/// <returns>Значение поля.</returns>
		protected object _baseGetField(string fieldName, bool addToReflCache)
		{
			// The out values are discarded; the call always asks for conversion to the field's
			// native type.
			Type dummy1;
			bool dummy2;
			FieldInfo dummy3;
			return _baseGetField(fieldName, addToReflCache, true, out dummy1, out dummy2, out dummy3);
		}

		/// <summary>
		/// Reads a stored value for a plain name or for a field description; with a description it
		/// looks up FieldName, then Alias, then Uni, taking the first non-null entry, and the
		/// description's native type replaces the passed fieldType.
		/// </summary>
		object _getFieldByFieldInfoOrFieldNameInt(string fieldName, Type fieldType, FieldInfo fieldInfo, bool convertToTargetType)
		{
			object result = null;
			if (fieldInfo == null)
				result = fields[fieldName];
			else
			{
				result = fields[fieldInfo.FieldName];

				if (result == null && !string.IsNullOrEmpty(fieldInfo.Alias))
				{
					result = fields[fieldInfo.Alias];
				}

				if (result == null && !string.IsNullOrEmpty(fieldInfo.Uni))
				{
					result = fields[fieldInfo.Uni];
				}


				// For a one-time template, a missing or null stored value triggers a single
				// calculation whose result is stored under the canonical FieldName, so later reads
				// find it and skip the template.
				if (!string.IsNullOrEmpty(fieldInfo.ValueTemplate) && fieldInfo.OneTimeTemplateExecution)
				{
					if ((!this.fields.Contains(fieldInfo.FieldName)
						  && !this.fields.Contains(fieldInfo.Alias)
						  && !this.fields.Contains(fieldInfo.Uni)
						  ) || result == null)
					{
						object val = CalcTemplateField(fieldInfo);
						SetField(fieldInfo.FieldName, val, fieldInfo.OneTimeTemplateExecution);

						// The computed value is returned as CalcTemplateField produced it, without
						// the conversion step below.
						return val;
					}
				}

				fieldName = fieldInfo.FieldName;
				fieldType = fieldInfo.FieldNativeType;
			}

			// The unconverted value is kept so that a conversion producing a new object can be
			// detected below.
			object tmpResult = result;

			if (convertToTargetType && fieldType != null)
			{
				//Если поле в cэше не было положено в нативном формате, конвертируем значение в целевой тип и заменяем результат
				result = Convertion.Convert(result, fieldType);
			}

			// A Picture converted from another stored form is written back under its canonical
			// name, so later reads get the already converted object instead of converting again.
			if (fieldType == typeof(Picture))
			{
				if (tmpResult != result)
				{
					this.fields[fieldName] = result;
				}
			}

			return result;
		}

		/// <summary>
		/// Resolves a field name to a value and reports how it was found: targetType is the
		/// expected type, internalProperty is true when a CLR property supplied the value, and
		/// fieldInfo is the matching description if any.
		/// </summary>
		protected object _baseGetField(string fieldName, bool addToReflCache, bool convertToTargetType, out Type targetType, out bool internalProperty, out FieldInfo fieldInfo)
		{
			if (this._forFieldType == null)
			{
				this._forFieldType = this.GetType();
			}
			internalProperty = false;
			fieldInfo = null;

			Compact.ReflectionCacheInfo info = null;
			// With addToReflCache false the type cache is neither read nor written, so each call
			// resolves the name from scratch.
			if (addToReflCache)
				info = Compact.ReflectionCache.GetInfo(this._forFieldType, fieldName);

			targetType = null;

			if (info != null)
			{
				fieldInfo = info.FieldInfo;

				switch (info.CacheType)
				{
					case Compact.ReflectionCacheType.Property:
						{
							internalProperty = true;
							targetType = info.PropertyInfo.PropertyType;
							return info.PropertyInfo.GetValue(this, null);
						}
					case Compact.ReflectionCacheType.Field:
						{
							targetType = info.FieldType;
							return _getFieldByFieldInfoOrFieldNameInt(fieldName, targetType, fieldInfo, convertToTargetType);
						}
				}

				// A cache entry of any other kind yields null.
				return null;
			}

			// Uncached path: the field catalogue is checked first, and a described field changes
			// which of the later steps run.
			FieldInfo dataFieldInfo = GetAssociatedFieldInfo(fieldName);

			PropertyInfo props;
			if (dataFieldInfo == null)
			{
				props = Compact.ReflectionCache.GetProperty(this._forFieldType, fieldName);
				if (props != null)
				{
					internalProperty = true;
					return props.GetValue(this, null);
				}

				// Field groups are only looked up for names that are neither described fields nor
				// properties; a new FieldGroup is built on each call.
				var fieldGroup = GetAssociatedFieldGroup(fieldName);
				if (fieldGroup != null)
					return fieldGroup;

				object v = fields[fieldName];

				// Names that are neither properties nor groups are cached as plain fields with no
				// description, so later cached reads skip the property and group checks and go
				// straight to the value collection.
				if (addToReflCache)
					Compact.ReflectionCache.Add(this._forFieldType, fieldName,
						new Compact.ReflectionCacheInfo(Compact.ReflectionCacheType.Field, null, null));

				return v;
			}
			else
			{
				fieldInfo = dataFieldInfo;

				// Read-only described fields are recomputed from their template, through the
				// per-flow cache, on every read and are not added to the reflection cache here.
				if (dataFieldInfo.ReadOnly)
				{
					return CalcTemplateField(dataFieldInfo);
				}
				else
				{
					// For writable described fields, a CLR property with the same name still wins
					// over the stored value.
					props = Compact.ReflectionCache.GetProperty(this._forFieldType, fieldName);
					if (props != null)
					{
						internalProperty = true;
						return props.GetValue(this, null);
					}
				}

				targetType = fieldInfo.FieldNativeType;
				object result = _getFieldByFieldInfoOrFieldNameInt(fieldName, targetType, fieldInfo, convertToTargetType);

				// The resolution is cached under the canonical name and the alias, so a later read
				// by either name takes the cached Field branch; the Uni name is not cached.
				if (addToReflCache)
				{
					Compact.ReflectionCache.Add(this._forFieldType, dataFieldInfo.FieldName,
						new Compact.ReflectionCacheInfo(Compact.ReflectionCacheType.Field, targetType, null) { FieldInfo = dataFieldInfo });

					if (!string.IsNullOrEmpty(dataFieldInfo.Alias))
					{
						Compact.ReflectionCache.Add(this._forFieldType, dataFieldInfo.Alias,
							new Compact.ReflectionCacheInfo(Compact.ReflectionCacheType.Field, targetType, null) { FieldInfo = dataFieldInfo });
					}
				}

				return result;
			}
		}

		/// <summary>
		/// Evaluates a field's value template in a temporary session in which both "Item" and
		/// "this" refer to this object, caching the result per action flow and field name.
		/// </summary>
		object CalcTemplateField(FieldInfo fInfo)
		{
			string flowGuid = Compact.ActionsApplication.FlowGuid.ToString() + "_" + fInfo.FieldName;
			// On the very first call the cache is created and the lookup is skipped, so the
			// template is always evaluated.
			if (precalcedValues == null)
				precalcedValues = new Dictionary<string, object>();
			else
			{
				if (Compact.ActionsApplication.FlowGuid != lastPrecalcGuid)
				{
					precalcedValues.Clear();
				}
				else
				{
					object result;
					if (precalcedValues.TryGetValue(flowGuid, out result))
					{
						// A cached TextBlock is refreshed against this object before being
						// returned, so its contents reflect the current field values even though
						// the block itself comes from the cache.
						var textblock = result as CompactForms.TextBlock;
						if (textblock != null)
						{
							var stmp1 = new Compact.ActionSessionTemp(Compact.ActionSession.ActiveSession, "Item", "this");
							stmp1.SetVariableValue("Item", this);
							stmp1.SetVariableValue("this", this);
							textblock.Refresh(this, stmp1);
						}
						return result;
					}
				}
			}

			lastPrecalcGuid = Compact.ActionsApplication.FlowGuid;
			var stmp = new Compact.ActionSessionTemp(Compact.ActionSession.ActiveSession, "Item", "this");
			stmp.SetVariableValue("Item", this);
			stmp.SetVariableValue("this", this);

			object val;
			// String fields are rendered as text through ProcessTemplate; any other type asks
			// FindTemplateValue for the value itself.
			if (fInfo.FieldTypeCode == TypeCode.String)
				val = Compact.SessionHelper.ProcessTemplate(fInfo.ValueTemplate, stmp);
			else
				val = Compact.SessionHelper.FindTemplateValue(fInfo.ValueTemplate, true, stmp);

			if (val is CompactForms.TextBlock)
			{
				var textblock = val as CompactForms.TextBlock;
				// A TextBlock whose plain and formatted text are identical is replaced by that
				// plain string; the result is cached and returned without conversion to the native
				// type.
				if (textblock.ToString() == textblock.ToFormattedString())
				{
					val = textblock.ToString();
				}
				precalcedValues[flowGuid] = val;
				return val;
			}

			if (fInfo.FieldNativeType != null)
			{
				//Если поле в cэше не было положено в нативном формате, конвертируем значение в целевой тип и заменяем результат
				val = Convertion.Convert(val, fInfo.FieldNativeType);
			}
			precalcedValues[flowGuid] = val;
			return val;
		}

		/// <summary>
		/// Устанавливает значение поля заданного типа.
		/// </summary>
		/// <param name="fieldName">Имя свойства.</param>
		/// <param name="value">Новое значение свойства.</param>
		[Intellisense(false)]
		public virtual void SetField(string fieldName, object value)
		{
			// Delegates with preventUpdateIndex false.
			SetField(fieldName, value, false);
		}

		/// <summary>
		/// Устанавливает значение поля заданного типа.
		/// </summary>
		/// <param name="fieldName">Имя свойства.</param>
		/// <param name="value">Новое значение свойства.</param>
		/// <param name="preventUpdateIndex">Если true, то не обновляет индекс для данного объекта.</param>
		[Intellisense(false)]
		public virtual void SetField(string fieldName, object value, bool preventUpdateIndex)
		{
			// Assigning a FieldGroup copies values into the group of the same name on this object
			// rather than storing the group; when no such group exists the assignment is silently
			// dropped.
			if (value is FieldGroup)
			{
				var fg = value as FieldGroup;
				var fgt = GetAssociatedFieldGroup(fieldName);
				if (fgt != null)
				{
					//Например rtBarcodeDataGroup виден и как FieldInfoCollection, и как FieldGroup
					//Нужно работать на более высоком уровне, чтобы сохранять readonly признак для автовычисляемых полей 
					foreach (var fin in FieldGroup.Intersect(fg.Fields, fgt.Fields, true))
					{
						try
						{
							object ov = fg.Owner.GetField(fin.FieldName);
							if (fgt.Owner is Expandable)
							{
								var targetObj = fgt.Owner as Expandable;
								// The target description is found by the source field's name, then
								// alias, then Uni; for example a source field with Alias "C"
								// matches a target field named "C", and the value is written under
								// the target's canonical name.
								var targetFI = targetObj.GetAssociatedFieldInfo(fin.FieldName);

								if (targetFI == null)
								{
									if (!string.IsNullOrEmpty(fin.Alias))
									{
										targetFI = targetObj.GetAssociatedFieldInfo(fin.Alias);
									}

									if (targetFI == null)
									{
										if (!string.IsNullOrEmpty(fin.Uni))
										{
											targetFI = targetObj.GetAssociatedFieldInfo(fin.Uni);
										}
									}
								}

								if (targetFI != null)
								{
									fgt.Owner.SetField(targetFI.FieldName, ov);
									continue;
								}
							}
							fgt.Owner.SetField(fin.FieldName, ov);
						}
						catch (Exception _cex)
						{
							// The first failing field is logged and rethrown as a
							// CriticalException, so the fields after it are not copied.
							string _msg = string.Format("Error when assigning field '{0}' (field group: '{1}', source object: '{2}', target object: '{3}')", fin.FieldName, fg.Name, fg.Owner == null ? "<null>" : fg.Owner.GetType().Name, fgt.Owner == null ? "<null>" : fgt.Owner.GetType().Name);
							Alnotor.Log.Write(Alnotor.LR.GetLog(_msg), _cex);
							throw new CriticalException(_msg, _cex);
						}
					}
				}

				return;
			}

			var fieldInfo = GetAssociatedFieldInfoWritable(fieldName);

			// Writes to read-only described fields are ignored only while an action session is
			// active; outside a session they fall through and are stored.
			if (Compact.ActionSession.ActiveSession != null && fieldInfo != null && fieldInfo.ReadOnly)
			{
				//Не разрешаем установку значения для readonly полей, игнорируем попытку 
				return;
			}

			var t = this.GetType();
			var info = Compact.ReflectionCache.GetInfo(t, fieldName);

			if (info != null)
			{
				switch (info.CacheType)
				{
					case Compact.ReflectionCacheType.Property:
						{
							// A null or directly assignable value is set as is; anything else is
							// converted to the property type first, and OnFieldSetted receives the
							// value actually set.
							if (value == null || info.PropertyInfo.PropertyType.IsAssignableFrom(value.GetType()))
							{
								info.PropertyInfo.SetValue(this, value, null);
								OnFieldSetted(fieldName, value);
							}
							else
							{
								var targetValue = Convertion.Convert(value, info.PropertyInfo.PropertyType);
								info.PropertyInfo.SetValue(this, targetValue, null);
								OnFieldSetted(fieldName, targetValue);
							}
						}
						break;
					case Compact.ReflectionCacheType.Field:
						{
							if (fieldInfo!=null)
							{
								Type targetType = fieldInfo.FieldNativeType;
								if (targetType != null)
								{
									value = Convertion.Convert(value, targetType);
								}
							}

							if (fieldInfo != null)
							{
								// Stored values always go under the canonical FieldName, and any
								// entry under the composite Uni name is removed so that it no
								// longer backs this field.
								fieldName = fieldInfo.FieldName;

								//Удаляем композитное поле
								var unifield = fields.FindByFieldName(fieldInfo.Uni);
								if (unifield != null)
									fields.Remove(unifield);
							}

							//Изменяем значение основного поля [значение по умолчанию]
							this.fields[fieldName] = value;
							OnFieldSetted(fieldName, value);
						}
						break;
				}

				return;
			}


			// Property lookup here is case-insensitive and includes static and non-public
			// properties, unlike the read path; a match is cached as a Property entry for this
			// type.
			var tProps = t.GetProperty(fieldName
				, BindingFlags.IgnoreCase
				| BindingFlags.Instance
				| BindingFlags.Static
				| BindingFlags.Public
				| BindingFlags.NonPublic
				);

			if (tProps != null)
			{
				Compact.ReflectionCache.Add(t, fieldName,
					new Compact.ReflectionCacheInfo(Compact.ReflectionCacheType.Property, tProps));

				if (value == null || tProps.PropertyType.IsAssignableFrom(value.GetType()))
				{
					tProps.SetValue(this, value, null);
					OnFieldSetted(fieldName, value);
				}
				else
				{
					var targetValue = Convertion.Convert(value, tProps.PropertyType);
					tProps.SetValue(this, targetValue, null);
					OnFieldSetted(fieldName, targetValue);
				}
				return;
			}

			// Any name that is not a property is cached for this type as a Field entry carrying
			// the current description, which may be null.
			Compact.ReflectionCache.Add(t, fieldName,
				new Compact.ReflectionCacheInfo(Compact.ReflectionCacheType.Field, null) { FieldInfo = fieldInfo });


			if (fieldInfo != null)
			{
				Type targetType = fieldInfo.FieldNativeType;
				if (targetType != null)
				{
					value = Convertion.Convert(value, targetType);
				}
			}

			if (fieldInfo != null)
			{
				fieldName = fieldInfo.FieldName;

				//Удаляем композитное поле
				var unifield = fields.FindByFieldName(fieldInfo.Uni);
				if (unifield != null)
					fields.Remove(unifield);
			}
			//Изменяем значение основного поля [значение по умолчанию]
			this.fields[fieldName] = value;
			// Receives the canonical name and the converted value.
			OnFieldSetted(fieldName, value);
		}

		/// <summary>
		/// Вызывается только после того, как значение поля было успешно изменено.
		/// </summary>
		/// <param name="fieldName"></param>
		/// <param name="value"></param>
		protected virtual void OnFieldSetted(string fieldName, object value)
		{
		}

		/// <summary>
		/// Возвращает описание для связанных полей объекта
		/// </summary>
		/// <param name="fieldName"></param>
		[Intellisense(false)]
		public virtual FieldInfo GetAssociatedFieldInfo(string fieldName)
		{
			// Described fields come only from the shared Environment.CommonFields catalogue; with
			// no catalogue every name is undescribed.
			if (Environment.CommonFields == null)
				return null;

			return Environment.CommonFields.FindByFieldName(fieldName);
		}

		[Intellisense(false)]
		public virtual FieldGroup GetAssociatedFieldGroup(string groupName)
		{
			return GetFieldGroup(groupName, Environment.CommonFields);
		}

		protected FieldGroup GetFieldGroup(string groupName, FieldInfoCollection fields)
		{
			if (fields == null)
				return null;

			// A group is the set of catalogue fields found by FindByDirName for the group name; an
			// empty match yields null rather than an empty group.
			var data = fields.FindByDirName(groupName);
			if (data == null || data.Count == 0)
				return null;
			return new FieldGroup(groupName, this, data);
		}

		/// <summary>
		/// Возвращает описание для связанных полей объекта, которые допускается перезаписывать 
		/// из JS
		/// </summary>
		/// <param name="fieldName"></param>
		[Intellisense(false)]
		public virtual FieldInfo GetAssociatedFieldInfoWritable(string fieldName)
		{
			// Allows subclasses to restrict which descriptions SetField honours separately from
			// reads.
			return GetAssociatedFieldInfo(fieldName);
		}

		/// <summary>
		/// Проверяет существует ли поле с заданным именем, или нет.
		/// В отличие от Contains(), GetField(), GetProperty(), дополнительно проверяет браузер объекта.
		/// </summary>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		public virtual bool ContainsField(string fieldName)
		{
			// Checks names that can be resolved (properties, described fields, groups) and does
			// not look at stored values, so a stored but undescribed name returns false; Contains
			// does the opposite.
			PropertyInfo pi = Compact.ReflectionCache.GetProperty(this.GetType(), fieldName);

			if (pi != null)
				return true;

			FieldInfo fi = GetAssociatedFieldInfo(fieldName);

			if (fi != null)
				return true;

			var fgi = GetAssociatedFieldGroup(fieldName);
			if (fgi != null)
				return true;

			return false;
		}

		/// <summary>
		/// Проверяет существует ли поле с заданным именем, или нет
		/// </summary>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		public virtual bool Contains(string fieldName)
		{
			return Fields.Contains(fieldName);
		}


		#region ToBeRemoved
		[ComVisible(false)]
		[Intellisense(false)]
		public virtual bool IsAllFieldsIn(object obj)
		{
			// Subset test: true when every field of this object exists with an equal value in obj,
			// which may hold extra fields.
			return EqualFieldsInternal(obj, false);
		}

		#endregion ToBeRemoved


		/// <summary>
		/// Each field of this object must appear by name in obj with an equal FieldValue; with
		/// checkFieldCount true the counts must also match, making the test two-way as long as
		/// names are unique within each collection.
		/// </summary>
		bool EqualFieldsInternal(object obj, bool checkFieldCount)
		{
			var targetFields = obj as Expandable;
			if (targetFields == null)
				return false;

			if (checkFieldCount)
				if (Fields.Count != targetFields.Fields.Count)
					return false;

			foreach (var targetField in this.Fields)
			{
				FieldValue f = targetFields.Fields.FindByFieldName(targetField.FieldName);

				if (f == null)
					return false;

				if (!targetField.Equals(f))
					return false;
			}

			return true;
		}

		[Intellisense(false)]
		public virtual bool EqualFields(object obj)
		{
			return EqualFieldsInternal(obj, true);
		}
	}
}
