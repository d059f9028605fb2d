/*
 * Builds a condition expression string that tests the item given by Object against classifier ids:
 * InclusiveIds become an Is call and ExclusiveIds an IsNot call, joined with && when both are
 * present. The object text passes through RemoveBrackets from the base class. SearchInDocument
 * adds a leading true argument to each call, and the inherited Not flag turns each comparison from
 * == true into == false. Example: with X as the RemoveBrackets result, ids a and b included, c
 * excluded, SearchInDocument set and Not clear, the text is X.Is(true, "a|b") == true &&
 * X.IsNot(true, "c") == true.
 */
using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
	[GuidAttribute("92B2E949-DAEC-4c6d-A58C-39CB09F5857C")]
    [ProgId("Alnotor.Warehouse.ClassificatorCondition")]
	[Alnotor.Warehouse.Design.DisplayTypeName("Условие по признакам")]
	public class ClassificatorCondition : Condition
	{
        /// <summary>
        /// Ids are joined with '|' into one quoted argument. The list properties have no setters,
        /// so editors change these instances in place.
        /// </summary>
        private StringCollection inclusiveIds = new StringCollection();
        private StringCollection exclusiveIds = new StringCollection();
        private bool searchInDocument = false;
        private string objct = "";

        public ClassificatorCondition()
        {
        }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ClassifiersSelector, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor)),
         System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.CollectionTypeConverter, Alnotor.ZalvaVik.Design")]
        public StringCollection InclusiveIds
        {
            get
            {
                return inclusiveIds;
            }
        }

		[System.ComponentModel.Editor("Alnotor.Warehouse.Design.ClassifiersSelector, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor)),
         System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.CollectionTypeConverter, Alnotor.ZalvaVik.Design")]
        public StringCollection ExclusiveIds
        {
            get
            {
                return exclusiveIds;
            }
        }

        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool SearchInDocument
        {
            get
            {
                return searchInDocument;
            }
            set
            {
                searchInDocument = value;
            }
        }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string Object
        {
            get
            {
                return objct;
            }
            set
            {
                objct = value;
            }
        }

        public override string ToString()
        {
            string str = "";
            // An empty Object yields an empty string even when ids are set, and so do two empty id
            // lists.
            if (!String.IsNullOrEmpty(objct))
            {
                if (inclusiveIds.Count > 0 || exclusiveIds.Count > 0)
                {
                    str += RemoveBrackets(objct);
                }

                if (inclusiveIds.Count > 0)
                {
                    str += ".Is(";
                    if (searchInDocument) str += "true, ";
                    str += "\"";
                    str += String.Join("|", inclusiveIds.ToArray());
                    str += "\")";
                    if (!Not)
                    {
                        str += " == true";
                    }
                    else
                    {
                        str += " == false";
                    }
                }

                // The object text is written again before IsNot so that each call has its own
                // operand on either side of &&.
                if (inclusiveIds.Count > 0 && exclusiveIds.Count > 0)
                {
                    str += " && " + RemoveBrackets(objct);
                }

                if (exclusiveIds.Count > 0)
                {
                    str += ".IsNot(";
                    if (searchInDocument) str += "true, ";
                    str += "\"";
                    str += String.Join("|", exclusiveIds.ToArray());
                    str += "\")";
                    if (!Not)
                    {
                        str += " == true";
                    }
                    else
                    {
                        str += " == false";
                    }
                }
            }

            return str;
        }
    }
}
