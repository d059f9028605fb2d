using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections;

namespace Alnotor.Warehouse.Compact
{
  /// <summary>
  /// <para>Класс служит для отслеживания изменений в объекте</para>
  /// Один из вариантов использования, это можно отслеживать изменения в объекте без использования
  /// каких либо интерфейсов, обработки событий и т.д.
  /// <para>Далее:</para>
  /// Вызываем <see cref="StartPropertiesTracking"/> - запуск отслеживания
  /// </summary>
  public abstract class PropertyTracker
  {
    /// <summary>
    /// <para>Признак запуска отслеживания</para>
    /// Устанавливается в true, после выполнения метода <see cref="StartPropertiesTracking"/>
    /// </summary>
    public bool IsTracking { get { return _fTracking; } }

    /// <summary>
    /// <para>Объект отслеживается</para>
    /// Если не заполняется, то в качестве объекта отслеживается сам класс <see cref="PropertyTracker"/>
    /// <para>Может быть заполнен в конструкторе</para>
    /// <example>Варианты конструкторов:
    ///   <code>
    ///     PropertyTracker trC = new xxxx();
    ///     PropertyTracker trC = new xxxx(yyyy);
    ///   </code>
    /// </example>
    /// </summary>
    protected object _objObject = null;

    /// <summary>
    /// Объект коллекция, нужно обрабатывать особо
    /// </summary>
    protected bool _fEnumerate = false;
    
    /// <summary>
    /// Если признак истинный, то выдавать изменения для примитивных объектов
    /// </summary>
    protected bool _fOnlyPrimitive = false;

    /// <summary>
    /// Признак запуска отслеживания
    /// </summary>
    protected bool _fTracking = false;

    /// <summary>
    /// Сохранет хеширование объекта, на момент запуска
    /// </summary>
    protected Dictionary<int, int> _dictState = new Dictionary<int, int>();

    #region Конструкторы

    /// <summary>
    /// Базовый конструктор, отслеживается сам объект this
    /// </summary>
    public PropertyTracker()
    {
      // With no target object given, the tracker watches its own fields, which is why the walk
      // skips the tracker's bookkeeping fields by name.
      _objObject = this;
    }
    /// <summary>
    /// Базовый конструктор
    /// </summary>
    /// <param name="obj">Объект для хранения сотояния.</param>
    public PropertyTracker(object obj)
    {
      _objObject = obj;
    }

    #endregion

    /// <summary>
    /// Проверят объект и возвращает true, если объект базового типо и его не имеет смысла дальше обрабатывать (рекурсия)
    /// </summary>
    /// <param name="obj">Проверяемый объект</param>
    /// <returns>Результат проверки</returns>
    public static bool IsPrimitive(object obj)
    {
      // Null counts as primitive, so the walk stops on it. Strings, decimals and DateTime are
      // treated as leaves, not recursed into, even though they are not CLR primitives.
      if (obj == null || obj.GetType().IsPrimitive || obj is string || obj is decimal || obj is DateTime)
      {
        return true;
      }
      else 
        return false;
    }
    /// <summary>
    /// Возвращает результат запуска <see cref="StartPropertiesTracking"/>
    /// </summary>
    /// <returns>Запуск отслеживания</returns>
    public virtual bool StartPropertiesTracking(bool fEnumerate)
    {
      _fEnumerate = fEnumerate;
      try
      {
        // The lock is held only while taking the baseline snapshot. GetChangedProperties walks the
        // object without locking it.
        lock (_objObject)
        {
          // Запуск получения текущего хеширования объекта
          _GetPropertyHashes("Object", _objObject, ref _dictState, null);
        }
      }
      catch(Exception ex)
      {
        // A failure part-way leaves a partial baseline in _dictState, yet tracking is still
        // switched on and true is returned.
        Log.Write(ex);
      }
      // Выставляет запуск отслеживания
      _fTracking = true;
      return true;
    }
    /// <summary>
    /// Возвращает текущие отличия в состояниях объекта
    /// </summary>
    /// <returns>Отличия в состояниях. Имена полей объекта начинаются с "Object" и разделяются точками,
    /// элементы списков указываются в квадратных скобках.
    /// Примитивные типы: String, Integer, Decimal, Boolean, DateTime.</returns>
    public Dictionary<string, object> GetChangedProperties()
    {
      return GetChangedProperties(false);
    }
    /// <summary>
    /// Возвращает текущие отличия в состояниях объекта
    /// </summary>
    /// <param name="fOnlyPrimitive">Если признак истинный, то выдавать изменения для примитивных объектов</param>
    /// <returns>Отличия в состояниях. Имена полей объекта начинаются с "Object" и разделяются точками,
    /// элементы списков указываются в квадратных скобках.
    /// Примитивные типы: String, Integer, Decimal, Boolean, DateTime.</returns>
    public virtual Dictionary<string, object> GetChangedProperties(bool fOnlyPrimitive)
    {
      // Before StartPropertiesTracking has run there is no baseline to compare against, so callers
      // get null rather than an empty result.
      if (!_fTracking) return null;

      // This is stored in a field rather than passed down because _GetChanges reads it.
      _fOnlyPrimitive = fOnlyPrimitive;

      // Создает результирующий словарь
      Dictionary<int, object> dictValues = new Dictionary<int, object>();
      Dictionary<int, int> dictNew = new Dictionary<int, int>();
      
      try
      {
        // Запуск получения текущего хеширования объекта
        _GetPropertyHashes("Object", _objObject, ref dictNew, dictValues);
        
      }
      catch (Exception ex)
      {
        Log.Write(ex);
      }

      // Запоминает результат
      Dictionary<int, int> dictNewCopy = new Dictionary<int, int>(dictNew);
      Dictionary<string, object> dictChanged = _GetChanges(_dictState, dictNewCopy, dictValues);

      // Each call compares against the previous call, not against the start. A second call with no
      // changes in between returns an empty dictionary.
      _dictState = dictNew;
      
      return dictChanged;
    }

    /// <summary>
    /// Возвращает хеши обекта
    /// </summary>
    /// <param name="strPath">Путь именуем объекта</param>
    /// <param name="objObject">Объект у которого нужно считать данные</param>
    /// <param name="dictHashes">Словарь куда будут записаны хеши для текущего объекта</param>
    /// <returns></returns>
    protected virtual bool _GetPropertyHashes(string strPath, object objObject, ref Dictionary<int, int> dictHashes,
      Dictionary<int, object> dictValues)
    {
      // Проверка, что примитивный тип то выход
      if (IsPrimitive(objObject))
      {
        return true;
      }

      // Считает поля объекта
      Type tpObject = objObject.GetType();

      // Public and non-public instance fields of the runtime type are read. Inherited private
      // fields of base classes are not returned by this lookup.
      FieldInfo[] flfFields = tpObject.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      object objData;
      foreach (FieldInfo item in flfFields)
      {
        // Пропуск этих полей
        switch (item.Name)
        {
          // These are the tracker's own state fields, so hashing them would report the tracker
          // changing itself.
          case "_dictState":
          case "_objObject":
          case "_fEnumerate":
          case "_fOnlyPrimitive":
          case "_fTracking":
            continue;
        }

        // A field that turns from set to null is simply absent from the new snapshot, and
        // _GetChanges then reports its path with a null value.
        objData = item.GetValue(objObject);
        // Если данные данные пустые, то нет смысла хранить их
        if (objData == null) continue;

        // Формирует путь в объекте
        string strPathLocal = strPath + "." + item.Name;

        // Получает хеш пути
        int iPathHash = ObjectChangesPath.GetHandle(strPathLocal);

        // Если в хешах пути присутствует данный объект уже, то это зацикленность в системе
        if (dictHashes.ContainsKey(iPathHash)) return true; // Если зациклено, то нет сммысла дальше считать

        // Получает хеш данных
        int iObjDataHash = _GetObjectHash(objData);

        // Проверяет совпадает ли такой объект
        if (dictHashes.ContainsValue(iObjDataHash))
        {
          // Если уже есть, то не оставляет его
          dictHashes.Add(iPathHash, iObjDataHash);
          // An object already seen under another path is recorded for this path but not walked
          // again. This stops shared references from being hashed twice, and stops cycles.
          continue;
        }

        // Добавляет обработанный хеш
        dictHashes.Add(iPathHash, iObjDataHash);
        // dictValues is keyed by data hash. If two different values ever collide on one hash, Add
        // throws, and the exception is logged by the caller, which ends this walk.
        if (dictValues != null) dictValues.Add(iObjDataHash, objData);

        // Проверяет, является ли этот объект примитивным
        if (IsPrimitive(objData))
          continue;

        // Вызывает рекурсию
        if (!_GetPropertyHashes(strPathLocal, objData, ref dictHashes, dictValues)) return false;
      }

      // Если не нужно прохождения по объекту как по списку, то выход
      if (!_fEnumerate) return true;
      
      // Проверка является ли объект списком
      if (objObject is IEnumerable)
      {
        // Считает список
        IEnumerable objDataList = (IEnumerable)objObject;

        // Порядковый номер списка
        int iCounter = -1;

        // Перебор каждого объекта в списке
        foreach (object item in objDataList)
        {
          objData = item;
          // Увеличение счетчика объекта в списке
          iCounter += 1;
          // Если данные данные пустые, то нет смысла хранить их
          if (objData == null) continue;

          // Формирует путь в объекте
          string strPathLocal = strPath + "[" + iCounter.ToString() + "]";

          // Получает хеш пути
          int iPathHash = ObjectChangesPath.GetHandle(strPathLocal);

          // Если в хешах пути присутствует данный объект уже, то это зацикленность в системе
          if (dictHashes.ContainsKey(iPathHash)) return true;

          // Получает хеш данных
          int iObjDataHash = _GetObjectHash(objData);

          // Проверяет совпадает ли такой объект
          if (dictHashes.ContainsValue(iObjDataHash))
          {
            // Если уже есть, то не оставляет его
            dictHashes.Add(iPathHash, iObjDataHash);
            continue;
          }

          // Добавляет обработанный хеш
          dictHashes.Add(iPathHash, iObjDataHash);
          if (dictValues != null) dictValues.Add(iObjDataHash, objData);

          // Проверяет, является ли этот объект примитивным
          if (IsPrimitive(objData))
            continue;

          // Вызывает рекурсию
          if (!_GetPropertyHashes(strPathLocal, objData, ref dictHashes, dictValues)) return false;

        } // Все объекты из списка

        // For a collection, only the enumerated items are walked. Indexers are not probed in this
        // case.
        return true;
      }
      else
      {
        // Считает свойства объекта
        PropertyInfo[] prpProperties = tpObject.GetProperties(BindingFlags.Instance | BindingFlags.Public);

        // Перебор каждого свойства
        foreach (PropertyInfo itemProperty in prpProperties)
        {
          // Проверка, что по свойству определен индексатор
          ParameterInfo[] prmParams = itemProperty.GetIndexParameters();
          // Если индексатора нет, то пропускает проверку
          if (prmParams.Length == 0) continue;

          // Перебор всех параметров свойства
          foreach (ParameterInfo itemParam in prmParams)
          {
            // Если тип первого параметра int, то делает перебор по максимуму
            if (itemParam.ParameterType.Name == "Int32")
            {
              // Порядковый номер списка
              int iCounter = 0;
              // Indices are probed upward until the indexer throws, for example on an out-of-range
              // index. A null at an index only skips that index, so a getter that never throws and
              // keeps returning null runs up to int.MaxValue.
              for (; iCounter < int.MaxValue; iCounter++)
              {
                // Any exception inside the body also ends the probing, including a failure in a
                // nested walk or a duplicate Add.
                try
                {
                  // Делает попытку получить объект, на этом порядковом номере
                  objData = itemProperty.GetValue(objObject, new object[] { iCounter });
                  // Если данные пустые, то переход к следующему индексу
                  if (objData == null) continue;

                  // Формирует путь в объекте
                  string strPathLocal = strPath + "[" + iCounter.ToString() + "]";

                  // Получает хеш пути
                  int iPathHash = ObjectChangesPath.GetHandle(strPathLocal);

                  // Если в хешах пути присутствует данный объект уже, то это зацикленность в системе
                  if (dictHashes.ContainsKey(iPathHash)) return true;

                  // Получает хеш данных
                  int iObjDataHash = _GetObjectHash(objData);

                  // Проверяет совпадает ли такой объект
                  if (dictHashes.ContainsValue(iObjDataHash))
                  {
                    // Если уже есть, то не оставляет его
                    dictHashes.Add(iPathHash, iObjDataHash);
                    continue;
                  }

                  // Добавляет обработанный хеш
                  dictHashes.Add(iPathHash, iObjDataHash);
                  if (dictValues != null) dictValues.Add(iObjDataHash, objData);

                  // Проверяет, является ли этот объект примитивным
                  if (IsPrimitive(objData))
                    continue;

                  // Вызывает рекурсию
                  if (!_GetPropertyHashes(strPathLocal, objData, ref dictHashes, dictValues)) return false;
                }
                catch
                {
                  break;
                }
              }
            } // int обработка

          } // Каждый параметр в индексаторе

        } // Каждое свойство объекта

        return true;
      } // Объект свойств
    }
    /// <summary>
    /// <para>Сравнивает состояние объекта</para> Результат будет созержать список словаря текущих отличий 
    /// (<see cref="Dictionary&lt;T,T&gt;"/>)
    /// <para>Формат: имя свойства, новое значение свойства</para> Примитивные типы: String, Integer, Decimal, Boolean, DateTime.
    /// </summary>
    /// <param name="dictOld">Старое состояние объекта</param>
    /// <param name="dictNew">Новое состояние объекта</param>
    /// <returns>Результат сравнения</returns>
    protected virtual Dictionary<string, object> _GetChanges(Dictionary<int, int> dictOld, Dictionary<int, int> dictNew,
      Dictionary<int, object> dictValues)
    {
      // Создает результирующий словарь
      Dictionary<string, object> dictChanges = new Dictionary<string, object>();

      // Проверка на null
      if (dictOld == null || dictNew == null) return dictChanges;
      int iHash;
      
      // Перебор старого словаря для сравнения значений
      foreach (int item in dictOld.Keys)
      {
        // Проверяет, что запись на данном хеше свойства есть в новом хеше
        if (dictNew.TryGetValue(item, out iHash))
        {
          // Проверяет, что свойства равны
          if (dictOld[item] != iHash)
          {
            // Получает имя свойства
            string strProperty = ObjectChangesPath.GetPath(item);
            // The value is looked up by its new hash, which the walk always recorded together with
            // the path, unless the walk threw part-way.
            object objData = dictValues[iHash];

            // Проверка нужно ли добавлять не примитивные значения
            if (_fOnlyPrimitive)
            {
              if (IsPrimitive(objData))
                // Если не равны, то добвление в результирующий словарь
                dictChanges.Add(strProperty, objData);
            }
            else
            {
              dictChanges.Add(strProperty, objData);
            }
          }

          // Удаляет уже добавленный
          dictNew.Remove(item);
        }
        else
        {
          // Значит изменилось свойство, либо его нет
          // Получает имя свойства
          string strProperty = ObjectChangesPath.GetPath(item);
          // A path present before and now gone is reported with a null value, meaning "removed or
          // set to null".
          dictChanges.Add(strProperty, null);
        }
      }
      // Теперь перебирает оставшиеся элементы в словаре нового состояния,
      // но по факту это добавленные элементы
      foreach (int item in dictNew.Keys)
      {
        if (dictNew.TryGetValue(item, out iHash))
        {
          // Получает имя свойства
          string strProperty = ObjectChangesPath.GetPath(item);
          // Only paths that were never in the old snapshot remain here, so these are additions.
          object objData = dictValues[iHash];
          dictChanges.Add(strProperty, objData);
        }
      }

      return dictChanges;
    }
    /// <summary>
    /// Возвращает хеш обекта
    /// </summary>
    /// <param name="obj">Объект, хеш которого требуется получить</param>
    /// <returns>Хеш объекта</returns>
    protected virtual int _GetObjectHash(object obj)
    {
      if (obj == null) return 0;
      // Получает базовый хеш
      int iBaseHash = obj.GetHashCode();
      // Identity is folded in so that equal but distinct objects differ; it stays the same for the
      // same object between snapshots, and is scaled so it does not cancel a base hash that is
      // itself the identity. Value types are boxed afresh on every read, so they hash by value only.
      int iAddressHash = (obj is ValueType) ? 0 : unchecked(RuntimeHelpers.GetHashCode(obj) * 31);
            
      // Возвращает XOR хеши хеш данных и адреса
      return (iBaseHash ^ iAddressHash);
    }

  } // Класс
} // Namespace
