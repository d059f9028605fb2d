/*
 * An action that binds a classificator to an object. It takes either a fixed classificator id or a
 * source expression, plus a target expression that names the object. Each SetFor* flag is a
 * shorthand: it reads true when target equals one braced session key, and setting it to true
 * writes that key into target. Setting a non-empty source clears the classificator id, so the two
 * choices exclude each other.
 */
using System;
using Alnotor.Parsing;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Установка классификатора объекту
    /// </summary>
    public class SetClassificatorAction : Action, IXmlSelfSerializable
    {
        /// <summary>
        /// Цель
        /// </summary>
        private string target;

        /// <summary>
        /// Источник
        /// </summary>
        private string source;

        /// <summary>
        /// Starts as an empty string rather than null. The Source setter is what sets it to null.
        /// </summary>
        private string classificatorId = "";

        public SetClassificatorAction()
        {
        }

        private SetClassificatorAction(XmlSerializationSchema schema, XmlSerializationFormatter formater)
            : base(schema, formater)
        {
            // Each attribute is read as optional, after the base constructor has read the
            // inherited state.
            classificatorId = formater.ReadAttribute(schema, "classificatorId", false);
            source = formater.ReadAttribute(schema, "source", false);
            target = formater.ReadAttribute(schema, "target", false);
            // The flags are applied after target has been read, so a true flag overwrites target.
            // If several are true, the last one applied wins, which is SetForProduct.
            // Convert.ToBoolean of a null string yields false and leaves target unchanged.
            SetForDocument = Convert.ToBoolean(formater.ReadAttribute(schema, "setForDocument", false));
            SetForFirstStorage = Convert.ToBoolean(formater.ReadAttribute(schema, "setForFirstStorage", false));
            SetForSecondStorage = Convert.ToBoolean(formater.ReadAttribute(schema, "setForSecondStorage", false));
            SetForProduct = Convert.ToBoolean(formater.ReadAttribute(schema, "setForProduct", false));
        }

        void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            WriteXmlAttributes(schema, formater);
            WriteXmlNodes(schema, formater);
        }

        /// <summary>
        /// Only classificatorId, source and target are written here, after the base attributes.
        /// </summary>
        protected override void WriteXmlAttributes(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            base.WriteXmlAttributes(schema, formater);
            formater.WriteAttribute(schema, "classificatorId", classificatorId, false);
            formater.WriteAttribute(schema, "source", source, false);
            formater.WriteAttribute(schema, "target", target, false);
        }

        /// <summary>
        /// ИД классификатора. Записывается в объекты входящие в Expression
        /// </summary>
        public string ClassificatorId
        {
            get { return classificatorId; }
            set { classificatorId = value; }
        }

        /// <summary>
        /// Объект на который будет привязан классификатор имеет вид 'значение'
        /// </summary>
        public string Target
        {
            // A null target is shown as empty, and an empty value is stored as null. Callers never
            // see null, and an unset target matches none of the SetFor* keys.
            get { return target == null ? "" : target;}
            set { target = value == ""? null: value; }
        }

        /// <summary>
        /// Значение классификатора на привязку к объекту имеет вид 'значение'
        /// </summary>
        public string Source
        {
            get { return source == null ? "" : source; }
            set 
            { 
                // Example: Source = "x" clears classificatorId to null, while Source = "" leaves
                // classificatorId alone and stores null.
                if(value != null && value.Length > 0) 
                    classificatorId = null;
                source = value == ""? null: value; 
            }
        }

        /// <summary>
        /// Привязывать классификатор к продукту
        /// </summary>
        [XmlSerializable(XmlSerializationType.Attribute)]
        public bool SetForProduct
        {
            // True only when target is exactly "{" plus SessionKeys.SelectedProduct plus "}".
            get { return target == "{" + SessionKeys.SelectedProduct + "}" ; }
            set
            {
                // Setting false does nothing, so clearing a flag does not reset target. Assign
                // Target for that instead.
                if(value)
                    target = "{" + SessionKeys.SelectedProduct + "}";
            }
        }

        /// <summary>
        /// Привязывать классификатор к первой ячейке
        /// </summary>
        [XmlSerializable(XmlSerializationType.Attribute)]
        public bool SetForFirstStorage
        {
            // Compares against the braced FirstStorage key. Another flag's setter can overwrite
            // the same target, so at most one flag reads true at a time.
            get { return target == "{" + SessionKeys.FirstStorage + "}"; }
            set
            {
                if (value)
                    target = "{" + SessionKeys.FirstStorage + "}";
            }
        }

        /// <summary>
        /// Привязывать классификатор ко второй ячейке
        /// </summary>
        [XmlSerializable(XmlSerializationType.Attribute)]
        public bool SetForSecondStorage
        {
            get { return target == "{" + SessionKeys.SecondStorage + "}"; }
            set
            {
                if (value)
                    target = "{" + SessionKeys.SecondStorage + "}";
            }
        }

        /// <summary>
        /// Привязывать классификатор к документу
        /// </summary>
        [XmlSerializable(XmlSerializationType.Attribute)]
        public bool SetForDocument
        {
            // Unlike the other flags, the document key is a literal rather than a SessionKeys
            // member.
            get { return target == "{Document}"; }
            set
            {
                if (value)
                    target = "{Document}";
            }
        }
    }
}
