/*
 * Base step of an action script run on a mobile terminal, plus a collection of such steps. Action
 * holds the fields shared by every step: id, name, next direction, indent, breakpoint and an
 * optional comment. It reads and writes these as XML attributes through the serialization schema
 * and formatter. Indentation can be nested: FullIndent adds the indents of all enclosing groups.
 * ActionCollection adds binary serialization and searches by name or by the header and cancel
 * texts of visual steps.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using Alnotor.Collections;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

using Alnotor.Execution;
using Alnotor.Warehouse.Compact;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	[Guid("b5857bd0-f1d3-4d24-9768-36451f62c4b8")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Summary("Действие. Позволяют задавать логику обработки документа пользователем на мобильном терминале")]
	[ProgId("Alnotor.Warehouse.Action")]
	[EntityType(EntityTypeCode.ExecutionAction)]
	[EntityBind("Alnotor.Warehouse.Action")]
	[LocalizedName("Action")]
	public class Action
	{
		private string comment;
		private	string id;
		private string name = null;
		private string nextDirection = "";
		private int indent = 0;
		private bool breakPoint = false;

		public Action()
		{
		}

		//serialization
		protected Action(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			// Each attribute is read as optional; when "indent" is absent, the field keeps its
			// default of 0.
			this.breakPoint = Convert.ToBoolean(formater.ReadAttribute(schema, "breakPoint", false));
			this.id = formater.ReadAttribute(schema, "id", false);
			object indent = formater.ReadAttribute(schema, "indent", false);
			if (indent != null)
				this.indent = Convert.ToInt32(indent);
			this.name = formater.ReadAttribute(schema, "name", false);
			this.nextDirection = formater.ReadAttribute(schema, "nextDirection", false);
		}

		//serialization
		protected virtual void WriteXmlAttributes(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			formater.WriteAttribute(schema, "breakPoint", this.breakPoint, false);
			formater.WriteAttribute(schema, "id", this.id, false);
			formater.WriteAttribute(schema, "indent", this.indent, false);
			formater.WriteAttribute(schema, "name", this.name, false);
			formater.WriteAttribute(schema, "nextDirection", this.nextDirection, false);
		}

		//serialization
		protected virtual void WriteXmlNodes(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
		}


		[ComVisible(false)]
		public string Comment
		{
			get { return this.comment; }
			set
			{
				// Empty input is stored as null, so the getter returns either null or a non-empty
				// string.
				if (String.IsNullOrEmpty(value))
				{
					this.comment = null;
				}
				else
				{
					this.comment = value;
				}
			}
		}

		public string Id
		{
			get { return this.id; }
			set { this.id = value; }
		}

		[LocalizedName("Name")]
		[Summary("Имя действия.")]
		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				// OnNameChanged fires only on a real change; assigning the same name again does
				// nothing.
				if (this.name != value)
				{
					this.name = value;
					OnNameChanged();
				}
			}
		}

		protected virtual void OnNameChanged() { }

		public virtual string NextDirection
		{
			get { return this.nextDirection; }
			set { this.nextDirection = value; }
		}

		public int Indent
		{
			get { return indent; }
			set { indent = value; }
		}

		[Browsable(false)]
		public bool BreakPoint
		{
			get { return breakPoint; }
			set { breakPoint = value; }
		}

		/// <summary>
		/// The group whose steps hold this one (the designer sets it when it lists a group's steps); null at the top.
		/// </summary>
		[Browsable(false)]
		[ComVisible(false)]
		public GroupAction ParentGroup { get; set; }

		/// <summary>
		/// The step's indent with the indents of the groups that hold it.
		/// </summary>
		[Browsable(false)]
		[ComVisible(false)]
		public int FullIndent
		{
			get
			{
				int fullIndent = Indent;
				// Walks up through ParentGroup until null. For example, a step with indent 1 in a
				// group with indent 2 nested in a group with indent 3 gives 6.
				for (GroupAction group = ParentGroup; group != null; group = group.ParentGroup)
					fullIndent += group.Indent;
				return fullIndent;
			}
		}

		public override string ToString()
		{
			// Falls back to Id when the name is null or empty.
			if (String.IsNullOrEmpty(Name))
				return Id;
			return Name;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}


	[EntityType(EntityTypeCode.ActionCollection)]
	[LocalizedName("Action[]")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("Alnotor.Warehouse.ActionCollection")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface")]
	public class ActionCollection : ThreadSafeCollection<Action>, ISerializable
	{
		public ActionCollection() { }

		public ActionCollection(ICollection<Action> collection) 
		{
			if (collection == null) throw new ArgumentNullException("collection");
			AddRange(collection);
		}

		#region ISerializable Members

		/// <summary>
		/// Rebuilds the collection from the "_items" array by writing a new ArrayList into the
		/// non-public "list" field declared on CollectionBase through reflection.
		/// </summary>
		private ActionCollection(SerializationInfo info, StreamingContext context) 
		{ 
			Array items = info.GetValue("_items", typeof(object)) as Array; 
			int count = (int) Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int)); 
			System.Reflection.FieldInfo fi =
				typeof(System.Collections.CollectionBase).GetField("list", BindingFlags.Instance | BindingFlags.NonPublic);
			fi.SetValue(this, new System.Collections.ArrayList(items));

		}

		/// <summary>
		/// Writes the items as an array together with the count; the constructor above reads the
		/// same two keys.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{ 
			info.AddValue("_items", this.ToArray()); 
			info.AddValue("_count", Count); 
		}
		#endregion


		/// <summary>
		/// Returns the first step whose name matches while ignoring case, or null when none does.
		/// </summary>
		public Action FindByName(string name)
		{
			foreach (Action action in this)
				if (String.Compare(action.Name, name, true) == 0)
					return action;
			return null;
		}

		/// <summary>
		/// Only VisualAction entries are considered, and the text comparison is exact and
		/// case-sensitive. A new collection is always returned, empty when nothing matches.
		/// </summary>
		public ActionCollection FindByCancelText(string cancelText)
		{
			if (Count == 0) return new ActionCollection();
			ActionCollection res = new ActionCollection();
			foreach (Action action in this)
			{
				VisualAction visAct = action as VisualAction;
				if (visAct != null && visAct.CancelText == cancelText)
					res.Add(action);
			}
			return res;
		}

		public ActionCollection FindByHeaderText(string headerText)
		{
			if (Count == 0) return new ActionCollection();
			ActionCollection res = new ActionCollection();
			foreach (Action action in this)
			{
				VisualAction visAct = action as VisualAction;
				if (visAct != null && visAct.HeaderText == headerText)
					res.Add(action);
			}
			return res;
		}
	}
}
