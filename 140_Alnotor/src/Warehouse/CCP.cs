/*
 * Defines a cash register entity, a typed collection of them, and a static book that holds one
 * shared collection and loads or saves it through a serialization reader. CashRegister keeps an
 * Id, a name, two passwords, fifteen section names limited to 57 characters, three prompt messages
 * and a default tax system, and most of its setters call a protected virtual hook on change.
 * CashRegisterCollection accepts only CashRegister instances, refuses the same instance twice or a
 * second entry with an equal Id, and forbids replacing an item by index. CashRegistersBook keeps
 * the collection, a version string and the reader in static fields. Persist and Update go through
 * that reader, and Deinitialize resets all three fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Alnotor.DataCollection;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Alnotor.DataCollection.DataAccess;
using Alnotor.DataCollection.Xml;
using System.Collections;
using Alnotor.Warehouse.Compact;
using TaxationSystemEnumTypeCCP = TaxationSystemEnumType;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Settings entity for one cash register. Each string property calls its OnX hook only when the
	/// new value differs from the stored one by ordinal string equality, so assigning the same
	/// value twice runs the hook once.
	/// </summary>
	[Guid("D33FD046-D933-4A5C-941B-4D0E5EF6E83C")]
	[EntityType(EntityTypeCode.Document)]
	[EntityBind("Alnotor.Warehouse.CashRegister")]
	[LocalizedName("CashRegister")]
	public class CashRegister :ICashRegister
	{
		/// <summary>
		/// Leaves every field at its initializer: the strings are null, the three messages come
		/// from LR.Get, and the tax system holds the enum's zero value.
		/// </summary>
		public CashRegister()
		{
		}


		#region Serialization
		
		#region Serialization constructor
		
		/// <summary>
		/// Restores only id and cashRegisterName. Passwords, section names and the tax system keep
		/// their initial values, and the message fields still get their LR.Get text, because field
		/// initializers run before every constructor body. Entries are first copied into a
		/// Hashtable so each key can be tested with Contains, and a missing key leaves its field
		/// null.
		/// </summary>
		private CashRegister(SerializationInfo info, StreamingContext context)
		{
			Hashtable table = new Hashtable();
			SerializationInfoEnumerator e = info.GetEnumerator();
			while(e.MoveNext())
			{
				 table.Add(e.Name, e.Value);
			}
			if(table.Contains("id"))
			{
				// Assigns the field directly, so OnIdChanged is not raised during deserialization.
				// The as-cast yields null if the conversion returns anything other than a String.
				this.id = Convertion.Convert(table["id"], typeof(String)) as String;
			}
			if(table.Contains("cashRegisterName"))
			{
				this.cashRegisterName = Convertion.Convert(table["cashRegisterName"], typeof(String)) as String;
			}
		}
	
		#endregion	//Serialization constructor
		
		#endregion	//Serialization

		#region Fields
		private String id = null;
		private String cashRegisterName = null;
		private String adminPassword = null;
		private String userPassword = null;
		private String sectionName1 = null;
		private String sectionName2 = null;
		private String sectionName3 = null;
		private String sectionName4 = null;
		private String sectionName5 = null;
		private String sectionName6 = null;
		private String sectionName7 = null;
		private String sectionName8 = null;
		private String sectionName9 = null;
		private String sectionName10 = null;
		private String sectionName11 = null;
		private String sectionName12 = null;
		private String sectionName13 = null;
		private String sectionName14 = null;
		private String sectionName15 = null;
		/// <summary>
		/// Has no initializer, so it holds the enum's zero value until DefaultTaxSystem is set.
		/// </summary>
		private TaxationSystemEnumTypeCCP _defaultTaxSystem;

		/// <summary>
		/// Prompt texts are fetched through LR.Get once per instance at construction. The public
		/// setters further down replace them with any string, null included, and no hook runs when
		/// they do.
		/// </summary>
		private string messageOpenShift24 = LR.Get("The open shift exceeded 24 hours. Close your shift?");
		private string messageOpenShift = LR.Get("The shift is closed. Open a shift?");
		private string messageCloseShift = LR.Get("Close your shift?");
		#endregion
		
		#region Properties
		
		#region Id Property
		
		///<summary>Уникальный идентификатор ККМ.</summary>
		[LocalizedName("Id")]
		[Summary("Уникальный идентификатор ККМ.")]
		[Primary]
		public String Id
		{
			get
			{
				return this.id;
			}
			set
			{
				// Setting null over null, or the same text again, does nothing, so OnIdChanged
				// runs only on a real change.
				if(this.id!=value)
				{
					this.id = value;
					this.OnIdChanged();
				}
			}
		}
		
		/// <summary>
		/// Empty hook for subclasses; it runs after the new Id is stored. CashRegisterCollection
		/// checks for duplicate Ids only at insertion, so changing the Id of an item already in a
		/// collection is not checked there.
		/// </summary>
		protected virtual void OnIdChanged()
		{
		}
	
		#endregion	//Id Property
	
		#region CashRegisterName Property
	
		[LocalizedName("CashRegisterName")]
		public String CashRegisterName
		{
			get
			{
				return this.cashRegisterName;
			}
			set
			{
				if(this.cashRegisterName!=value)
				{
					this.cashRegisterName = value;
					this.OnCashRegisterNameChanged();
				}
			}
		}
		
		protected virtual void OnCashRegisterNameChanged()
		{
		}
	
		#endregion	//CashRegisterName Property
	
		#region AdminPassword Property
		
		///<summary>Пароль администратора ККМ</summary>
		[LocalizedName("AdminPassword")]
		[Summary("Пароль администратора ККМ")]
		public String AdminPassword
		{
			get
			{
				return this.adminPassword;
			}
			set
			{
				// Same change test as Id; the hook runs after the new password is stored.
				if(this.adminPassword!=value)
				{
					this.adminPassword = value;
					this.OnAdminPassword();
				}
			}
		}
		
		protected virtual void OnAdminPassword()
		{
		}
	
		#endregion	//AdminPassword Property
	
		#region UserPassword Property
		
		///<summary>Пароль пользователя ККМ</summary>
		[LocalizedName("UserPassword")]
		[Summary("Пароль пользователя ККМ")]
		public String UserPassword
		{
			get
			{
				return this.userPassword;
			}
			set
			{
				if(this.userPassword!=value)
				{
					this.userPassword = value;
					this.OnUserPassword();
				}
			}
		}
		
		protected virtual void OnUserPassword()
		{
		}
	
		#endregion	//UserPassword Property

		#region SectionName1 Property
		///<summary>Название секции (отдела) №1, не более 57 символов</summary>
		[LocalizedName("SectionName1")]
		[Summary("Название секции (отдела) №1, не более 57 символов")]
		public String SectionName1
		{
			get
			{
				return this.sectionName1;
			}
			set
			{
				// The hook, and with it the length check, runs only when the value actually
				// changes.
				if(this.sectionName1!=value)
				{
					this.sectionName1 = value;
					this.OnSectionName1();
				}
			}
		}

		/// <summary>
		/// Null passes, a name of exactly 57 characters passes, and one of 58 throws
		/// ArgumentException. A subclass that overrides this hook drops the check unless it calls
		/// the base method.
		/// </summary>
		protected virtual void OnSectionName1()
		{
			if(this.sectionName1 != null && this.sectionName1.Length > 57)
				throw new ArgumentException(LR.Get("The section name string must not exceed 57 characters"));

		}
		#endregion	//SectionName1 Property
		#region SectionName2 Property
		///<summary>Название секции (отдела) №2, не более 57 символов</summary>
		[LocalizedName("SectionName2")]
		[Summary("Название секции (отдела) №2, не более 57 символов")]
		public String SectionName2
		{
			get
			{
				return this.sectionName2;
			}
			set
			{
				if(this.sectionName2!=value)
				{
					this.sectionName2 = value;
					this.OnSectionName2();
				}
			}
		}

		/// <summary>
		/// Same 57-character rule as section 1, applied to section 2. Each of the fifteen section
		/// hooks checks only its own field.
		/// </summary>
		protected virtual void OnSectionName2()
		{
			if(this.sectionName2 != null && this.sectionName2.Length > 57)
				throw new ArgumentException(LR.Get("The section name string must not exceed 57 characters"));

		}
		#endregion	//SectionName2 Property
		#region SectionName3 Property
		///<summary>Название секции (отдела) №3, не более 57 символов</summary>
		[LocalizedName("SectionName3")]
		[Summary("Название секции (отдела) №3, не более 57 символов")]
		public String SectionName3
		{
			get
			{
				return this.sectionName3;
			}
			set
			{
				if(this.sectionName3!=value)
				{
					this.sectionName3 = value;
					this.OnSectionName3();
				}
			}
		}

		protected virtual void OnSectionName3()
		{
			if(this.sectionName3 != null && this.sectionName3.Length > 57)
				throw new ArgumentException(LR.Get("The section name string must not exceed 57 characters"));

		}
		#endregion	//SectionName3 Property
		#region SectionName4 Property
		///<summary>Название секции (отдела) №4, не более 57 символов</summary>
		[LocalizedName("SectionName4")]
		[Summary("Название секции (отдела) №4, не более 57 символов")]
		public String SectionName4
		{
			get
			{
				return this.sectionName4;
			}
			set
			{
				if(this.sectionName4!=value)
				{
					this.sectionName4 = value;
					this.OnSectionName4();
				}
			}
		}

		protected virtual void OnSectionName4()
		{
			if(this.sectionName4 != null && this.sectionName4.Length > 57)
				throw new ArgumentException(LR.Get("The section name string must not exceed 57 characters"));

		}
		#endregion	//SectionName4 Property
		#region SectionName5 Property
		///<summary>Название секции (отдела) №5, не более 57 символов</summary>
		[LocalizedName("SectionName5")]
		[Summary("Название секции (отдела) №5, не более 57 символов")]
		public String SectionName5
		{
			get
			{
				return this.sectionName5;
			}
			set
			{
				if(this.sectionName5!=value)
				{
					this.sectionName5 = value;
					this.OnSectionName5();
				}
			}
		}

		protected virtual void OnSectionName5()
		{
			if(this.sectionName5 != null && this.sectionName5.Length > 57)
				throw new ArgumentException(LR.Get("The section name string must not exceed 57 characters"));

		}
		#endregion	//SectionName5 Property
		#region SectionName6 Property
		///<summary>Название секции (отдела) №6, не более 57 символов</summary>
		[LocalizedName("SectionName6")]
		[Summary("Название секции (отдела) №6, не более 57 символов")]
		public String SectionName6
		{
			get
			{
				return this.sectionName6;
			}
			set
			{
				if(this.sectionName6!=value)
				{
					this.sectionName6 = value;
					this.OnSectionName6();
				}
			}
		}

		protected virtual void OnSectionName6()
		{
			if(this.sectionName6 != null && this.sectionName6.Length > 57)
				throw new ArgumentException(LR.Get("The section name string must not exceed 57 characters"));

		}
		#endregion	//SectionName6 Property
		#region SectionName7 Property
		///<summary>Название секции (отдела) №7, не более 57 символов</summary>
		[LocalizedName("SectionName7")]
		[Summary("Название секции (отдела) №7, не более 57 символов")]
		public String SectionName7
		{
			get
			{
				return this.sectionName7;
			}
			set
			{
				if(this.sectionName7!=value)
				{
					this.sectionName7 = value;
					this.OnSectionName7();
				}
			}
		}

		protected virtual void OnSectionName7()
		{
			if(this.sectionName7 != null && this.sectionName7.Length > 57)
				throw new ArgumentException(LR.Get("The section name string must not exceed 57 characters"));

		}
		#endregion	//SectionName7 Property
		#region SectionName8 Property
		///<summary>Название секции (отдела) №8, не более 57 символов</summary>
		[LocalizedName("SectionName8")]
		[Summary("Название секции (отдела) №8, не более 57 символов")]
		public String SectionName8
		{
			get
			{
				return this.sectionName8;
			}
			set
			{
				if(this.sectionName8!=value)
				{
					this.sectionName8 = value;
					this.OnSectionName8();
				}
			}
		}

		protected virtual void OnSectionName8()
		{
			if(this.sectionName8 != null && this.sectionName8.Length > 57)
				throw new ArgumentException(LR.Get("The section name string must not exceed 57 characters"));

		}
		#endregion	//SectionName8 Property
		#region SectionName9 Property
		///<summary>Название секции (отдела) №9, не более 57 символов</summary>
		[LocalizedName("SectionName9")]
		[Summary("Название секции (отдела) №9, не более 57 символов")]
		public String SectionName9
		{
			get
			{
				return this.sectionName9;
			}
			set
			{
				if(this.sectionName9!=value)
				{
					this.sectionName9 = value;
					this.OnSectionName9();
				}
			}
		}

		protected virtual void OnSectionName9()
		{
			if(this.sectionName9 != null && this.sectionName9.Length > 57)
				throw new ArgumentException(LR.Get("The section name string must not exceed 57 characters"));

		}
		#endregion	//SectionName9 Property
		#region SectionName10 Property
		///<summary>Название секции (отдела) №10, не более 57 символов</summary>
		[LocalizedName("SectionName10")]
		[Summary("Название секции (отдела) №10, не более 57 символов")]
		public String SectionName10
		{
			get
			{
				return this.sectionName10;
			}
			set
			{
				if(this.sectionName10!=value)
				{
					this.sectionName10 = value;
					this.OnSectionName10();
				}
			}
		}

		protected virtual void OnSectionName10()
		{
			if(this.sectionName10 != null && this.sectionName10.Length > 57)
				throw new ArgumentException(LR.Get("The section name string must not exceed 57 characters"));

		}
		#endregion	//SectionName10 Property
		#region SectionName11 Property
		///<summary>Название секции (отдела) №11, не более 57 символов</summary>
		[LocalizedName("SectionName11")]
		[Summary("Название секции (отдела) №11, не более 57 символов")]
		public String SectionName11
		{
			get
			{
				return this.sectionName11;
			}
			set
			{
				if(this.sectionName11!=value)
				{
					this.sectionName11 = value;
					this.OnSectionName11();
				}
			}
		}

		protected virtual void OnSectionName11()
		{
			if(this.sectionName11 != null && this.sectionName11.Length > 57)
				throw new ArgumentException(LR.Get("The section name string must not exceed 57 characters"));

		}
		#endregion	//SectionName11 Property
		#region SectionName12 Property
		///<summary>Название секции (отдела) №12, не более 57 символов</summary>
		[LocalizedName("SectionName12")]
		[Summary("Название секции (отдела) №12, не более 57 символов")]
		public String SectionName12
		{
			get
			{
				return this.sectionName12;
			}
			set
			{
				if(this.sectionName12!=value)
				{
					this.sectionName12 = value;
					this.OnSectionName12();
				}
			}
		}

		protected virtual void OnSectionName12()
		{
			if(this.sectionName12 != null && this.sectionName12.Length > 57)
				throw new ArgumentException(LR.Get("The section name string must not exceed 57 characters"));

		}
		#endregion	//SectionName12 Property
		#region SectionName13 Property
		///<summary>Название секции (отдела) №13, не более 57 символов</summary>
		[LocalizedName("SectionName13")]
		[Summary("Название секции (отдела) №13, не более 57 символов")]
		public String SectionName13
		{
			get
			{
				return this.sectionName13;
			}
			set
			{
				if(this.sectionName13!=value)
				{
					this.sectionName13 = value;
					this.OnSectionName13();
				}
			}
		}

		protected virtual void OnSectionName13()
		{
			if(this.sectionName13 != null && this.sectionName13.Length > 57)
				throw new ArgumentException(LR.Get("The section name string must not exceed 57 characters"));

		}
		#endregion	//SectionName13 Property
		#region SectionName14 Property
		///<summary>Название секции (отдела) №14, не более 57 символов</summary>
		[LocalizedName("SectionName14")]
		[Summary("Название секции (отдела) №14, не более 57 символов")]
		public String SectionName14
		{
			get
			{
				return this.sectionName14;
			}
			set
			{
				if(this.sectionName14!=value)
				{
					this.sectionName14 = value;
					this.OnSectionName14();
				}
			}
		}

		protected virtual void OnSectionName14()
		{
			if(this.sectionName14 != null && this.sectionName14.Length > 57)
				throw new ArgumentException(LR.Get("The section name string must not exceed 57 characters"));

		}
		#endregion	//SectionName14 Property
		#region SectionName15 Property
		///<summary>Название секции (отдела) №15, не более 57 символов</summary>
		[LocalizedName("SectionName15")]
		[Summary("Название секции (отдела) №15, не более 57 символов")]
		public String SectionName15
		{
			get
			{
				return this.sectionName15;
			}
			set
			{
				if(this.sectionName15!=value)
				{
					this.sectionName15 = value;
					this.OnSectionName15();
				}
			}
		}

		/// <summary>
		/// The last of the fifteen section hooks, with the same null-passes, 57-allowed, 58-throws
		/// rule.
		/// </summary>
		protected virtual void OnSectionName15()
		{
			if(this.sectionName15 != null && this.sectionName15.Length > 57)
				throw new ArgumentException(LR.Get("The section name string must not exceed 57 characters"));

		}
		#endregion	//SectionName15 Property

		/// <summary>
		/// The message properties and DefaultTaxSystem have no change hooks and no validation, so
		/// subclasses are not told when these values are replaced.
		/// </summary>
		public string MessageOpenShift24
		{ 
			get { return this.messageOpenShift24; }
			set { this.messageOpenShift24 = value; }
		}
		public string MessageOpenShift
		{
			get { return this.messageOpenShift; }
			set { this.messageOpenShift = value; }
		}
		public string MessageCloseShift
		{
			get { return this.messageCloseShift; }
			set { this.messageCloseShift= value; }
		}
		public TaxationSystemEnumTypeCCP DefaultTaxSystem
		{
			get
			{
				return this._defaultTaxSystem;
			}
			set
			{
				this._defaultTaxSystem = value;
			}
		}
		#endregion	//Properties
		/// <summary>
		/// The base versions return empty text; both are virtual, so a subclass can supply header
		/// and footer text.
		/// </summary>
		public virtual String GetHeaderText()
		{
			return "";
		}
		public virtual String GetFooterText()
		{
			return "";
		}
		/// <summary>
		/// Returns Id unchanged, so it yields null for a register whose Id was never set.
		/// </summary>
		public override string ToString()
		{
			return this.Id;
		}

		/// <summary>
		/// Returns null in this class, so a caller gets a null result unless a subclass overrides
		/// this method.
		/// </summary>
		public virtual Alnotor.Warehouse.Compact.CashRegister CreateCashRegister()
		{
			return null;
		}
	}
	
	/// <summary>
	/// Strongly typed list of CashRegister built on CollectionBase. CollectionBase calls OnValidate
	/// before inserts, removals and sets, and calls OnInsert before inserts. That means the checks
	/// below apply to Add and to anything else that goes through List.
	/// </summary>
	[EntityType(EntityTypeCode.Collection)]
	[LocalizedName("CashRegister[]")]
	public class CashRegisterCollection: CollectionBase
	{
		public CashRegisterCollection()
		{
		}

		/// <summary>
		/// Checks every element's type before copying any of them, so one bad element throws and
		/// leaves the collection empty. AddRange on InnerList does not go through OnInsert, so
		/// repeated instances or repeated Ids inside the given collection are not rejected here.
		/// </summary>
		public CashRegisterCollection(ICollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");

			foreach (object o in collection)
				OnValidate(o);

			this.InnerList.AddRange(collection);
		}

		#region Serialization

		#region Serialization constructor

		/// <summary>
		/// Reads the stored item array, then uses reflection to replace CollectionBase's private
		/// list field with a new ArrayList over that array. OnValidate and OnInsert do not run for
		/// these items. If the stored _items value is not an Array, the as-cast gives null and the
		/// ArrayList constructor throws ArgumentNullException.
		/// </summary>
		private CashRegisterCollection(SerializationInfo info, StreamingContext context)
		{
			Array items = info.GetValue("_items", typeof(object)) as Array;
			int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

			typeof(CollectionBase).GetField("list", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(this, new ArrayList(items));
		}

		#endregion

		#endregion

		protected override void OnValidate(object element)
		{
			// IsAssignableFrom admits CashRegister and any subclass of it. Null and other types
			// throw, and the message names the rejected element.
			if (element == null || !typeof(CashRegister).IsAssignableFrom(element.GetType()))
				throw new ArgumentException(this.GetType().ToString() + " cannot contain '" + (element == null ? "<null>" : element.ToString()) + "'. It can only contain objects of " + typeof(CashRegister).FullName + " type");

			base.OnValidate(element);
		}

		protected override void OnInsert(int index, object value)
		{
			// Contains uses Equals, which CashRegister does not override, so this catches the same
			// instance being added twice.
			if (this.List.Contains(value))
				throw new ArgumentException(this.GetType().ToString() + " cannot contain dublicates.");

			CashRegister cashRegister = (value as CashRegister);

			// A different instance with an equal Id is also refused, compared by ordinal string
			// equality. A null Id matches an existing item whose Id is null.
			if (this.FindById(cashRegister.Id) != null)
				throw new ArgumentException("CashRegisterCollection already contains element with Id = " + cashRegister.Id.ToString() + ".");

			base.OnInsert(index, value);
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
			// Replacing an item by index always throws. The indexer has no setter either, so to
			// replace an item, remove it and then add the new one.
			throw new NotSupportedException();
		}

		public int Add(CashRegister cashRegister)
		{
			// Goes through List rather than InnerList, so OnValidate and OnInsert run; returns the
			// index of the new item.
			return this.List.Add(cashRegister);
		}

		public int IndexOf(CashRegister cashRegister)
		{
			return this.List.IndexOf(cashRegister);
		}

		public bool Contains(CashRegister cashRegister)
		{
			return this.List.Contains(cashRegister);
		}

		public void Remove(CashRegister cashRegister)
		{
			// A null argument is rejected by OnValidate before any removal happens.
			this.List.Remove(cashRegister);
		}

		#region Indexer

		public CashRegister this[int index]
		{
			get
			{
				// Items added through Add or the ICollection constructor are all CashRegister, so
				// the cast succeeds for them. An out-of-range index throws
				// ArgumentOutOfRangeException.
				return this.List[index] as CashRegister;
			}
		}

		#endregion

		/// <summary>
		/// Linear scan that returns the first item whose Id equals id by ordinal comparison, or
		/// null if none does. The empty check only skips the loop.
		/// </summary>
		public CashRegister FindById(String id)
		{
			if (this.Count == 0)
				return null;

			foreach (CashRegister cashRegister in this)
			{
				if (cashRegister.Id == id)
					return cashRegister;
			}

			return null;
		}

		/// <summary>
		/// Finds the first item with the given Id, or null, and always passes that result, null
		/// included, to cr.IsAllowSettings. The item is returned only if that call returns true. cr
		/// must be non-null whenever the collection has items.
		/// </summary>
		public CashRegister FindByIdAndCR(String id, Alnotor.Warehouse.Compact.CashRegister cr)
		{
			if (this.Count == 0)
				return null;
			CashRegister rval = null;
			foreach (CashRegister cashRegister in this)
			{
				if (cashRegister.Id == id)
				{
					rval = cashRegister;
					break;
				}
			}

			if (cr.IsAllowSettings(rval))
				return rval;
			return null;

		}
		/// <summary>
		/// Always returns a new collection, empty when nothing matches and never null. For example,
		/// registers named A, B and A give a two-item result in their original order. Matching is
		/// exact and ordinal, so a null name matches registers whose name is null.
		/// </summary>
		public CashRegisterCollection FindByCashRegisterName(String cashRegisterName)
		{
			CashRegisterCollection rval = new CashRegisterCollection();
			if (this.Count == 0)
				return rval;

			foreach (CashRegister cashRegister in this)
			{
				// rval.Add goes through OnInsert, so the result keeps the same type and
				// duplicate-Id checks as any other collection.
				if (cashRegister.CashRegisterName == cashRegisterName)
					rval.Add(cashRegister);
			}

			return rval;
		}

	}
	

	
	#region class CashRegistersBook
	
	/// <summary>
	/// All state is static and shared across the process: the reader, the collection and the
	/// version. Update and Persist pass the type itself to the reader, under the same entity key
	/// that is used to obtain the reader.
	/// </summary>
	[Guid("FE539843-261F-4AC0-A25E-2EF281690D77")]
	[EntityType(EntityTypeCode.Singleton)]
	[EntityBind("Alnotor.Warehouse.CashRegistersBook")]
	[Summary("Справочник ККМ, зарегистрированных в системе")]
	public class CashRegistersBook
	{
	#region Fields
		/// <summary>
		/// NonSerialized marks the reader as excluded from serialization, unlike the collection and
		/// the version.
		/// </summary>
		[NonSerialized]
		private static ISerializationReader dataReader = null;
		private static CashRegisterCollection cashRegisters = new CashRegisterCollection();
		static string version = "";
	#endregion	//Fields
	
		#region Properties
				private static ISerializationReader DataReader
		{
			get
			{
				// Builds a reader on first use, and again whenever PathConfiguration.DocumentsPath
				// differs from the current reader's DocumentsRoot. The cast assumes the reader is
				// an XmlSerializationReader and throws InvalidCastException if it is not. The
				// assembly is registered before GetReader and is added only when it is not already
				// listed.
				if (dataReader == null || ((XmlSerializationReader)dataReader).DocumentsRoot != PathConfiguration.DocumentsPath)
				{
					if (!SerializationContext.RegisteredAssemblies.Contains(typeof(CashRegistersBook).Assembly))
						SerializationContext.RegisteredAssemblies.Add(typeof(CashRegistersBook).Assembly);
					dataReader = SerializationContext.GetReader("Alnotor.Warehouse.CashRegistersBook");
				}

				return dataReader;
			}
		}
	
		/// <summary>
		/// Resets all three statics, and the next DataReader access creates a new reader. A
		/// reference to the old CashRegisters collection kept elsewhere still points at the
		/// replaced instance.
		/// </summary>
		public static void Deinitialize()
		{
			dataReader = null;
			cashRegisters = new CashRegisterCollection();
			version = "";
		}
	
	
		public static void Persist()
		{
			// Locking on DataReader makes sure the reader exists before the dataReader field is
			// used inside the lock. The lock object is the reader instance itself, so Persist and
			// Update exclude each other only while the same reader is in use.
			lock (DataReader)
			{
				dataReader.WriteSingletonData("Alnotor.Warehouse.CashRegistersBook", typeof(CashRegistersBook));
			}
		}
	
		public static void Update()
		{
			lock (DataReader)
			{
				// Reads the singleton data for this key into the CashRegistersBook type, under the
				// same lock as Persist.
				DataReader.ReadSingletonData("Alnotor.Warehouse.CashRegistersBook", typeof(CashRegistersBook));
			}
		}
	
	
		///<summary>Коллекция ККМ, доступных для печати.</summary>
		[LocalizedName("CashRegisters")]
		[Summary("Коллекция ККМ, доступных для печати.")]
		[DefaultValue("code: new Alnotor.Warehouse.CashRegisterCollection()")]
		public static CashRegisterCollection CashRegisters
		{
			// Returns the current shared instance. Deinitialize swaps it for a new one, so a
			// reference kept across that call points at the replaced collection.
			get
			{
				return cashRegisters;
			}
		}
		public static String Version
		{
			get
			{
				return version;
			}
			// Deinitialize resets this value to an empty string.
			set
			{
				version = value;
			}
		}

	#endregion	//Properties
	}
	
	#endregion	//class CashRegistersBook
}
