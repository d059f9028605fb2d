/*
 * Defines an internal cash register model derived from CashRegister, adding two editable strings
 * for text above and below a message. Both are stored as given, with no validation, and start as
 * null until set through the designer or code.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Alnotor.DataCollection;
using Alnotor.Common;
using System.Security.Cryptography;
using Alnotor.Infrastructure;
using System.Runtime.InteropServices;
using MultiLang;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Корневой класс обобщённой модели для работы с Evotor ККМ.
    /// </summary>
    [EntityType(EntityTypeCode.Root)]
    [EntityBind("Alnotor.Warehouse.Evotor")]
    [ComVisible(false)]
    [MultiLang.ml_DisplayTypeName("BLL9ug-649", "POS Evotor")]
    internal class Evotor : CashRegister
    {
        public Evotor() { }
      
      #region Редактируемые свойства
      
      /// <summary>
      /// Текст вверху сообщения.
      /// </summary>
      [Editor(@"Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
      public string HeaderText
      {
        get { return _headerText; }
        set
        {
          // The comparison only skips storing an equal value; no event or other state depends on
          // it, so the setter acts like a plain assignment.
          if (_headerText != value)
          {
            _headerText = value;
          }
        }
      }
      /// <summary>
      /// Has no initializer, so HeaderText returns null until a value is set.
      /// </summary>
      private string _headerText;


    /// <summary>
    /// текст внизу сообщения.
    /// </summary>
      [Editor(@"Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
      public string FooterText
      {
        get { return _footerText; }
        set
        {
          if (_footerText != value)
          {
            _footerText = value;
          }
        }
      }
      /// <summary>
      /// Like the header field, this starts as null, so readers of FooterText must allow for it.
      /// </summary>
      private string _footerText;

      #endregion
    }
}
