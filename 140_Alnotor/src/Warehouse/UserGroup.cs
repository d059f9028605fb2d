using System;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection;
using Alnotor.Security;
using Alnotor.Warehouse.Compact;
using Alnotor.Parsing;

namespace Alnotor.Warehouse {
	
	#region UserGroup

/// <summary>
/// Summary description for UserGroup.
/// </summary>
[EntityType(EntityTypeCode.EnumMember)]
[EntityBind("Alnotor.Warehouse.UserGroup")]
[Intellisense(true)]
[Guid("077dcf37-86ee-4635-bd46-77411b1ff372")]
public class UserGroup
{
	//backing fields 
	string id;
	/// <summary>
	/// Like Id, this is marked as primary. Both setters call their hook only on a real change.
	/// </summary>
	string name;

	bool batchMode;
	bool serverSideInventory;

	/// <summary>
	/// Holds the configured names of document types in order. Type objects are resolved from these
	/// names on every read of DocumentTypes.
	/// </summary>
	StringCollection documentTypeNames = new StringCollection();
	/// <summary>
	/// Starts as an empty string rather than null, as do both handler names below.
	/// </summary>
	string autorunDocumentTypeName = "";

	string onStartHandlerName = "";
	string onFinishHandlerName = "";

	/// <summary>-</summary>
	[Intellisense(false)]
	public UserGroup() {}

	/// <summary>
	/// The user name.
	/// </summary>
	[LocalizedName("Id", "ru-RU")]
	[LocalizedName("Id")]
	[Summary("Имя пользователя.")]
	[Primary]
	public string Id {
		get {return id;}
		set {
			if (id != value) {
				id = value;
				OnIdChanged();
			}
		}
	}

	/// <summary>-</summary>
	protected virtual void OnIdChanged()
	{
	}

	/// <summary>
	/// ?????? ?? ???????????
	/// </summary>
	[LocalizedName("Name", "ru-RU")]
	[LocalizedName("Name")]
	[Primary]
	public string Name {
		get {return name;}
		set {
			if (name != value) {
				name = value;
				OnNameChanged();
			}
		}
	}

	/// <summary>-</summary>
	protected virtual void OnNameChanged()
	{
	}


	/// <summary>
	/// ???? ?????????? ???? ?????????? ??? ??????? ????? ?????
	/// </summary>
	[XmlSerializable(XmlSerializationType.Never)]
	public DocumentTypeCollection DocumentTypes { get { return GetDocumentTypes(false, true); } }

	/// <summary>
	/// ?????????? ??????? ???????????? ???? ?????????? ??? ??????? ????? ?????
	/// </summary>
	/// <param name="returnOnlyLicensed">???? true, ?? ?????? ????????? ?? ?????? ???????????????? ?????? ???? ?????????? ????? ?????</param>
	[Intellisense(false)]
	public DocumentTypeCollection GetDocumentTypes(bool returnOnlyLicensed)
	{
		// Keeps the visibility filter on. Only the licence filter is up to the caller.
		return GetDocumentTypes(returnOnlyLicensed, true);
	}

	/// <summary>
	/// ?????????? ??????? ???????????? ???? ?????????? ??? ??????? ????? ?????
	/// </summary>
	/// <param name="returnOnlyLicensed">???? true, ?? ?????? ????????? ?? ?????? ???????????????? ?????? ???? ?????????? ????? ?????.</param>
	/// <param name="returnOnlyVisible">???? true - ?????? ????????? ???? ?????????? ??? ?????? ?????????????? "1". ???? false - ?????? ?????? ???? ?????????? ??? ?????? ?????????????? "1" ? "0".</param>
	[Intellisense(false)]
	public DocumentTypeCollection GetDocumentTypes(bool returnOnlyLicensed, bool returnOnlyVisible)
	{
		DocumentTypeCollection types = new DocumentTypeCollection();

		// One temporary session is reused for the whole loop. "Item" is rebound to each type
		// before its expression is evaluated.
		ActionSessionTemp tempSess = new ActionSessionTemp(ActionSession.ActiveSession, new string[] { "Item" });
		foreach (string documentTypeName in this.documentTypeNames)
		{
			// Names with no matching document type are skipped without error. The result can
			// therefore be shorter than DocumentTypeNames.
			DocumentType dt = Environment.DocumentTypes.FindByName(documentTypeName);
			if(dt == null) continue;
			// Demo-licensed types are dropped only when the caller asks for licensed types alone.
			if (returnOnlyLicensed && dt.IsDemoByLicense) continue;

			string expr = dt.Visible;
			// A type with no Visible expression is always kept. The expression is evaluated only
			// when the caller asks for visible types alone.
			if (returnOnlyVisible && !System.String.IsNullOrEmpty(expr))
			{
				tempSess.SetVariableValue("Item", dt);
				object r = SessionHelper.FindTemplateValue(expr, true, tempSess);
				// Only an explicit boolean false hides a type. A null, a non-boolean or a true
				// result keeps it.
				if (r is bool && !(bool)r)
					continue; //?? ??????? ?? ????????? ????? ??????????? ? ?????
			}
			// The result keeps the order of DocumentTypeNames. A name listed twice yields the same
			// type twice.
			types.Add(dt);
		}
		return types;
	}

	/// <summary>
	/// ????? ???? ?????????? ??? ??????? ????? ?????
	/// </summary>
	public StringCollection DocumentTypeNames { get { return documentTypeNames; }}

	/// <summary>
	/// Batch mode flag
	/// </summary>
	[LocalizedName("BatchMode", "ru-RU")]
	[LocalizedName("BatchMode")]
	public bool BatchMode
	{
		get { return batchMode; }
		set {
			if (batchMode != value) {
				batchMode = value;
				OnBatchModeChanged();
			}
		}
	}

	/// <summary>-</summary>
	protected virtual void OnBatchModeChanged()
	{
	}

	/// <summary>
	/// Inventory collection should by transmitted to the server
	/// </summary>
	[LocalizedName("ServerSideInventory", "ru-RU")]
	[LocalizedName("ServerSideInventory")]
	public bool ServerSideInventory
	{
		// The value is derived, not stored: it starts from MainApp.ServerSideInventory and is
		// forced to false when device search has priority and at least one product is loaded. For
		// example, with MainApp set to true, DeviceSearchPriority on and a count of 3, the result
		// is false.
		get
		{
			// если за выполнение задачи отвечает сервер - не надо указывать, что документ выполняется на сервере, иначе могут возникнуть конфликты 
			bool serverSideInventory = MainApp.ServerSideInventory;
			if (Environment.ProductSchema.DeviceSearchPriority && ProductsManager.Count > 0)
				serverSideInventory = false;
			return serverSideInventory;
		}
		set {
			if (serverSideInventory != value) {
				serverSideInventory = value;
				OnServerSideInventoryChanged();
			}
		}
	}

	/// <summary>-</summary>
	protected virtual void OnServerSideInventoryChanged()
	{
	}


	/// <summary>
	/// AutorunDocumentTypeName help paragraph
	/// </summary>
	[Intellisense(false)]
	public string AutorunDocumentTypeName
	{
		get { return autorunDocumentTypeName; }
		set { autorunDocumentTypeName = value; }
	}

	/// <summary>-</summary>
	[Intellisense(false)]
	public string OnStartHandlerName
	{
		get { return onStartHandlerName; }
		set { onStartHandlerName = value; }
	}

	/// <summary>-</summary>
	[Intellisense(false)]
	public string OnFinishHandlerName
	{
		get { return onFinishHandlerName; }
		set { onFinishHandlerName = value; }
	}
	/// <summary>
	/// ???? ????????????? ?????
	/// </summary>
	[XmlSerializable(XmlSerializationType.Never)]
	public UserCollection Users 
	{
		// Looked up again on every read by this group's Id. A null Id gets whatever FindByGroupId
		// returns for null.
		get { return Authorization.Users.FindByGroupId(this.Id); }
	}

	/// <summary>-</summary>
	[Intellisense(false)]
	public RoleUserGroup Role { get; set; }
}
	
	#endregion

	
	#region UserGroupCollection

/// <summary>
/// This class represents a collection of UserGroup objects
/// </summary>
[EntityType(EntityTypeCode.Collection)]
[Intellisense(true)]
public class UserGroupCollection : System.Collections.CollectionBase, System.Runtime.Serialization.ISerializable
{
	/// <summary>-</summary>
	private UserGroup externalAdminsGroup;

	/// <summary>-</summary>
	[Intellisense(false)]
	public UserGroupCollection() {}

	/// <summary>-</summary>
	[Intellisense(false)]
	public UserGroupCollection(ICollection collection) 
	{
		// All elements are validated first, so one invalid element throws and nothing is added.
		if (collection == null) throw new System.ArgumentNullException("collection");
		foreach (var element in collection)
			OnValidate(element);
        InnerList.AddRange(collection);
	}

	/// <summary>-</summary>
	private UserGroupCollection(
		System.Runtime.Serialization.SerializationInfo info, 
		System.Runtime.Serialization.StreamingContext context
		) {
		// The keys "_items" and "_count" must match those written in GetObjectData. The items are
		// put into CollectionBase's private "list" field by reflection, which skips OnValidate.
		System.Array items = info.GetValue("_items", typeof(object)) as System.Array;
		int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
		// Add values back to the collection
		// We only serialized the inner list so when we deserialize it back it only contains those values so all we need to do is re-assign those values to a new
		// array list.
		typeof(System.Collections.CollectionBase).GetField("list", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(this, new System.Collections.ArrayList(items));
	}

	void System.Runtime.Serialization.ISerializable.GetObjectData(
		System.Runtime.Serialization.SerializationInfo info, 
		System.Runtime.Serialization.StreamingContext context
		) {
		// Serialize the inner list as we don't need anything else
		info.AddValue("_items", InnerList.ToArray());
		info.AddValue("_count", InnerList.Count);
	}
	/// <summary>-</summary>
	protected override void OnValidate(Object element)
	{
		// Accepts UserGroup and its subclasses. Null is always rejected.
		if (element == null || !typeof(UserGroup).IsAssignableFrom(element.GetType())) 
			throw new System.ArgumentException (
				this.GetType().ToString()+" cannot contain '"+(element == null ? "<null>" : element.ToString())+"'. It can only contain objects of "+
				typeof(UserGroup).FullName+" type");
		base.OnValidate(element);
	}

	/// <summary>-</summary>
	protected override void OnSet(int index, Object oldValue, Object newValue)
	{
		// Replacing an element through IList is refused. Groups can only be added or removed.
		throw new System.NotSupportedException();
	}


	/// <summary>
	/// Appends a UserGroup object to the end of the collection.
	/// </summary>
	/// <param name="userGroup">UserGroup to append</param>
	/// <returns>New index</returns>
	[Intellisense(false)]
	public int Add(UserGroup userGroup)
	{
		return List.Add(userGroup);
	}

	/// <summary>
	/// Gets the 0-based position of a specified UserGroup object in the collection.
	/// </summary>
	/// <param name="userGroup">UserGroup whose position is to be determined</param>
	/// <returns>0-based index to the specified user present in the collection.
	/// If the specified object was not found then this property returns -1</returns>
	public int IndexOf(UserGroup userGroup)
	{
		return List.IndexOf(userGroup);
	}

	/// <summary>
	/// Returns true of the collection contains the specified UserGroup object
	/// </summary>
	/// <param name="userGroup">UserGroup object to search for</param>
	/// <returns>true, if the object is present in the collection; false otherwise</returns>
	public bool Contains(UserGroup userGroup)
	{
		return List.Contains(userGroup);
	}

	/// <summary>
	/// Removes the UserGroup object from the collection.
	/// If the specified object does not exist in the collection then ArgumentException is thrown.
	/// </summary>
	/// <param name="userGroup">UserGroup to be removed</param>
	[Intellisense(false)]
	public void Remove(UserGroup userGroup)
	{
		List.Remove(userGroup);
	}
	
	/// <summary>
	/// Gets the UserGroup object at specified index.
	/// If the index is out of range, then IndexOutOfRangeException is thrown.
	/// </summary>
	public UserGroup this[int index]
	{
		get { return List[index] as UserGroup; }
	}

	/// <summary>
	/// ???? ?????? ?? ????? ?????? (null ???? ?? ???????)
	/// </summary>
	/// <param name="id">???? ?????????</param>
	/// <returns>????? ????? ??? null</returns>
	public UserGroup FindById(string id) 
	{
		// Returns the first group with an equal Id under ordinal, case-sensitive comparison. A
		// null id matches a group whose Id is null.
		if (Count == 0) return null;
		foreach (UserGroup item in this)
			if (item.Id == id) return item;
		return null; //not found
	}

	/// <summary>
	/// ???? ?????? ?? ????? ?????? (null ???? ?? ???????)
	/// </summary>
	/// <param name="name">????? ?????????</param>
	/// <returns>????? ????? ??? null</returns>
	public UserGroup FindByName(string name) 
	{
		// Names are compared the same way as Id. When names repeat, the earliest group wins.
		if (Count == 0) return null;
		foreach (UserGroup item in this)
			if (item.Name == name) return item;
		return null; //not found
	}

	/// <summary>
	/// ???? ????? ?? ????? ????? (?????? ??????????? ?? ???????)
	/// </summary>
	/// <param name="batchMode">"????? ??????", ?? ???????? ??? ??????.</param>
	/// <returns>?????????? ?????</returns>
	public UserGroupCollection FindByBatchMode(bool batchMode) 
	{
		// Never returns null. The groups are shared with this collection, not copied.
		if (Count == 0) return new UserGroupCollection();
		UserGroupCollection matches = new UserGroupCollection();
		foreach (UserGroup item in this)
			if (item.BatchMode == batchMode) matches.Add(item);
		return matches;
	}

	/// <summary>
	/// ???? ????? ?? ????? ????? (?????? ??????????? ?? ???????)
	/// </summary>
	/// <param name="serverSideInventory">???? "??????? ??????????? ?????????", ?? ???????? ??? ??????.</param>
	/// <returns>?????????? ?????</returns>
	[Intellisense(false)]
	public UserGroupCollection FindByServerSideInventory(bool serverSideInventory) 
	{
		// Compares against the derived ServerSideInventory value, so the result can change when
		// product or schema state changes, without any group being edited.
		if (Count == 0) return new UserGroupCollection();
		UserGroupCollection matches = new UserGroupCollection();
		foreach (UserGroup item in this)
			if (item.ServerSideInventory == serverSideInventory) matches.Add(item);
		return matches;
	}
}
	#endregion
}
