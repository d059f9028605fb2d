/*
 * Holds the settings of one editable field as plain properties with no behaviour. Every setter
 * stores its value as given, with no checks, so null strings, a zero or negative font size and any
 * TypeCode are kept as they are and returned unchanged by the getters.
 */
using System;

namespace Alnotor.Warehouse
{
      public class FieldEditLine
      {
            string welcomeText = "";
            string path = "";
            string dataSource = "";
            string selectedItem = "";
            /// <summary>
            /// Has no initializer, so ListItemFormat is null on a new object, unlike the other
            /// backing strings, which start empty.
            /// </summary>
            string listItemFormat;
            /// <summary>
            /// FieldType reads as TypeCode.String until a caller sets it.
            /// </summary>
            System.TypeCode fieldType = TypeCode.String;
            string condition = "";
            string format = "";
            /// <summary>
            /// FontSize reads as 14 until set.
            /// </summary>
            int fontSize = 14;
            bool allowEmpty;
            /// <summary>
            /// With no initializer, SizeType starts at the zero value of SymbolSizeType, and
            /// AllowEmpty above starts false.
            /// </summary>
            SymbolSizeType sizeType;
            public string WelcomeText
            {
                  get { return this.welcomeText; }
                  set { this.welcomeText = value; }
            }

            public string Path
            {
                  get { return this.path; }
                  set { this.path = value; }
            }

            public string DataSource
            {
                  get { return this.dataSource; }
                  set { this.dataSource = value; }
            }

            public string ListItemFormat
            {
                  get { return this.listItemFormat; }
                  set { this.listItemFormat = value; }
            }

            public string SelectedItem
            {
                  get { return this.selectedItem; }
                  set { this.selectedItem = value; }
            }

            public TypeCode FieldType
            {
                  get { return this.fieldType; }
                  set { this.fieldType = value; }
            }

            public string Condition
            {
                  get { return this.condition; }
                  set { this.condition = value; }
            }

            public bool AllowEmpty
            {
                  get { return this.allowEmpty; }
                  set { this.allowEmpty = value; }
            }

            public SymbolSizeType SizeType
            {
                  get { return this.sizeType; }
                  set { this.sizeType = value; }
            }

            public string Format
            {
                  get { return this.format; }
                  set { this.format = value; }
            }

            public int FontSize
            {
                  get { return this.fontSize; }
                  set { this.fontSize = value; }
            }

            /// <summary>
            /// Password is an auto-property with no initializer, so it starts false.
            /// </summary>
            public bool Password { get; set; }

            /// <summary>
            /// These four string auto-properties have no initializer, so each starts null, not
            /// empty.
            /// </summary>
            public string Hint { get; set; }
            public string FooterText { get; set; }
            public string Focused { get; set; }
            public string Enabled { get; set; }
      }
}
