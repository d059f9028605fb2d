/*
 * Moves designer objects through the Windows clipboard under a private data format. Copy
 * serializes each object to XML and stores an array holding the first object's type, the source
 * environment id and the list of XML strings. It also puts the combined XML on the clipboard as
 * Unicode text, so other applications can read it. CanPaste and CanPasteFull read BufferObjType to
 * decide whether a target accepting given types can take the buffer. Paste rebuilds the objects
 * from the private format or, when that is absent, from XML text wrapped in an ArrayList root.
 * CopyEvent and PasteEvent fire after successful operations.
 */
using System;
using System.Xml;
using System.Collections;
using System.Runtime.InteropServices;
using System.Reflection;

using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;

using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	[ComVisible(false)]
	public class Clipboard
    {
		public Clipboard()
		{
		}

		/// <summary>
		/// Null gives an empty string. Otherwise a new serializer is filled with the warehouse
		/// model types before serializing.
		/// </summary>
		string SaveObjectToString(object obj)
		{
			if (obj == null ) return "";
			DataCollection.Xml.XmlSerializer xmlSerializer = new Alnotor.DataCollection.Xml.XmlSerializer();
			WarehouseModelReference.FillSerializer(xmlSerializer);

			return xmlSerializer.Serialize(obj);
		}

		/// <summary>
		/// Null or empty input gives null. Unlike saving, the serializer here is only given the
		/// model assembly to resolve types from.
		/// </summary>
		object LoadObjectFromString(string objectXml)
		{
			if(objectXml == null || objectXml == "") return null;
			DataCollection.Xml.XmlSerializer xmlSerializer = new Alnotor.DataCollection.Xml.XmlSerializer();
            xmlSerializer.TypeProvider.AddAssembly(typeof(WarehouseModelReference).Assembly);

            return xmlSerializer.Deserialize(objectXml);
		}

        /// <summary>
        /// Shared by every Copy call to strip the outer element from the serialized list.
        /// </summary>
        XmlDocument copyDoc = new XmlDocument();

		///////////////////////////////////////////////////////

		public bool IsBufferFull
		{
			// True only when the private format is present. Plain text on the clipboard does not
			// count.
			get
			{
				IDataObject data = System.Windows.Forms.Clipboard.GetDataObject();
				bool can_paste = false;
				foreach(string format in data.GetFormats())
					if(format == "alnotor.warehouse.configurator")
					{
						can_paste = true;
						break;
					}
				return can_paste;
			}
		}

		protected Type BufferObjType
		{
			// Returns the type stored first in the private data array. If only Unicode text
			// starting with '<' and ending with '>' is present, it returns typeof(string) as a
			// marker. Otherwise, or on any exception including a failed clipboard read, it returns
			// null.
			get
			{
				try
				{
					IDataObject obj = null;
					try
					{
						obj = System.Windows.Forms.Clipboard.GetDataObject();
					}
					catch
                    {
					}
					
					if (obj == null) return null;

					bool can_paste = false;
					foreach(string format in obj.GetFormats())
						if(format == "alnotor.warehouse.configurator")
						{
							can_paste = true;
							break;
						}

					//пытаемся принять строку из других приложений
					if(!can_paste)
					{
						foreach(string format in obj.GetFormats())
							if(format == "UnicodeText")
							{
								string str = System.Windows.Forms.Clipboard.GetText();
								if(str == null) return null;
								str = str.Trim();
								// This is only a shape test; the text is not parsed here.
								// CanPasteFull has to deserialize it to learn the real type.
								if(str.StartsWith("<") && str.EndsWith(">"))
									return typeof(string);
								return null;
							}
						return null;
					}

					object[] datas = obj.GetData("alnotor.warehouse.configurator") as object[];
					if (datas == null) return null;
					// Copy stores the type of its first component at index 0, so the whole buffer
					// is judged by that one type.
					return datas.Length != 0 ? datas[0] as Type : null;
				}
				catch
				{
					return null;
				}
			}
		}

		public event EventHandler CopyEvent;
		public event EventHandler PasteEvent;

		public void Copy(params object[] components)
		{
			Copy(null, components);
		}

        const string CashBoxDataFormat = "alnotor.warehouse.configurator";

		public void Copy(EnvironmentHost envHost, params object[] components)
		{
			// Returns early when there are no components, or when the first one is an empty
			// ActionCollection. Every later error is swallowed, and a failure before the clipboard
			// is set raises no CopyEvent.
			if (components == null || components.Length == 0) return;

			//если копировать нечего, то просто пропускаем
			ActionCollection actions = components[0] as ActionCollection;
			if ( actions != null && actions.Count == 0) return;

			try
            {
				ArrayList stringsToCopy = new ArrayList();
				Type objType = components[0].GetType();

				foreach (object obj in components)
				{
					// Strings are stored as given, and Paste deserializes every entry, so a string
					// component has to hold serialized XML already.
					if(obj is string)
						stringsToCopy.Add(obj as string);
					else
					{
						string copyData = SaveObjectToString(obj);
						stringsToCopy.Add(copyData);
					}
				}

				ArrayList listObjects = new ArrayList(components);

				string copyDataText = "";
				// If serializing or reparsing the whole list fails, only the text form is left
				// out; the private format is still written.
				try
				{
					//сгенерированный XmlData получится не совсем правильным (будет лишний тег)
					//поэтому нужно его вырезать
					copyDataText = SaveObjectToString(listObjects);
					copyDoc.LoadXml(copyDataText);
					copyDataText = copyDoc.DocumentElement.InnerXml;
				}
				catch
                {
				}

                // An empty id is stored when no host or environment is given, as in the overload
                // without a host.
                string reporterId = envHost == null || envHost.Environment == null ? "" : envHost.Environment.Id;

				// This is the layout that BufferObjType and Paste read back: the type at index 0,
				// the environment id at index 1, and the XML strings in the last slot.
				object[] data = new object[] { objType, reporterId, stringsToCopy };

				DataObject dataObject = new DataObject(CashBoxDataFormat, data);
				if ((!String.IsNullOrEmpty(copyDataText)))
					dataObject.SetText(copyDataText, TextDataFormat.UnicodeText);
				System.Windows.Forms.Clipboard.SetDataObject(dataObject);

				if (CopyEvent != null)
				{
					CopyEvent(this, EventArgs.Empty);
				}
            }
            catch
            {
            }
		}

		///////////////////////////////////////////////////////////////////

		public bool CanPaste(Type[] supportedPasteTypes)
		{
			Type objType = BufferObjType;

			if(objType == null)
				return false;

			if(objType == typeof(string))
				return true;

			return intCanPaste(objType, supportedPasteTypes);
		}

		/// <summary>
		/// Tries each supported type in order and accepts at the first one the buffer type is
		/// assignable to. A ReturnFieldInfo buffer is refused for a plain FieldInfo target but may
		/// still match a later entry.
		/// </summary>
		protected bool intCanPaste(Type copyObjType, Type[] supportedPasteTypes)
		{
			bool canPaste = false;
			if(copyObjType != null)
			{
				foreach (Type type in supportedPasteTypes)
				{
					if( type.IsAssignableFrom(copyObjType) )
					{
						if(type == typeof(FieldInfo) && copyObjType == typeof(ReturnFieldInfo))
						{
							continue;	//нельзя заменить поля многоколоночного справочника простым
						}
						canPaste = true;
						break;
					}
				}
			}
			return canPaste;
		}

		/// <summary>
		/// Unlike CanPaste, which accepts any XML-shaped text, this deserializes the text and
		/// checks the real type of its first object, which costs a full parse.
		/// </summary>
		public bool CanPasteFull(Type[] supportedPasteTypes)
		{
			Type objType = BufferObjType;

			if(objType == null)
				return false;

			if(objType == typeof(string))
			{
				string str = System.Windows.Forms.Clipboard.GetText();
				if(str == null) 
					return false;

				str = str.Trim();

				//xml-сериализатор способен читать только загловки вида <?xml version="1.0" encoding="utf-8"?>
				//поэтому заворачиваем в этот "враппер"
				str = "<?xml version=\"1.0\" encoding=\"utf-8\"?><ArrayList xmlns:clr=\"http://schemas.alnotor.ru/clr\">" + str + "</ArrayList>";

                try
                {
                    ArrayList buf = LoadObjectFromString(str) as ArrayList;
                    // An empty or unreadable result means there is nothing to paste.
                    if (buf == null || buf.Count == 0 || buf[0] == null)
                    {
                        return false;
                    }
                    return intCanPaste(buf[0].GetType(), supportedPasteTypes);
                }
                catch
                {
                    return false;
                }
			}

			return intCanPaste(objType, supportedPasteTypes);
		}

		/// <summary>
		/// Returns one rebuilt object per stored XML string, leaving null at positions whose string
		/// was empty. It returns null for the whole call when nothing usable is found. Errors on
		/// the private-format path, including the environment check, are shown in a message box and
		/// give null.
		/// </summary>
		public object[] Paste(EnvironmentHost envHost, bool throwEvent)
		{
			try
			{
				IDataObject data = System.Windows.Forms.Clipboard.GetDataObject();
				
				object[] objData = data.GetData("alnotor.warehouse.configurator") as object[];
				if (objData == null)
				{
					//если пытаемся вставить текст из буфера
					string str = System.Windows.Forms.Clipboard.GetText();
					if(str == null) 
						return null;

					str = str.Trim();
					if(!str.StartsWith("<") || !str.EndsWith(">")) 
						return null;

					//xml-сериализатор способен читать только загловки вида <?xml version="1.0" encoding="utf-8"?>
					//поэтому заворачиваем в этот "враппер"
					str = "<?xml version=\"1.0\" encoding=\"utf-8\"?><ArrayList xmlns:clr=\"http://schemas.alnotor.ru/clr\">" + str + "</ArrayList>";
                    try
                    {
                        ArrayList buf = LoadObjectFromString(str) as ArrayList;
                        if (buf == null) return null;
                        if (throwEvent && PasteEvent != null)
                        {
                            PasteEvent(this, EventArgs.Empty);
                        }
                        // Text pastes skip the environment check below, because plain text carries
                        // no source id.
                        return buf.ToArray();
                    }
                    catch
                    {
                        return null;
                    }
				}

                // проверяем тип репортера, данные из которого+(в его продукты) нам нельзя использовать
                if (envHost != null && envHost.Environment != null && !envHost.AdvancedEditMode)
                {
                    // Outside advanced edit mode, data is accepted only when its id equals the
                    // current environment's id or the MD5 digest of the empty Guid's string form.
                    string reporterId = objData[1] as string;
                    if (reporterId != MD5.Digest(Guid.Empty.ToString()).ToString() && reporterId != envHost.Environment.Id)
                        throw new Exception("Запрещено копировать данные из конфигураций других продуктов!");
                }

				// Reads the string list that Copy placed in the last slot of the array.
				IList list = objData[objData.Length -1] as IList;
				
				object[] objects = new object[list.Count];

				// создаем из всех объектов новые
				for(int i = 0; i < list.Count; i++)
				{
					string copyData = list[i] as string;
					if (copyData == null || copyData == string.Empty)
						continue;
					object newObj = LoadObjectFromString(copyData);
					objects[i] = newObj;
				}

				if (throwEvent && PasteEvent != null)
				{
					PasteEvent(this, EventArgs.Empty);
				}
				return objects;
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return null;
		}

		public object[] Paste()
		{
			// No host is given, so the environment check is skipped; PasteEvent is raised.
			return Paste(null,true);
		}
	}
}
