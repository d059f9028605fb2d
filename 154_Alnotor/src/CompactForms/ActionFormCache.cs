/*
 * Keeps a shared registry of open forms. Each entry holds the form control, an id, the type name
 * of the object it edits, a copy of a form stack and the last focused child control. Callers
 * register a form with AddForm, find it by id or index, and call RemoveForm when it closes. Every
 * lookup and change except Count locks on the class type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Alnotor.CompactForms
{
	public class ActionFormCache
	{
		FormControl editingObject;
		string editingObjectTypeName;
		string id;
		System.Windows.Forms.Control focusedControl;

		public FormControl FormControlObject
		{
			get { return this.editingObject; }
			set { this.editingObject = value; }
		}

		public string EditingObjectTypeName
		{
			get { return this.editingObjectTypeName; }
			set { this.editingObjectTypeName = value; }
		}

		public string Id
		{
			get { return this.id; }
			set { this.id = value; }
		}
	
		public System.Windows.Forms.Control FocusedControl
		{
			get { return this.focusedControl; }
			set { this.focusedControl = value; }
		}
		
	
		public ArrayList FormsInStack
		{
			get { return _formsInStack; }
		}
		
		/// <summary>
		/// Holds a shallow copy of the list passed to AddForm. The getter returns this same list,
		/// so callers can change it in place.
		/// </summary>
		readonly ArrayList _formsInStack = new ArrayList();
		
		public void UpdateFocusedControl()
		{
			FocusedControl = FindFocusedControl(FormControlObject);
		}

		/// <summary>
		/// Searches depth first and returns the deepest focused descendant before the parent
		/// itself. Returns null when nothing in the tree has focus.
		/// </summary>
		static System.Windows.Forms.Control FindFocusedControl(System.Windows.Forms.Control parentControl)
		{
			foreach (System.Windows.Forms.Control c in parentControl.Controls)
			{
				System.Windows.Forms.Control control2 = FindFocusedControl(c);
				if (control2 != null) return control2;
			}

			if (parentControl.Focused)
			{
				return parentControl;
			}

			return null;
		}


		static List<ActionFormCache> _cache = new List<ActionFormCache>();

		/// <summary>
		/// Returns the first entry whose Id equals formId by ordinal comparison, or null. AddForm
		/// does not reject ids that are already registered.
		/// </summary>
		public static ActionFormCache Get(string formId)
		{
			lock (typeof (ActionFormCache))
			{
				foreach (ActionFormCache cachedForm in _cache)
				{
					if (cachedForm.Id == formId)
					{
						return cachedForm;
					}
				}
				return null;
			}
		}

		public static void AddForm(FormControl form, string formId, string editingObjectTypeName, ArrayList formsStack)
		{
			lock (typeof (ActionFormCache))
			{
				ActionFormCache item = new ActionFormCache
				                       	{
				                       		Id = formId,
				                       		EditingObjectTypeName = editingObjectTypeName,
				                       		FormControlObject = form
				                       	};

				item.FormsInStack.Clear();
				item.FormsInStack.AddRange(formsStack);

				_cache.Add(item);
			}
		}

		public static void RemoveForm(FormControl form)
		{
			lock (typeof (ActionFormCache))
			{
				foreach (ActionFormCache cachedForm in _cache)
				{
					if (cachedForm.FormControlObject == form)
					{
						_cache.Remove(cachedForm);
						break;
					}
				}
			}
		}

		public static bool ContainsFormType(FormControl frmControl)
		{
			lock (typeof (ActionFormCache))
			{
				foreach (ActionFormCache cachedForm in _cache)
				{
					if (cachedForm.FormControlObject.GetType() == frmControl.GetType())
					{
						return true;
					}
				}
				return false;
			}
		}

		public static int Count
		{
			get { return _cache.Count; }
		}

		public static ActionFormCache GetAt(int formIndex)
		{
			lock (typeof (ActionFormCache))
			{
				return _cache[formIndex];
			}
		}

		/// <summary>
		/// True when an entry other than the one holding ignoreFormControlObject (matched by
		/// reference) has a type name that matches case-insensitively. For example, "Order" matches
		/// "ORDER".
		/// </summary>
		public static bool ContainsObjectType(string editingObjectTypeName, object ignoreFormControlObject)
		{
			lock (typeof (ActionFormCache))
			{
				foreach (ActionFormCache cachedForm in _cache)
				{
					if (cachedForm.FormControlObject != ignoreFormControlObject && string.Compare(cachedForm.EditingObjectTypeName, editingObjectTypeName, true) == 0)
					{
						return true;
					}
				}
				return false;
			}
		}
	}
}
