/*
 * Holds the settings of one cash register as a serializable entity: an Id that acts as its key, a
 * display name, two passwords, fifteen section names and three prompt texts. Every property except
 * the three prompts works the same way: it stores a new value only when it differs from the
 * current one, then calls a protected virtual hook. For the section names that hook rejects text
 * longer than 57 characters; for the other properties it is empty unless a subclass overrides it.
 * GetObjectData writes each non-null field under its camel-case name, and the private constructor
 * reads back whatever names are present. Both lists of keys must stay in step whenever a field is
 * added.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

using Alnotor.DataCollection;
using Alnotor.Collections;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// ClassInterfaceType.AutoDual exposes the public members to COM clients through a generated
	/// dual interface. The ProgId and Guid identify the class to those clients, so they must stay
	/// fixed once clients are registered against them.
	/// </summary>
	[ProgId("Alnotor.Warehouse.CashRegister")]
    [Guid("D33FD046-D933-4A5C-941B-4D0E5EF6E83C")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EntityType(EntityTypeCode.Entity)]
	[EntityBind("Alnotor.Warehouse.CashRegister")]
	[Summary("ККМ", "")]
	[LocalizedName("CashRegister", "")]
	public class CashRegister : ISerializable
	{
		/// <summary>
		/// Leaves every field at its declared value: null for all but the three prompt texts, which
		/// start with their default wording.
		/// </summary>
		public CashRegister()
		{
		}

        /// <summary>
        /// Returns a new empty list on each call. CashRegistersBook.GetAdvancedFilesToLoad merges
        /// the results from all registers, so a subclass that needs extra files overrides this and
        /// the book picks them up without further changes.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<string> GetAdvancedFilesToLoad()
        {
            return new System.Collections.Generic.List<string>();
        }

		/// <summary>
		/// Used by the serialization framework in place of the public constructor. Field
		/// initializers still run before this body, so the three prompt fields already hold their
		/// default texts before any entry is read.
		/// </summary>
		private CashRegister(SerializationInfo info, StreamingContext context)
		{
			// Entries are copied into a Hashtable so that each field can be looked up by name,
			// whatever order the writer used.
			Hashtable table = new Hashtable();

			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;
				table.Add(entry.Name, entry.Value);
			}

			// Each value passes through Convertion.Convert to string and is then cast with as,
			// which yields null instead of throwing when the result is not a string. Fields are
			// assigned directly, bypassing the setters, so neither the change hooks nor the
			// 57-character section check run for loaded data.
			if (table.Contains("id"))
				this.id = Alnotor.DataCollection.Convertion.Convert(table["id"], typeof(string)) as string;
			if (table.Contains("cashRegisterName"))
				this.cashRegisterName = Alnotor.DataCollection.Convertion.Convert(table["cashRegisterName"], typeof(string)) as string;
			if (table.Contains("adminPassword"))
				this.adminPassword = Alnotor.DataCollection.Convertion.Convert(table["adminPassword"], typeof(string)) as string;
			if (table.Contains("userPassword"))
				this.userPassword = Alnotor.DataCollection.Convertion.Convert(table["userPassword"], typeof(string)) as string;
			if (table.Contains("sectionName1"))
				this.sectionName1 = Alnotor.DataCollection.Convertion.Convert(table["sectionName1"], typeof(string)) as string;
			if (table.Contains("sectionName2"))
				this.sectionName2 = Alnotor.DataCollection.Convertion.Convert(table["sectionName2"], typeof(string)) as string;
			if (table.Contains("sectionName3"))
				this.sectionName3 = Alnotor.DataCollection.Convertion.Convert(table["sectionName3"], typeof(string)) as string;
			if (table.Contains("sectionName4"))
				this.sectionName4 = Alnotor.DataCollection.Convertion.Convert(table["sectionName4"], typeof(string)) as string;
			if (table.Contains("sectionName5"))
				this.sectionName5 = Alnotor.DataCollection.Convertion.Convert(table["sectionName5"], typeof(string)) as string;
			if (table.Contains("sectionName6"))
				this.sectionName6 = Alnotor.DataCollection.Convertion.Convert(table["sectionName6"], typeof(string)) as string;
			if (table.Contains("sectionName7"))
				this.sectionName7 = Alnotor.DataCollection.Convertion.Convert(table["sectionName7"], typeof(string)) as string;
			if (table.Contains("sectionName8"))
				this.sectionName8 = Alnotor.DataCollection.Convertion.Convert(table["sectionName8"], typeof(string)) as string;
			if (table.Contains("sectionName9"))
				this.sectionName9 = Alnotor.DataCollection.Convertion.Convert(table["sectionName9"], typeof(string)) as string;
			if (table.Contains("sectionName10"))
				this.sectionName10 = Alnotor.DataCollection.Convertion.Convert(table["sectionName10"], typeof(string)) as string;
			if (table.Contains("sectionName11"))
				this.sectionName11 = Alnotor.DataCollection.Convertion.Convert(table["sectionName11"], typeof(string)) as string;
			if (table.Contains("sectionName12"))
				this.sectionName12 = Alnotor.DataCollection.Convertion.Convert(table["sectionName12"], typeof(string)) as string;
			if (table.Contains("sectionName13"))
				this.sectionName13 = Alnotor.DataCollection.Convertion.Convert(table["sectionName13"], typeof(string)) as string;
			if (table.Contains("sectionName14"))
				this.sectionName14 = Alnotor.DataCollection.Convertion.Convert(table["sectionName14"], typeof(string)) as string;
			if (table.Contains("sectionName15"))
				this.sectionName15 = Alnotor.DataCollection.Convertion.Convert(table["sectionName15"], typeof(string)) as string;
			// A prompt key is missing only if that prompt was null when saved. In that case the
			// field keeps the default text from its initializer, so a null prompt comes back as
			// the default wording after a round trip.
			if (table.Contains("messageOpenShift24"))
				this.messageOpenShift24 = Alnotor.DataCollection.Convertion.Convert(table["messageOpenShift24"], typeof(string)) as string;
			if (table.Contains("messageOpenShift"))
				this.messageOpenShift = Alnotor.DataCollection.Convertion.Convert(table["messageOpenShift"], typeof(string)) as string;
			if (table.Contains("messageCloseShift"))
				this.messageCloseShift = Alnotor.DataCollection.Convertion.Convert(table["messageCloseShift"], typeof(string)) as string;
		}

		/// <summary>
		/// Backing field for the key that CashRegisterCollection.FindById searches and that its
		/// insert check compares.
		/// </summary>
		private string id;
		[LocalizedName("Id", "")]
		[Summary("Уникальный идентификатор ККМ.", "")]
		[Primary]
		public string Id 
		{
			get { return this.id; }
			set 
			{ 
				// String != compares contents ordinally, so assigning an equal string, or null
				// over null, skips both the store and the hook.
				if (id != value)
				{
					id = value;
					// Runs after the new value is stored, so an override reads the updated Id
					// through the property.
					OnIdChanged();
				}
			}
		}
		/// <summary>
		/// Empty extension point. A subclass can override it to react to a changed Id; throwing
		/// from it leaves the new value already stored.
		/// </summary>
		protected virtual void OnIdChanged()
		{
		}

		/// <summary>
		/// CashRegisterCollection.FindByCashRegisterName matches this field exactly and
		/// case-sensitively. Unlike Id, no uniqueness check is made on it.
		/// </summary>
		private string cashRegisterName;
		[LocalizedName("СashRegisterName", "")]
		[Summary("Имя ККМ.", "")]
		public string CashRegisterName 
		{
			get { return this.cashRegisterName; }
			set 
			{ 
				if (cashRegisterName != value)
				{
					cashRegisterName = value;
					// Called only after a real change, under the same rule as the Id setter.
					OnCashRegisterNameChanged();
				}
			}
		}
		protected virtual void OnCashRegisterNameChanged()
		{
		}

		/// <summary>
		/// The Editor attribute names its UITypeEditor by an assembly-qualified string, so the
		/// designer type is resolved by name only when a property grid edits the value. The same
		/// editor is attached to the user password and to every section name.
		/// </summary>
		private string adminPassword;
		[LocalizedName("AdminPassword", "")]
		[Summary("Пароль администратора ККМ", "")]
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", 
            typeof(System.Drawing.Design.UITypeEditor))]
        public string AdminPassword
		{
			get { return this.adminPassword; }
			set 
			{ 
				if (adminPassword != value)
				{
					adminPassword = value;
					// The hook is named without the Changed suffix used by Id and
					// CashRegisterName, but it is called in the same place: after a different
					// value has been stored.
					OnAdminPassword();
				}
			}
		}
		/// <summary>
		/// Empty extension point for a changed administrator password.
		/// </summary>
		protected virtual void OnAdminPassword()
		{
		}

		private string userPassword;
		[LocalizedName("UserPassword", "")]
		[Summary("Пароль пользователя ККМ", "")]
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design",
            typeof(System.Drawing.Design.UITypeEditor))]
        public string UserPassword
		{
			get { return this.userPassword; }
			set 
			{ 
				if (userPassword != value)
				{
					userPassword = value;
					OnUserPassword();
				}
			}
		}
		/// <summary>
		/// Empty extension point for a changed user password, called after the new value is stored.
		/// </summary>
		protected virtual void OnUserPassword()
		{
		}
		
		/// <summary>
		/// First of fifteen section names, numbered 1 to 15. Each has an identical setter and
		/// length hook, differing only in the field they touch.
		/// </summary>
		private string sectionName1;
		[LocalizedName("SectionName1", "")]
		[Summary("Название секции (отдела) №1, не более 57 символов", "")]
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", 
            typeof(System.Drawing.Design.UITypeEditor))]
        public string SectionName1
		{
			get { return this.sectionName1; }
			set 
			{ 
				// Because the comparison comes first, the length hook runs only on a real change,
				// and it runs after the field has been assigned.
				if (sectionName1 != value)
				{
					sectionName1 = value;
					OnSectionName1();
				}
			}
		}

		/// <summary>
		/// Checks the stored field rather than an incoming argument, so an override that skips
		/// base.OnSectionName1 also drops the limit. Null passes. Length counts UTF-16 chars: a
		/// 57-character name passes, while a 58-character one throws ArgumentException.
		/// </summary>
		protected virtual void OnSectionName1()
		{
			if (sectionName1 != null && sectionName1.Length > 57)
			{
				throw new ArgumentException("Строка названия секции не может быть больше 57 символов");
			}
		}

		private string sectionName2;
		[LocalizedName("SectionName2", "")]
		[Summary("Название секции (отдела) №2, не более 57 символов", "")]
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", 
            typeof(System.Drawing.Design.UITypeEditor))]
        public string SectionName2
		{
			get { return this.sectionName2; }
			set 
			{ 
				if (sectionName2 != value)
				{
					sectionName2 = value;
					OnSectionName2();
				}
			}
		}

		/// <summary>
		/// Same 57-character rule as OnSectionName1, applied to section 2.
		/// </summary>
		protected virtual void OnSectionName2()
		{
			if (sectionName2 != null && sectionName2.Length > 57)
			{
				throw new ArgumentException("Строка названия секции не может быть больше 57 символов");
			}
		}

		private string sectionName3;
		[LocalizedName("SectionName3", "")]
		[Summary("Название секции (отдела) №3, не более 57 символов", "")]
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", 
            typeof(System.Drawing.Design.UITypeEditor))]
        public string SectionName3
		{
			get { return this.sectionName3; }
			set 
			{ 
				if (sectionName3 != value)
				{
					sectionName3 = value;
					OnSectionName3();
				}
			}
		}
	
		/// <summary>
		/// Same rule for section 3. As with the others, the check is bypassed when the value
		/// arrives through the deserializing constructor.
		/// </summary>
		protected virtual void OnSectionName3()
		{
			if (sectionName3 != null && sectionName3.Length > 57)
			{
				throw new ArgumentException("Строка названия секции не может быть больше 57 символов");
			}
		}

		private string sectionName4;
		[LocalizedName("SectionName4", "")]
		[Summary("Название секции (отдела) №4, не более 57 символов", "")]
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", 
            typeof(System.Drawing.Design.UITypeEditor))]
        public string SectionName4
		{
			get { return this.sectionName4; }
			set 
			{ 
				if (sectionName4 != value)
				{
					sectionName4 = value;
					OnSectionName4();
				}
			}
		}
		
		/// <summary>
		/// Same rule for section 4.
		/// </summary>
		protected virtual void OnSectionName4()
		{
			if (sectionName4 != null && sectionName4.Length > 57)
			{
				throw new ArgumentException("Строка названия секции не может быть больше 57 символов");
			}
		}

		private string sectionName5;
		[LocalizedName("SectionName5", "")]
		[Summary("Название секции (отдела) №5, не более 57 символов", "")]
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", 
            typeof(System.Drawing.Design.UITypeEditor))]
        public string SectionName5
		{
			get { return this.sectionName5; }
			set 
			{ 
				if (sectionName5 != value)
				{
					sectionName5 = value;
					OnSectionName5();
				}
			}
		}

		/// <summary>
		/// Same rule for section 5. The message text is shared by all fifteen checks and does not
		/// name the section, so the caller must know which property it set.
		/// </summary>
		protected virtual void OnSectionName5()
		{
			if (sectionName5 != null && sectionName5.Length > 57)
			{
				throw new ArgumentException("Строка названия секции не может быть больше 57 символов");
			}
		}

		private string sectionName6;
		[LocalizedName("SectionName6", "")]
		[Summary("Название секции (отдела) №6, не более 57 символов", "")]
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", 
            typeof(System.Drawing.Design.UITypeEditor))]
        public string SectionName6
		{
			get { return this.sectionName6; }
			set 
			{ 
				if (sectionName6 != value)
				{
					sectionName6 = value;
					OnSectionName6();
				}
			}
		}

		/// <summary>
		/// Same rule for section 6.
		/// </summary>
		protected virtual void OnSectionName6()
		{
			if (sectionName6 != null && sectionName6.Length > 57)
			{
				throw new ArgumentException("Строка названия секции не может быть больше 57 символов");
			}
		}

		private string sectionName7;
		[LocalizedName("SectionName7", "")]
		[Summary("Название секции (отдела) №7, не более 57 символов", "")]
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", 
            typeof(System.Drawing.Design.UITypeEditor))]
        public string SectionName7
		{
			get { return this.sectionName7; }
			set 
			{ 
				if (sectionName7 != value)
				{
					sectionName7 = value;
					OnSectionName7();
				}
			}
		}

		/// <summary>
		/// Same rule for section 7.
		/// </summary>
		protected virtual void OnSectionName7()
		{
			if (sectionName7 != null && sectionName7.Length > 57)
			{
				throw new ArgumentException("Строка названия секции не может быть больше 57 символов");
			}
		}

		private string sectionName8;
		[LocalizedName("SectionName8", "")]
		[Summary("Название секции (отдела) №8, не более 57 символов", "")]
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", 
            typeof(System.Drawing.Design.UITypeEditor))]
        public string SectionName8
		{
			get { return this.sectionName8; }
			set 
			{ 
				if (sectionName8 != value)
				{
					sectionName8 = value;
					OnSectionName8();
				}
			}
		}

		/// <summary>
		/// Same rule for section 8.
		/// </summary>
		protected virtual void OnSectionName8()
		{
			if (sectionName8 != null && sectionName8.Length > 57)
			{
				throw new ArgumentException("Строка названия секции не может быть больше 57 символов");
			}
		}

		private string sectionName9;
		[LocalizedName("SectionName9", "")]
		[Summary("Название секции (отдела) №9, не более 57 символов", "")]
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", 
            typeof(System.Drawing.Design.UITypeEditor))]
        public string SectionName9
		{
			get { return this.sectionName9; }
			set 
			{ 
				if (sectionName9 != value)
				{
					sectionName9 = value;
					OnSectionName9();
				}
			}
		}

		/// <summary>
		/// Same rule for section 9.
		/// </summary>
		protected virtual void OnSectionName9()
		{
			if (sectionName9 != null && sectionName9.Length > 57)
			{
				throw new ArgumentException("Строка названия секции не может быть больше 57 символов");
			}
		}

		private string sectionName10;
		[LocalizedName("SectionName10", "")]
		[Summary("Название секции (отдела) №10, не более 57 символов", "")]
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", 
            typeof(System.Drawing.Design.UITypeEditor))]
        public string SectionName10
		{
			get { return this.sectionName10; }
			set 
			{ 
				if (sectionName10 != value)
				{
					sectionName10 = value;
					OnSectionName10();
				}
			}
		}

		/// <summary>
		/// Same rule for section 10.
		/// </summary>
		protected virtual void OnSectionName10()
		{
			if (sectionName10 != null && sectionName10.Length > 57)
			{
				throw new ArgumentException("Строка названия секции не может быть больше 57 символов");
			}
		}

		private string sectionName11;
		[LocalizedName("SectionName11", "")]
		[Summary("Название секции (отдела) №11, не более 57 символов", "")]
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", 
            typeof(System.Drawing.Design.UITypeEditor))]
        public string SectionName11
		{
			get { return this.sectionName11; }
			set 
			{ 
				if (sectionName11 != value)
				{
					sectionName11 = value;
					OnSectionName11();
				}
			}
		}

		/// <summary>
		/// Same rule for section 11.
		/// </summary>
		protected virtual void OnSectionName11()
		{
			if (sectionName11 != null && sectionName11.Length > 57)
			{
				throw new ArgumentException("Строка названия секции не может быть больше 57 символов");
			}
		}

		private string sectionName12;
		[LocalizedName("SectionName12", "")]
		[Summary("Название секции (отдела) №12, не более 57 символов", "")]
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", 
            typeof(System.Drawing.Design.UITypeEditor))]
        public string SectionName12
		{
			get { return this.sectionName12; }
			set 
			{ 
				if (sectionName12 != value)
				{
					sectionName12 = value;
					OnSectionName12();
				}
			}
		}

		/// <summary>
		/// Same rule for section 12.
		/// </summary>
		protected virtual void OnSectionName12()
		{
			if (sectionName12 != null && sectionName12.Length > 57)
			{
				throw new ArgumentException("Строка названия секции не может быть больше 57 символов");
			}
		}

		private string sectionName13;
		[LocalizedName("SectionName13", "")]
		[Summary("Название секции (отдела) №13, не более 57 символов", "")]
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", 
            typeof(System.Drawing.Design.UITypeEditor))]
        public string SectionName13
		{
			get { return this.sectionName13; }
			set 
			{ 
				if (sectionName13 != value)
				{
					sectionName13 = value;
					OnSectionName13();
				}
			}
		}

		/// <summary>
		/// Same rule for section 13.
		/// </summary>
		protected virtual void OnSectionName13()
		{
			if (sectionName13 != null && sectionName13.Length > 57)
			{
				throw new ArgumentException("Строка названия секции не может быть больше 57 символов");
			}
		}

		private string sectionName14;
		[LocalizedName("SectionName14", "")]
		[Summary("Название секции (отдела) №14, не более 57 символов", "")]
		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design",
			typeof(System.Drawing.Design.UITypeEditor))]
		public string SectionName14
		{
			get { return this.sectionName14; }
			set
			{
				if (sectionName14 != value)
				{
					sectionName14 = value;
					OnSectionName14();
				}
			}
		}

		/// <summary>
		/// Same rule for section 14.
		/// </summary>
		protected virtual void OnSectionName14()
		{
			if (sectionName14 != null && sectionName14.Length > 57)
			{
				throw new ArgumentException("Строка названия секции не может быть больше 57 символов");
			}
		}

		private string sectionName15;
		[LocalizedName("SectionName15", "")]
		[Summary("Название секции (отдела) №15, не более 57 символов", "")]
		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design",
			typeof(System.Drawing.Design.UITypeEditor))]
		public string SectionName15
		{
			get { return this.sectionName15; }
			set
			{
				if (sectionName15 != value)
				{
					sectionName15 = value;
					OnSectionName15();
				}
			}
		}

		/// <summary>
		/// Last of the fifteen checks. A sixteenth section would need its own field, property,
		/// hook, constructor branch and GetObjectData entry.
		/// </summary>
		protected virtual void OnSectionName15()
		{
			if (sectionName15 != null && sectionName15.Length > 57)
			{
				throw new ArgumentException("Строка названия секции не может быть больше 57 символов");
			}
		}

		/// <summary>
		/// Default prompt text comes from the field initializer. The three prompt properties store
		/// any value, null included, with no comparison, hook or length check.
		/// </summary>
		private string messageOpenShift24 = "Открытая смена превысила 24 часа. Закрыть смену?";
		public string MessageOpenShift24
		{
			set { this.messageOpenShift24 = value; }
			get { return this.messageOpenShift24; }
		}

		/// <summary>
		/// Default text for the prompt shown when the shift is closed; it follows the same
		/// serialization path as the other prompts.
		/// </summary>
		private string messageOpenShift = "Смена закрыта. Открыть смену?";
		public string MessageOpenShift
		{
			set { this.messageOpenShift = value; }
			get { return this.messageOpenShift; }
		}

		/// <summary>
		/// Default text for the close-shift prompt; like the other two, it is written on save while
		/// it is non-null.
		/// </summary>
		private string messageCloseShift = "Закрыть смену?";
		public string MessageCloseShift
		{
			set { this.messageCloseShift = value; }
			get { return this.messageCloseShift; }
		}

		#region ISerializable Members

		/// <summary>
		/// Null fields are skipped, and the deserializing constructor then leaves them at their
		/// defaults because the key is absent.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
            // Keys must match the names the private constructor looks for, character for
            // character. A mismatched key is ignored on load, leaving that field at its initial
            // value.
            if (id != null)
                info.AddValue("id", id);
            if (cashRegisterName != null)
                info.AddValue("cashRegisterName", cashRegisterName);
            if (adminPassword != null)
                info.AddValue("adminPassword", adminPassword);
            if (userPassword != null)
                info.AddValue("userPassword", userPassword);
            if (sectionName1 != null)
                info.AddValue("sectionName1", sectionName1);
            if (sectionName2 != null)
                info.AddValue("sectionName2", sectionName2);
            if (sectionName3 != null)
                info.AddValue("sectionName3", sectionName3);
            if (sectionName4 != null)
                info.AddValue("sectionName4", sectionName4);
            if (sectionName5 != null)
                info.AddValue("sectionName5", sectionName5);
            if (sectionName6 != null)
                info.AddValue("sectionName6", sectionName6);
            if (sectionName7 != null)
                info.AddValue("sectionName7", sectionName7);
            if (sectionName8 != null)
                info.AddValue("sectionName8", sectionName8);
            if (sectionName9 != null)
                info.AddValue("sectionName9", sectionName9);
            if (sectionName10 != null)
                info.AddValue("sectionName10", sectionName10);
            if (sectionName11 != null)
                info.AddValue("sectionName11", sectionName11);
            if (sectionName12 != null)
                info.AddValue("sectionName12", sectionName12);
            if (sectionName13 != null)
                info.AddValue("sectionName13", sectionName13);
            if (sectionName14 != null)
                info.AddValue("sectionName14", sectionName14);
            if (sectionName15 != null)
                info.AddValue("sectionName15", sectionName15);
            // Prompts are written even while they still hold their defaults, so saved data keeps
            // the wording that was current when it was written.
            if (messageOpenShift24 != null)
                info.AddValue("messageOpenShift24", messageOpenShift24);
            if (messageOpenShift != null)
                info.AddValue("messageOpenShift", messageOpenShift);
            if (messageCloseShift != null)
                info.AddValue("messageCloseShift", messageCloseShift);
		}

		#endregion

	}

}
