/*
 * Models a named operation whose actions are kept as raw XML until first needed, along with
 * parameter and return field lists and a fullscreen setting that can defer to a parent activity.
 * The XML constructor applies attribute entries first and element entries second, storing the
 * Actions element as text. The Actions getter later builds the collection from that text, or from
 * ActionsCreateCall when it is set, and links the collection back to this operation.
 * WriteObjectData writes in the same two passes. OperationCollection accepts only Operation
 * objects, rejects a second copy of a reference or a repeated Name on insert, and refuses
 * replacement by index.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
	// The reflection FieldInfo (GetField), not the model's Alnotor.Warehouse.FieldInfo.
	using FieldInfo = System.Reflection.FieldInfo;

	[Summary(@"Операция. Позволяет делать процедуры, функции и обработки запуска/выключения клиента")]
	public class Operation : IXmlSelfSerializable, IActivity
	{
		private string name;
		private ActionCollection actions;
		/// <summary>
		/// When set, this delegate replaces XML deserialization as the source of Actions. It is
		/// consulted only while actions is still null.
		/// </summary>
		public ActionsCreate ActionsCreateCall;
		private InheritableBool fullscreen;
		private IActivity parentActivity;

		public Operation()
		{
		}
		[XmlSerializable(XmlSerializationType.Attribute)]
		public string FilePath { get; set; }
		#region Name property

		[LocalizedName("Name", "ru-RU")]
		[LocalizedName("Name", "")]
		[Summary("Уникальное имя операции.")]
		[Primary]
		public virtual string Name
		{
			get
			{
				return name;
			}
			set
			{
				if (name != value)
				{
					name = value;
					OnNameChanged();
				}
			}
		}

		/// <summary>
		/// Этот метод вызывается каждый раз, когда происходит изменение свойства <see cref="Name"/>.
		/// </summary>
		protected virtual void OnNameChanged()
		{
		}

		#endregion

		#region Actions property

		public ActionCollection Actions
		{
			get
			{
				// The delegate takes priority over actionsXml. If the source yields null, or the
				// delegate throws (the exception is logged), an empty ActionCollection is used
				// instead, so the getter does not return null.
				if (actions == null)
				{
					
					if (ActionsCreateCall != null)
					{
						try
						{
							actions = ActionsCreateCall();
						}
						catch (Exception ex)
						{
							Log.Write("ActionsCreateCall", ex);
						}
					}
					else
					{
						this.DeserializeActions();
					}
					if (actions == null)
						actions = new ActionCollection(this);
					actions.ParentActivity = this;
				}
				else if (actions.ParentActivity == null)
				{
					actions.ParentActivity = this;
				}
				return actions;
			}
		}

		private bool DeserializeActions()
		{
			// Returns false without touching actions when they already exist or no XML is stored,
			// leaving the getter to supply an empty collection.
			if (actions != null || string.IsNullOrEmpty(actionsXml))
				return false;

			actions = this._deserializeActionsInternal(this.actionsXml);
			return true;
		}

		private ActionCollection _deserializeActionsInternal(string xml)
		{
			XmlSerializer xs = new XmlSerializer();
			// Registers ActionCollection under the name "Actions" so the serializer can map the
			// stored element to that type.
			xs.TypeProvider.Add(typeof(ActionCollection), "Actions");
			ActionCollection col = xs.Deserialize(xml) as ActionCollection;
			if(col != null) col.ParentActivity = this;
			return col;
		}

		ActionCollection IActivity.GetActionsForActivity(IActionWorkflow wf)
		{
			return Actions;
		}

		#endregion

		#region Fullscreen property

		public InheritableBool Fullscreen
		{
			get
			{
				return fullscreen;
			}
			set
			{
				fullscreen = value;
			}
		}
		
		public bool FullscreenValue
		{
			get 
			{
				// Inherit resolves through parentActivity. A missing parent, or a parent that is
				// this same object, gives false; Inherit with a parent whose FullscreenValue is
				// true gives true.
				if (fullscreen == InheritableBool.Inherit)
				{
					return parentActivity != null && !ReferenceEquals(parentActivity, this) && parentActivity.FullscreenValue;
				}
				else
					return fullscreen == InheritableBool.True;
			}
		}

		#endregion

		#region ParentActivity property

		[XmlSerializable(XmlSerializationType.Attribute)]
		public IActivity ParentActivity
		{
			get { return parentActivity; }
			set { parentActivity = value; }
		}

		#endregion

		#region Parameters property

		private FieldInfoCollection parameters = new FieldInfoCollection();
		public FieldInfoCollection Parameters
		{
			get { return parameters; }
		}

		#endregion

		#region Returns property

		private FieldInfoCollection returns = new FieldInfoCollection();
		public FieldInfoCollection Returns
		{
			get { return returns; }
		}

		#endregion

		/// <summary>
		/// Stays empty until the XML constructor stores the Actions element text, and
		/// DeserializeActions treats empty as meaning no actions.
		/// </summary>
		private string actionsXml = "";

		public bool ServerHosted { get; set; }

		public bool IsInteractive()
		{
			var enumActions = Actions;
			bool isInteractive = false;
			// An action that reports Interactive, or whose Interactive check throws, makes the
			// whole operation count as interactive. Reading Actions here may trigger lazy
			// deserialization.
			foreach (Alnotor.Warehouse.Compact.Action act in enumActions)
			{
				try
				{
					if (act.Interactive)
					{
						isInteractive = true;
						break;
					}
				}
				catch (Exception ex)
				{
					Log.Write("IsInteractive", ex);
					isInteractive = true;
					break;
				}
			}
			return isInteractive;
		}


		#region IXmlSelfSerializable Members

		public Operation(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			// The first pass sets attribute members before any element is read. When ReadAttribute
			// returns null, the member is left unchanged.
			foreach (XmlSerializationSchemaEntry xmlEntry in schema.Entries)
			{
				if (xmlEntry.TreatAsAttribute)
				{
					string str = formater.ReadAttribute(schema, xmlEntry.XmlMemberName, false);
					if (str != null)
					{
						xmlEntry.BasedOn.SetValue(this, Convertion.Convert(str, xmlEntry.MemberType), null);
					}
				}
			}
			foreach (XmlSerializationSchemaEntry xmlEntry in schema.Entries)
			{
				string fieldMemberName;
				if (!xmlEntry.TreatAsAttribute)
				{
					if (xmlEntry.MemberName == "Actions")
					{
						// The Actions element is kept as raw XML rather than deserialized here.
						// Clearing actions makes the next Actions read parse this text.
						this.actionsXml = formater.ReadNodeAsXml(this, schema, xmlEntry.XmlMemberName);
						this.actions = null;	// to reload lazily
					}
					else
					{
						object value = formater.ReadNode(this, schema, xmlEntry.XmlMemberName, false);
						if (xmlEntry.BasedOn.CanWrite)
						{
							xmlEntry.BasedOn.SetValue(this, value, null);
						}
						else
						{
							// For a read-only member, the backing field is found by lower-casing
							// the first letter of the XML member name, so "Parameters" maps to
							// "parameters". If no such non-public instance field exists, the value
							// is dropped.
							fieldMemberName = xmlEntry.XmlMemberName[0].ToString().ToLower() + xmlEntry.XmlMemberName.Substring(1);
							System.Reflection.FieldInfo fieldInfo = GetType().GetField(fieldMemberName, BindingFlags.Instance | BindingFlags.NonPublic);
							if (fieldInfo != null)
							{
								fieldInfo.SetValue(this, value);
							}
						}
					}
				}
			}
		}
		public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			foreach (XmlSerializationSchemaEntry xmlEntry in schema.Entries)
			{
				if (xmlEntry.TreatAsAttribute)
				{
					formater.WriteAttribute(schema, xmlEntry.XmlMemberName, xmlEntry.BasedOn.GetValue(this, null), false);
				}
			}
			foreach (XmlSerializationSchemaEntry xmlEntry in schema.Entries)
			{
				if (!xmlEntry.TreatAsAttribute)
				{
					object value = xmlEntry.BasedOn.GetValue(this, null);
					// The last argument is true only for a non-null value whose runtime type
					// differs from the declared member type, such as an instance of a subclass.
					formater.WriteNode(schema, xmlEntry.XmlMemberName, value, value != null && value.GetType() != xmlEntry.MemberType);
				}
			}
		}
		#endregion
	}

	public class TestOperation : Operation
	{
		public TestOperation()
			: base()
		{
		}
		public TestOperation(XmlSerializationSchema schema, XmlSerializationFormatter formater)
			: base(schema, formater)
		{
		}
		
		public bool IsMainOperation { get; set; }
	}
	
	#region OperationCollection class

	public class OperationCollection : CollectionBase
	{
		#region Constructors

		public OperationCollection()
			: base()
		{
		}

		public OperationCollection(ICollection collection)
			: this()
		{
			if (collection == null)
				throw new ArgumentNullException("collection");

			foreach (object item in collection)
			{
				OnValidate(item);
			}

			this.InnerList.AddRange(collection);
		}

		#region Serialization support

		/// <summary>
		/// Actual constructor used by formatters to deserialize collection-type
		/// </summary>
		private OperationCollection(SerializationInfo info, StreamingContext context)
			: base()
		{
			Array items = info.GetValue("_items", typeof(object)) as Array;
			int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

			// CollectionBase's private list field is replaced through reflection, because
			// InnerList has no setter.
			System.Reflection.FieldInfo infoList = typeof(CollectionBase)
				.GetField("list",
				BindingFlags.NonPublic | BindingFlags.Instance);

			// Make the deed done...
			ArrayList restored = new ArrayList(items);
			// Entries beyond _count are removed from the restored list: an _items array of length
			// 4 with _count 3 keeps the first 3.
			restored.RemoveRange(count, restored.Count - count);
			infoList.SetValue(this, restored);
		}

		#endregion

		#endregion

		#region From IList implementation

		protected override void OnValidate(Object element)
		{
			if (element == null || !typeof(Operation).IsAssignableFrom(element.GetType()))
			{
				throw new ArgumentException(GetType().ToString() +
					" cannot contain '" + (element == null ? "<null>" : element.ToString()) +
					"'. It can only contain objects of " + typeof(Operation).FullName + " type");
			}

			base.OnValidate(element);
		}

		protected override void OnInsert(int index, Object value)
		{
			// Rejects the same reference twice and, through FindByName, a second operation with an
			// equal Name.
			if (this.List.Contains(value))
			{
				throw new ArgumentException(this.GetType().ToString() + " cannot contain dublicates.");
			}
			Operation doc = value as Operation;
			if (this.FindByName(doc.Name) != null)
			{
				throw new ArgumentException("OperationCollection already contains element with Name = " +
				                            doc.Name.ToString() + ".");
			}

			base.OnInsert(index, value);
		}

		protected override void OnSet(int index, Object oldValue, Object newValue)
		{
			// Replacing an item by index always throws, so changes must go through Remove and Add
			// or Insert.
			throw new NotSupportedException();
		}
		#endregion

		#region New methods

		public int Add(Operation documentType)
		{
			return this.List.Add(documentType);
		}

		public void Insert(int index, Operation op)
		{
			this.List.Insert(index, op);
		}

		public int IndexOf(Operation documentType)
		{
			return this.List.IndexOf(documentType);
		}

		public bool Contains(Operation documentType)
		{
			return this.List.Contains(documentType);
		}

		public void Remove(Operation documentType)
		{
			this.List.Remove(documentType);
		}

		public Operation this[int index]
		{
			get
			{
				return this.List[index] as Operation;
			}
		}

		#endregion // New methods		

		#region Finding methods

		/// <summary>
		/// Searches the <see cref="OperationCollection"/> collection for all elements with given value of 
		/// <see cref="Operation.Name"/> property. If not found returns <i>null</i>.
		/// </summary>
		/// <param name="name">The value of <see cref="Operation.Name"/> to search for.</param>
		/// <returns>
		/// <see cref="Operation"/> element whith the value of <see cref="Operation.Name"/> equal
		/// to specified <paramref name="name"/> or <i>null</i> if no such element found.
		/// </returns>
		public Operation FindByName(string name)
		{
			// A linear scan returns the first operation whose Name equals name by string equality.
			// OnInsert takes a null result to mean the name is free.
			if (this.Count == 0)
				return null;

			
			foreach (Operation operation in this)
			{
				if (operation.Name == name)
				{
                    return operation;
				}
			}

			return null;

		}

		#endregion
	}

	#endregion
}
