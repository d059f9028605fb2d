/*
 * Keeps an ordered list of Action objects owned by either an activity or a document type, and
 * keeps each action's back-reference to that owner in step. The owner is pushed onto an action
 * when it is inserted, and again onto every held action whenever a parent property is reassigned.
 * IndexOf and Contains match by Id and FindByName by case-insensitive name, while the duplicate
 * check on insert and Remove rely on the list's own object equality. LeaveAndDispose ends the
 * lifetime of every action unless DoNotDisposeResources is set.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

using Alnotor.Diagnostics;
using Alnotor.Warehouse.Compact;


namespace Alnotor.Warehouse
{
    public class ActionCollection : CollectionBase
    {
        IActivity parentActivity;
        DocumentType parentDocumentType;
        bool _doNotDisposeResources;

        public ActionCollection()
        {
        }
        internal ActionCollection(IActivity parentActivity)
        {
            this.parentActivity = parentActivity;
        }
        internal ActionCollection(DocumentType parentDocumentType)
        {
            this.parentDocumentType = parentDocumentType;  
        }

        public IActivity ParentActivity
        {
            get
            {
                return parentActivity;
            }
            set
            {
                parentActivity = value;
                // Every action already held gets the new value, null included, so none keeps
                // pointing at the previous activity.
                foreach (Alnotor.Warehouse.Compact.Action action in this)
                    action.InternalSetParentActivity(parentActivity);
            }
        }

        public IActivity GetParentIActivity()
        {
            // The activity wins when both owners are set; otherwise the document type is returned
            // as an IActivity, and null comes back when neither is set.
            if (parentActivity != null)
                return parentActivity;

            return parentDocumentType;
        }

        public DocumentType ParentDocumentType
        {
            get
            {
                return parentDocumentType;
            }
            set
            {
                parentDocumentType = value;
                foreach (Alnotor.Warehouse.Compact.Action action in this)
                    action.InternalSetDocumentType(parentDocumentType);
            }
        }

        public bool DoNotDisposeResources
        {
            get { return _doNotDisposeResources;  }
            set { _doNotDisposeResources = value; }
        }

        public int Add(Alnotor.Warehouse.Compact.Action action)
        {
            return List.Add(action);
        }

        public int IndexOf(Alnotor.Warehouse.Compact.Action action)
        {
            // Matches by Id, not by reference, so a different object carrying the same Id counts
            // as found.
            for (int i = 0; i < List.Count; i++)
                if (((Alnotor.Warehouse.Compact.Action)List[i]).Id == action.Id)
                    return i;
            return -1;
        }

        public bool Contains(Alnotor.Warehouse.Compact.Action action)
        {
            for (int i = 0; i < List.Count; i++)
                if (((Alnotor.Warehouse.Compact.Action)List[i]).Id == action.Id)
                    return true;

            return false;
        }

        public Alnotor.Warehouse.Compact.Action FindByName(string name)
        {
            // The true argument ignores case, so "Save" matches "save"; the first match in list
            // order wins.
            foreach (Alnotor.Warehouse.Compact.Action action in List)
                if (String.Compare(action.Name, name, true) == 0)
                    return action;

            return null;
        }

        public void Remove(Alnotor.Warehouse.Compact.Action action)
        {
            List.Remove(action);
        }

        protected override void OnInsert(int index, object value)
        {
            // Runs for Add and for indexed inserts; List.Contains uses object equality rather than
            // Id, so two distinct objects with the same Id are both accepted.
            if (this.List.Contains(value))
            {
                throw new System.ArgumentException(this.GetType().ToString() + " cannot contain dublicates.");
            }
            Alnotor.Warehouse.Compact.Action action = value as Alnotor.Warehouse.Compact.Action;
            if (action != null)
            {
                // Only non-null owners are pushed, so inserting into an ownerless collection
                // leaves the action's current owner as it was.
                if (parentActivity != null)
                    action.InternalSetParentActivity(parentActivity);
                if (parentDocumentType != null)
                    action.InternalSetDocumentType(parentDocumentType);
            }
            base.OnInsert(index, value);
        }

        
        public Alnotor.Warehouse.Compact.Action this[int index]
        {
            set { List[index] = value; }
            get { return List[index] as Alnotor.Warehouse.Compact.Action; }
        }

        public ActionCollection MakeCopy()
        {
            Alnotor.DataCollection.Xml.XmlSerializer ser = new Alnotor.DataCollection.Xml.XmlSerializer();
            // The copy is built by round-tripping the whole collection through a serialized
            // string, so only what that serializer writes survives into the copy.
            string str = ser.Serialize(this);

            return (ActionCollection)ser.Deserialize(str);
        }

        public void LeaveAndDispose(string documentTypeName)
        {
            // With the flag set, neither BeforeLeave nor DisposeResources is called on any action.
            if (DoNotDisposeResources) return;
            int i = 0;
            Alnotor.Warehouse.Compact.Action action = null;
            foreach (Alnotor.Warehouse.Compact.Action act in this)
            {
                try
                {
                    // Assigned before the calls so the catch block can name the action that threw.
                    action = act;

                    act.BeforeLeave();
                    act.DisposeResources();
                }
                catch (Exception e)
                {
                    // A failing action is logged and the loop goes on, so later actions are still
                    // left and disposed; the third action, for instance, logs Number = 2.
                    if (action.Name != null && action.Name != "")
                        Log.Write("DisposingAction error. Number = " + i.ToString() + " name= " + action.Name + "; Operation = " + documentTypeName, e);
                    else
                        Log.Write("DisposingAction error. Number = " + i.ToString() + "; Operation = " + documentTypeName, e);
                }
                // Incremented after the try/catch, so failed actions are counted too and the
                // numbers keep matching list positions.
                i++;
            }
        }
    }
}
