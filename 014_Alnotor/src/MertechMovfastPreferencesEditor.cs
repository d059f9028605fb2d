using System;
using Android.Runtime;
using Alnotor;
using Java.IO;
using Java.Util;

/// <summary>
/// Wraps a Java-serialized HashMap of scanner preferences so single keys can be read or changed and
/// the whole map written back as bytes.
/// </summary>
public class MertechMovfastPreferencesEditor
{

    private HashMap hashMap;

    /// <summary>
    /// Создаёт редактор из массива байт, содержащих сериализованный HashMap.
    /// </summary>
    /// <param name="bytes">Массив байт с данными HashMap.</param>
    public MertechMovfastPreferencesEditor(byte[] bytes)
    {
        // If deserialization fails the error is only logged and hashMap stays null, so every later
        // getter returns its default and every setter only logs.
        try
        {
            // Используем using для корректного закрытия потоков
            using (var byteArrayInputStream = new System.IO.MemoryStream(bytes))
            using (var objectInputStream = new ObjectInputStream(byteArrayInputStream))
            {
                // Читаем объект и приводим к HashMap
                Java.Lang.Object obj = objectInputStream.ReadObject();
                // JavaCast throws if the stored object is not a HashMap, which lands in the same
                // catch and leaves hashMap null.
                hashMap = obj.JavaCast<Java.Util.HashMap>();
            }
        }
        catch (Exception e)
        {
            Log.Write(e);
        }
    }

    /// <summary>
    /// Сериализует текущий HashMap в массив байт.
    /// </summary>
    /// <returns>Массив байт, содержащий сериализованный HashMap.</returns>
    public byte[] ToByteArray()
    {
        try
        {
            using (var byteArrayOutputStream = new System.IO.MemoryStream())
            using (var objectOutputStream = new ObjectOutputStream(byteArrayOutputStream))
            {
                // Writes the whole map, including keys this class never touched, so a round trip
                // keeps the rest of the blob.
                objectOutputStream.WriteObject(hashMap);
                // Flush before ToArray so buffered object data reaches the memory stream;
                // otherwise the returned bytes can be cut short.
                objectOutputStream.Flush();
                return byteArrayOutputStream.ToArray();
            }
        }
        catch (Exception e)
        {
            Log.Write(e);
            // Null return means serialization failed; callers must not write it back as a valid
            // blob.
            return null;
        }
    }
    /// <summary>
    /// Значение для префиксов штрих-кодов GS1
    /// </summary>
    public string PrefCharacterGs
    {
        // Missing key yields an empty string.
        get => GetString("pref_character_gs", "");
        set => SetString("pref_character_gs", value);
    }

    /// <summary>
    /// Получает значение строки по ключу.
    /// </summary>
    /// <param name="key">Ключ для поиска значения.</param>
    /// <param name="defaultValue">Значение по умолчанию, если ключ не найден.</param>
    /// <returns>Строковое значение или значение по умолчанию.</returns>
    public string GetString(string key, string defaultValue = "")
    {
        try
        {
            // Keys are wrapped as Java strings so lookup matches the string keys stored in the
            // serialized map.
            Java.Lang.Object value = hashMap.Get(new Java.Lang.String(key));
            // Any stored type is turned into text with ToString, so a stored number or boolean
            // still comes back as a string.
            return value != null ? value.ToString() : defaultValue;
        }
        catch (Exception e)
        {
            Log.Write(e);
            return defaultValue;
        }
    }

    /// <summary>
    /// Устанавливает значение строки по ключу.
    /// </summary>
    /// <param name="key">Ключ для сохранения значения.</param>
    /// <param name="value">Строковое значение для сохранения.</param>
    public void SetString(string key, string value)
    {
        try
        {
            hashMap.Put(new Java.Lang.String(key), new Java.Lang.String(value));
        }
        catch (Exception e)
        {
            Log.Write(e);
        }
    }

    /// <summary>
    /// Получает значение целого числа по ключу.
    /// </summary>
    /// <param name="key">Ключ для поиска значения.</param>
    /// <param name="defaultValue">Значение по умолчанию, если ключ не найден.</param>
    /// <returns>Целочисленное значение или значение по умолчанию.</returns>
    public int GetInt(string key, int defaultValue = 0)
    {
        try
        {
            // The "as" cast yields null when the stored value is not an Integer, so a wrong type
            // returns the default instead of throwing.
            Java.Lang.Integer value =
                hashMap.Get(new Java.Lang.String(key)) as Java.Lang.Integer;
            return value != null ? value.IntValue() : defaultValue;
        }
        catch (Exception e)
        {
            Log.Write(e);
            return defaultValue;
        }
    }

    /// <summary>
    /// Устанавливает значение целого числа по ключу.
    /// </summary>
    /// <param name="key">Ключ для сохранения значения.</param>
    /// <param name="value">Целочисленное значение для сохранения.</param>
    public void SetInt(string key, int value)
    {
        try
        {
            // Stored as a boxed Java Integer so GetInt can read it back; a string value under the
            // same key would not be read by GetInt.
            hashMap.Put(new Java.Lang.String(key), new Java.Lang.Integer(value));
        }
        catch (Exception e)
        {
            Log.Write(e);
        }
    }

    /// <summary>
    /// Получает значение логического типа по ключу.
    /// </summary>
    /// <param name="key">Ключ для поиска значения.</param>
    /// <param name="defaultValue">Значение по умолчанию, если ключ не найден.</param>
    /// <returns>Логическое значение или значение по умолчанию.</returns>
    public bool GetBool(string key, bool defaultValue = false)
    {
        try
        {
            // Non-Boolean values, such as the string "true", fall back to the default.
            Java.Lang.Boolean value = hashMap.Get(new Java.Lang.String(key)) as Java.Lang.Boolean;
            return value != null ? value.BooleanValue() : defaultValue;
        }
        catch (Exception e)
        {
            Log.Write(e);
            return defaultValue;
        }
    }

    /// <summary>
    /// Устанавливает значение логического типа по ключу.
    /// </summary>
    /// <param name="key">Ключ для сохранения значения.</param>
    /// <param name="value">Логическое значение для сохранения.</param>
    public void SetBool(string key, bool value)
    {
        try
        {
            hashMap.Put(new Java.Lang.String(key), new Java.Lang.Boolean(value));
        }
        catch (Exception e)
        {
            Log.Write(e);
        }
    }
}
