using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using MultiLang;
using System.Drawing.Design;
using Alnotor.Warehouse.Design;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Collection of server tasks
	/// </summary>
	[Guid("4DF3B41B-B9F6-4532-A98D-6A5416CD781C")]
	[ComVisible(true)]
	[ProgId("Alnotor.Warehouse.ServerTasks")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class ServerTasks : BusinessObject
	{
		/// <summary>
		/// Created once with the object; the Tasks property has no setter, so callers change the
		/// collection's contents, not the instance.
		/// </summary>
		private ServerTaskCollection _tasks = new ServerTaskCollection();

		/// <summary>
		/// Collection of server tasks
		/// </summary>
		[Browsable(false)]
		public ServerTaskCollection Tasks
		{
			get { return _tasks; }
		}

		/// <summary>
		/// Default class constructor
		/// </summary>
		public ServerTasks()
		{
		}

	}

	/// <summary>
	/// Server task in ZalvaVik server
	/// </summary>
	[Guid("A79C3899-A63C-4444-832C-FBA197D4B5EC")]
	[ComVisible(true)]
	[ProgId("Alnotor.Warehouse.ServerTask")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Alnotor.Warehouse.Design.Designer("Alnotor.Warehouse.Design.ServerTaskDesigner, Alnotor.ZalvaVik.Design")]
	public class ServerTask : BusinessObject
	{
		private string _strId;
		private string _strName;
		private string _strMethod;
		/// <summary>
		/// New tasks default to a period of 60 and start enabled.
		/// </summary>
		private int _period = 60;
        private bool _enabled = true;

        /// <summary>
        /// Neither field is read or written in the code shown here.
        /// </summary>
        private volatile bool isStarted;
        private readonly object runWithOutCheckEnabledLocker = new object();

		/// <summary>
		/// Server task identifier
		/// </summary>
		public string Id
		{
			get { return _strId; }
			set { _strId = value; }
		}

		/// <summary>
		/// Server task name
		/// </summary>
		public string Name
		{
			get { return _strName; }
			set { _strName = value; }
		}
		/// <summary>
		/// Name of the server task method
		/// </summary>
		[Editor("Alnotor.Warehouse.Design.ServerTaskHandlerEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		public string Method
		{
			get { return _strMethod; }
			set { _strMethod = value; }
		}
		/// <summary>
		/// Server task execution period
		/// </summary>
		public int Period
		{
			get { return _period; }
			set { _period = value; }
		}
		/// <summary>
		/// Server task enabled property
		/// </summary>
		[Browsable(false)]
		public bool Enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		private FieldValueCollection parameters = new FieldValueCollection();
		/// <summary>
		/// Input parameters of the server job
		/// </summary>
		[ml_DisplayName("BLL9oA-646", "Input parameters")]
		[ml_Description("BLL9oA-647", "Input parameters of the server job")]
		[ml_Category("BLL9nw-645", "Other")]
		public FieldValueCollection Parameters => parameters;


		/// <summary>
		/// Default class constructor
		/// </summary>
		public ServerTask()
		{
		}

	}


	/// <summary>
	/// Collection of ZalvaVik server tasks
	/// </summary>
	[Alnotor.DataCollection.EntityType(Alnotor.DataCollection.EntityTypeCode.BusinessObjectsUnsupp)]
	[ComVisible(true)]
	[ProgId("Alnotor.Warehouse.ServerTaskCollection")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class ServerTaskCollection : BusinessObjectCollection
	{
		/// <summary>
		/// Default class constructor
		/// </summary>
		public ServerTaskCollection() : base() { }

		/// <summary>
		/// Class constructor based on another collection
		/// </summary>
		/// <param name="collection">Collection based on which a new collection will be formed</param>
		public ServerTaskCollection(System.Collections.ICollection collection)
		{
			// Every item is type-checked before any is added, so a bad item leaves the new
			// collection empty rather than half-filled.
			if (collection == null)
				throw new ArgumentNullException("collection");
			foreach (object value in collection)
				OnValidate(value);
			// Adding through InnerList bypasses OnInsert, so this constructor does not reject
			// duplicates.
			InnerList.AddRange(collection);
		}

		/// <summary>
		/// Processing request for adding new item
		/// </summary>
		/// <param name="element">Element being added</param>
		protected override void OnValidate(object element)
		{
			CheckCollectionItemType(element, typeof(ServerTask));
			base.OnValidate(element);
		}
		/// <summary>
		/// Processing before adding new item
		/// </summary>
		/// <param name="index">Index of element being added</param>
		/// <param name="value">Element being added</param>
		protected override void OnInsert(int index, object value)
		{
			// Duplicate check uses List.Contains, which relies on the items' Equals.
			if (List.Contains(value))
				throw new System.ArgumentException(this.GetType().ToString() + TR.Translate("AZA0rg-4", " cannot contain dublicates."));
			base.OnInsert(index, value);
		}
		
		/// <summary>
		/// Replacing elements is not supported
		/// </summary>
		/// <param name="index">Index of the replaced element</param>
		/// <param name="oldValue">Element being replaced</param>
		/// <param name="newValue">New element</param>
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			// Assigning through an index always throws; to replace a task, remove it and add the
			// new one.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Adding a new element to the end of collection
		/// </summary>
		/// <param name="serverTask">Element being added</param>
		/// <returns>Added element index in collection</returns>
		public int Add(ServerTask serverTask)
		{
			return List.Add(serverTask);
		}

		/// <summary>
		/// Returns element index in collection
		/// </summary>
		/// <param name="serverTask">Element whose index should be returned</param>
		/// <returns>Element index in collection</returns>
		public int IndexOf(ServerTask serverTask)
		{
			return List.IndexOf(serverTask);
		}

		/// <summary>
		/// Checks if element is in the collection
		/// </summary>
		/// <param name="serverTask">Element being checked</param>
		/// <returns>true if element is in the collection</returns>
		public bool Contains(ServerTask serverTask)
		{
			return List.Contains(serverTask);
		}

		/// <summary>
		/// Remove element from the collection
		/// </summary>
		/// <param name="serverTask">Element being removed</param>
		public void Remove(ServerTask serverTask)
		{
			List.Remove(serverTask);
		}

		/// <summary>
		/// Element in the collection 
		/// </summary>
		public ServerTask this[int index]
		{
			// Returns null instead of throwing if the stored item is not a ServerTask.
			get { return List[index] as ServerTask; }
		}

		/// <summary>
		/// Returns collection element with specified name
		/// </summary>
		/// <param name="name">Name of required element</param>
		/// <returns>Required element</returns>
		public ServerTask FindByName(string name)
		{
			// Linear search returning the first task whose name matches exactly; null when none
			// match.
			if (this.Count == 0) return null;
			foreach (ServerTask st in this)
				if (st.Name == name)
					return st;
			return null;
		}

		/// <summary>
		/// Returns collection element with specified identifier
		/// </summary>
		/// <param name="id">Id of required element</param>
		/// <returns>Required element</returns>
		public ServerTask FindById(string id)
		{
			// Linear search on exact, case-sensitive id; with duplicate ids the earliest task
			// wins.
			if (this.Count == 0) return null;
			foreach (ServerTask st in this)
				if (st.Id == id)
					return st;
			return null;
		}
        
	}

}
