/*
 * Declares a cash register entity that adds a header text and a receipt footer text to
 * CashRegister. Its attributes register it under its entity type, COM identifiers and localized
 * name.
 */
using Alnotor.DataCollection;
using System;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{

    /// <summary>
    /// ККМ Evotor
    /// </summary>
    [EntityType(EntityTypeCode.CashRegister)]
    [EntityBind("Alnotor.Warehouse.Evotor")]
    [Summary("ККМ", "")]
    [LocalizedName("Evotor", "")]
    [Guid("BEC25D9E-0D9D-4625-BADE-6E7A8EAE3130")]
    [ProgId("Alnotor.Warehouse.Evotor")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    class Evotor : CashRegister
    {
        private string _headerText;

        public string HeaderText
        {
            get
            {
                return _headerText;
            }
            set
            {
                if (_headerText != value)
                {
                    _headerText = value;
                }
            }
        }

        private string _footerText;

        /// <summary>
        /// Only the footer carries a localized name, summary and editor attributes, so only it gets
        /// the string editor at design time.
        /// </summary>
        [LocalizedName("FooterText", "")]
        [Summary("Клише (подвал чека)", "")]
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design",
            typeof(System.Drawing.Design.UITypeEditor))]
        public string FooterText
        {
            get
            {
                return _footerText;
            }
            set
            {
                if (_footerText != value)
                {
                    _footerText = value;
                }
            }
        }
    }

}
