namespace Alnotor.Warehouse.Com.Design
{
    using System;

    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически с помощью StronglyTypedResourceBuilder
    // класс посредством такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX, а затем перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class PropertyCategoriesResource
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal PropertyCategoriesResource()
        {
        }

        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Alnotor.Warehouse.Com.Design.PropertyCategoriesResource", typeof(PropertyCategoriesResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Перегружает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Убирать добираемое количество из буфера, если результат операции уже находится в текущих строках документа..
        /// </summary>
        internal static string AcceptBufferAction_CheckDocumentInfill
        {
            get
            {
                return ResourceManager.GetString("AcceptBufferAction.CheckDocumentInfill", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Объединять одинаковые текущие строки.
        /// </summary>
        internal static string AcceptBufferAction_CombineEqualCurrentItems
        {
            get
            {
                return ResourceManager.GetString("AcceptBufferAction.CombineEqualCurrentItems", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Поля для сравнения (через запятую).
        /// </summary>
        internal static string AcceptBufferAction_ComparingFieldNames
        {
            get
            {
                return ResourceManager.GetString("AcceptBufferAction.ComparingFieldNames", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Поля для сравнения текущих строк (через запятую).
        /// </summary>
        internal static string AcceptBufferAction_ComparingFieldNamesForCurrentItems
        {
            get
            {
                return ResourceManager.GetString("AcceptBufferAction.ComparingFieldNamesForCurrentItems", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Не учитывать при добавлении поля из плановых строк документа (через запятую).
        /// </summary>
        internal static string AcceptBufferAction_IgnoreFieldsInDeclaredItems
        {
            get
            {
                return ResourceManager.GetString("AcceptBufferAction.IgnoreFieldsInDeclaredItems", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Только в текущих строках документа.
        /// </summary>
        internal static string AcceptBufferAction_OnlyInCurrentItems
        {
            get
            {
                return ResourceManager.GetString("AcceptBufferAction.OnlyInCurrentItems", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Контролирует, что количество не должно достигнуть плановой величины при добавлении.
        /// </summary>
        internal static string AcceptInDocumentAction_CheckDocumentInfill
        {
            get
            {
                return ResourceManager.GetString("AcceptInDocumentAction.CheckDocumentInfill", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Контролировать количество.
        /// </summary>
        internal static string AcceptInDocumentAction_CheckQuantity
        {
            get
            {
                return ResourceManager.GetString("AcceptInDocumentAction.CheckQuantity", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Объединять одинаковые текущие строки (обычные строки).
        /// </summary>
        internal static string AcceptInDocumentAction_CombineEqualCurrentItems
        {
            get
            {
                return ResourceManager.GetString("AcceptInDocumentAction.CombineEqualCurrentItems", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Поля для сравнения (через запятую).
        /// </summary>
        internal static string AcceptInDocumentAction_ComparingFieldNames
        {
            get
            {
                return ResourceManager.GetString("AcceptInDocumentAction.ComparingFieldNames", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Поля для сравнения текущих строк (через запятую).
        /// </summary>
        internal static string AcceptInDocumentAction_ComparingFieldNamesForCurrentItems
        {
            get
            {
                return ResourceManager.GetString("AcceptInDocumentAction.ComparingFieldNamesForCurrentItems", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Найти строку документа по условию.
        /// </summary>
        internal static string AcceptInDocumentAction_DeclaredExpression
        {
            get
            {
                return ResourceManager.GetString("AcceptInDocumentAction.DeclaredExpression", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при попытке выполнения операции при неверном количестве (при заполнении по строкам).
        /// </summary>
        internal static string AcceptInDocumentAction_ErrorQuantityMessage
        {
            get
            {
                return ResourceManager.GetString("AcceptInDocumentAction.ErrorQuantityMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Не учитывать при добавлении поля из строк документа (через запятую).
        /// </summary>
        internal static string AcceptInDocumentAction_IgnoreFieldsInDocument
        {
            get
            {
                return ResourceManager.GetString("AcceptInDocumentAction.IgnoreFieldsInDocument", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при попытке добавить товар не из документа (по указанным выше полям).
        /// </summary>
        internal static string AcceptInDocumentAction_NoProductErrorDirection
        {
            get
            {
                return ResourceManager.GetString("AcceptInDocumentAction.NoProductErrorDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Товара нет в документе.
        /// </summary>
        internal static string AcceptInDocumentAction_NoProductInDocumentMessage
        {
            get
            {
                return ResourceManager.GetString("AcceptInDocumentAction.NoProductInDocumentMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Только в текущих строках документа.
        /// </summary>
        internal static string AcceptInDocumentAction_OnlyInCurrentItems
        {
            get
            {
                return ResourceManager.GetString("AcceptInDocumentAction.OnlyInCurrentItems", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Надо ли перезаписывать поля из плановой строки (при добавлении на целый документ).
        /// </summary>
        internal static string AcceptInDocumentAction_OverrideDeclared
        {
            get
            {
                return ResourceManager.GetString("AcceptInDocumentAction.OverrideDeclared", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при попытке добавить больше или меньше допустимого (по указанным выше полям).
        /// </summary>
        internal static string AcceptInDocumentAction_QuantityErrorDirection
        {
            get
            {
                return ResourceManager.GetString("AcceptInDocumentAction.QuantityErrorDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Использовать текущую строку документа.
        /// </summary>
        internal static string AcceptInDocumentAction_UseSelectedLine
        {
            get
            {
                return ResourceManager.GetString("AcceptInDocumentAction.UseSelectedLine", resourceCulture);
            }
        }

        /// <summary>
        ///    Looks up a localized string similar to Сокращение.
        /// </summary>
        internal static string Alias
        {
            get
            {
                return ResourceManager.GetString("Alias", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Выражение.
        /// </summary>
        internal static string AssignAction_Expression
        {
            get
            {
                return ResourceManager.GetString("AssignAction.Expression", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Откуда брать значение.
        /// </summary>
        internal static string AssignAction_SourceValue
        {
            get
            {
                return ResourceManager.GetString("AssignAction.SourceValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Куда записать значение.
        /// </summary>
        internal static string AssignAction_TargetValue
        {
            get
            {
                return ResourceManager.GetString("AssignAction.TargetValue", resourceCulture);
            }
        }

        /// <summary>
        ///    Looks up a localized string similar to Пароль доступа.
        /// </summary>
        internal static string Atol_AccessPassword
        {
            get
            {
                return ResourceManager.GetString("Atol.AccessPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст рекламы (1-я строка).
        /// </summary>
        internal static string Atol_AdText1
        {
            get
            {
                return ResourceManager.GetString("Atol.AdText1", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст рекламы (2-я строка).
        /// </summary>
        internal static string Atol_AdText2
        {
            get
            {
                return ResourceManager.GetString("Atol.AdText2", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст рекламы (3-я строка).
        /// </summary>
        internal static string Atol_AdText3
        {
            get
            {
                return ResourceManager.GetString("Atol.AdText3", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 1.
        /// </summary>
        internal static string Atol_ClicheText1
        {
            get
            {
                return ResourceManager.GetString("Atol.ClicheText1", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 10.
        /// </summary>
        internal static string Atol_ClicheText10
        {
            get
            {
                return ResourceManager.GetString("Atol.ClicheText10", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 11.
        /// </summary>
        internal static string Atol_ClicheText11
        {
            get
            {
                return ResourceManager.GetString("Atol.ClicheText11", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 12.
        /// </summary>
        internal static string Atol_ClicheText12
        {
            get
            {
                return ResourceManager.GetString("Atol.ClicheText12", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 13.
        /// </summary>
        internal static string Atol_ClicheText13
        {
            get
            {
                return ResourceManager.GetString("Atol.ClicheText13", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 14.
        /// </summary>
        internal static string Atol_ClicheText14
        {
            get
            {
                return ResourceManager.GetString("Atol.ClicheText14", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 15.
        /// </summary>
        internal static string Atol_ClicheText15
        {
            get
            {
                return ResourceManager.GetString("Atol.ClicheText15", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 16.
        /// </summary>
        internal static string Atol_ClicheText16
        {
            get
            {
                return ResourceManager.GetString("Atol.ClicheText16", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 17.
        /// </summary>
        internal static string Atol_ClicheText17
        {
            get
            {
                return ResourceManager.GetString("Atol.ClicheText17", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 2.
        /// </summary>
        internal static string Atol_ClicheText2
        {
            get
            {
                return ResourceManager.GetString("Atol.ClicheText2", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 3.
        /// </summary>
        internal static string Atol_ClicheText3
        {
            get
            {
                return ResourceManager.GetString("Atol.ClicheText3", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 4.
        /// </summary>
        internal static string Atol_ClicheText4
        {
            get
            {
                return ResourceManager.GetString("Atol.ClicheText4", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 5.
        /// </summary>
        internal static string Atol_ClicheText5
        {
            get
            {
                return ResourceManager.GetString("Atol.ClicheText5", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 6.
        /// </summary>
        internal static string Atol_ClicheText6
        {
            get
            {
                return ResourceManager.GetString("Atol.ClicheText6", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 7.
        /// </summary>
        internal static string Atol_ClicheText7
        {
            get
            {
                return ResourceManager.GetString("Atol.ClicheText7", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 8.
        /// </summary>
        internal static string Atol_ClicheText8
        {
            get
            {
                return ResourceManager.GetString("Atol.ClicheText8", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 9.
        /// </summary>
        internal static string Atol_ClicheText9
        {
            get
            {
                return ResourceManager.GetString("Atol.ClicheText9", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Отрезать чек.
        /// </summary>
        internal static string Atol_CutCheck
        {
            get
            {
                return ResourceManager.GetString("Atol.CutCheck", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Высота шрифта.
        /// </summary>
        internal static string Atol_FontHeight
        {
            get
            {
                return ResourceManager.GetString("Atol.FontHeight", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст под чеком.
        /// </summary>
        internal static string Atol_FooterText
        {
            get
            {
                return ResourceManager.GetString("Atol.FooterText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст над чеком.
        /// </summary>
        internal static string Atol_HeaderText
        {
            get
            {
                return ResourceManager.GetString("Atol.HeaderText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Вывод ФИО кассира при печати чека прихода.
        /// </summary>
        internal static string Atol_PrintCashierName
        {
            get
            {
                return ResourceManager.GetString("Atol.PrintCashierName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Печататать номер документа.
        /// </summary>
        internal static string Atol_PrintDocumentNumber
        {
            get
            {
                return ResourceManager.GetString("Atol.PrintDocumentNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Печать документа открытия смены по команде &quot;Открыть смену&quot; (Падёж кассира по умолчанию).
        /// </summary>
        internal static string Atol_PrintOpeningShiftDocument
        {
            get
            {
                return ResourceManager.GetString("Atol.PrintOpeningShiftDocument", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Вывод названия чека при печати чека прихода.
        /// </summary>
        internal static string Atol_PrintSaleCheckName
        {
            get
            {
                return ResourceManager.GetString("Atol.PrintSaleCheckName", resourceCulture);
            }
        }

        /// <summary>
        ///    Looks up a localized string similar to Вывод имени отдела при печати чека прихода.
        /// </summary>
        internal static string Atol_PrintSectionName
        {
            get
            {
                return ResourceManager.GetString("Atol.PrintSectionName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Вывод номера отдела при печати чека прихода.
        /// </summary>
        internal static string Atol_PrintSectionNumber
        {
            get
            {
                return ResourceManager.GetString("Atol.PrintSectionNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Размер интервала.
        /// </summary>
        internal static string Atol_Spacing
        {
            get
            {
                return ResourceManager.GetString("Atol.Spacing", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Обнуление счетчика чеков.
        /// </summary>
        internal static string Atol_ZeroingCheckCounter
        {
            get
            {
                return ResourceManager.GetString("Atol.ZeroingCheckCounter", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Это информационное сообщение?.
        /// </summary>
        internal static string BaloonAction_IsError
        {
            get
            {
                return ResourceManager.GetString("BaloonAction.IsError", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Время показа подсказки (в секундах).
        /// </summary>
        internal static string BaloonAction_Seconds
        {
            get
            {
                return ResourceManager.GetString("BaloonAction.Seconds", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст.
        /// </summary>
        internal static string BaloonAction_Text
        {
            get
            {
                return ResourceManager.GetString("BaloonAction.Text", resourceCulture);
            }
        }

        /// <summary>
        ///    Looks up a localized string similar to Штриход.
        /// </summary>
        internal static string Barcode
        {
            get
            {
                return ResourceManager.GetString("Barcode", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сразу.
        /// </summary>
        internal static string CancelAction_Immediately
        {
            get
            {
                return ResourceManager.GetString("CancelAction.Immediately", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст для отмены.
        /// </summary>
        internal static string CancelText
        {
            get
            {
                return ResourceManager.GetString("CancelText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип отмены.
        /// </summary>
        internal static string CancelType
        {
            get
            {
                return ResourceManager.GetString("CancelType", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль администратора.
        /// </summary>
        internal static string CashRegister_AdminPassword
        {
            get
            {
                return ResourceManager.GetString("CashRegister.AdminPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы можете закрыть смену на кассе. Вы уверены?.
        /// </summary>
        internal static string CashRegister_MessageCloseShift
        {
            get
            {
                return ResourceManager.GetString("CashRegister.MessageCloseShift", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщение при открытии смены.
        /// </summary>
        internal static string CashRegister_MessageOpenShift
        {
            get
            {
                return ResourceManager.GetString("CashRegister.MessageOpenShift", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщение при открытии смены в течении 24 часов.
        /// </summary>
        internal static string CashRegister_MessageOpenShift24
        {
            get
            {
                return ResourceManager.GetString("CashRegister.MessageOpenShift24", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Название раздела 1.
        /// </summary>
        internal static string CashRegister_SectionName1
        {
            get
            {
                return ResourceManager.GetString("CashRegister.SectionName1", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Название раздела 10.
        /// </summary>
        internal static string CashRegister_SectionName10
        {
            get
            {
                return ResourceManager.GetString("CashRegister.SectionName10", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Название раздела 11.
        /// </summary>
        internal static string CashRegister_SectionName11
        {
            get
            {
                return ResourceManager.GetString("CashRegister.SectionName11", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Название раздела 12.
        /// </summary>
        internal static string CashRegister_SectionName12
        {
            get
            {
                return ResourceManager.GetString("CashRegister.SectionName12", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Название раздела 13.
        /// </summary>
        internal static string CashRegister_SectionName13
        {
            get
            {
                return ResourceManager.GetString("CashRegister.SectionName13", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Название раздела 14.
        /// </summary>
        internal static string CashRegister_SectionName14
        {
            get
            {
                return ResourceManager.GetString("CashRegister.SectionName14", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Название раздела 15.
        /// </summary>
        internal static string CashRegister_SectionName15
        {
            get
            {
                return ResourceManager.GetString("CashRegister.SectionName15", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Название раздела 2.
        /// </summary>
        internal static string CashRegister_SectionName2
        {
            get
            {
                return ResourceManager.GetString("CashRegister.SectionName2", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Название раздела 3.
        /// </summary>
        internal static string CashRegister_SectionName3
        {
            get
            {
                return ResourceManager.GetString("CashRegister.SectionName3", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Название раздела 4.
        /// </summary>
        internal static string CashRegister_SectionName4
        {
            get
            {
                return ResourceManager.GetString("CashRegister.SectionName4", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Название раздела 5.
        /// </summary>
        internal static string CashRegister_SectionName5
        {
            get
            {
                return ResourceManager.GetString("CashRegister.SectionName5", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Название раздела 6.
        /// </summary>
        internal static string CashRegister_SectionName6
        {
            get
            {
                return ResourceManager.GetString("CashRegister.SectionName6", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Название раздела 7.
        /// </summary>
        internal static string CashRegister_SectionName7
        {
            get
            {
                return ResourceManager.GetString("CashRegister.SectionName7", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Название раздела 8.
        /// </summary>
        internal static string CashRegister_SectionName8
        {
            get
            {
                return ResourceManager.GetString("CashRegister.SectionName8", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Название раздела 9.
        /// </summary>
        internal static string CashRegister_SectionName9
        {
            get
            {
                return ResourceManager.GetString("CashRegister.SectionName9", resourceCulture);
            }
        }

        /// <summary>
        ///    Looks up a localized string similar to Пароль пользователя.
        /// </summary>
        internal static string CashRegister_UserPassword
        {
            get
            {
                return ResourceManager.GetString("CashRegister.UserPassword", resourceCulture);
            }
        }

        /// <summary>
        ///    Looks up a localized string similar to Идентификаторы классификаторов.
        /// </summary>
        internal static string Cell_ClassificatorIds
        {
            get
            {
                return ResourceManager.GetString("Cell.ClassificatorIds", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание.
        /// </summary>
        internal static string Cell_Description
        {
            get
            {
                return ResourceManager.GetString("Cell.Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Название.
        /// </summary>
        internal static string Cell_Name
        {
            get
            {
                return ResourceManager.GetString("Cell.Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Искать ячейку из заголовка документа.
        /// </summary>
        internal static string CellSelectAction_CheckInDocument
        {
            get
            {
                return ResourceManager.GetString("CellSelectAction.CheckInDocument", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при попытке выбора несуществующей ячейки.
        /// </summary>
        internal static string CellSelectAction_NotExistedCellErrorText
        {
            get
            {
                return ResourceManager.GetString("CellSelectAction.NotExistedCellErrorText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при выборе ячейки, которой нет в документе (режим проверок).
        /// </summary>
        internal static string CellSelectAction_NotFoundInDocErrorDirection
        {
            get
            {
                return ResourceManager.GetString("CellSelectAction.NotFoundInDocErrorDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ячейки нет в документе.
        /// </summary>
        internal static string CellSelectAction_NotFoundInDocErrorText
        {
            get
            {
                return ResourceManager.GetString("CellSelectAction.NotFoundInDocErrorText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Искать ячейку в склад.
        /// </summary>
        internal static string CellSelectAction_SelectingStorage
        {
            get
            {
                return ResourceManager.GetString("CellSelectAction.SelectingStorage", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст для выбора ячейки.
        /// </summary>
        internal static string CellSelectAction_SelectionText
        {
            get
            {
                return ResourceManager.GetString("CellSelectAction.SelectionText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Назначить ячейку для текущей переменной буфера.
        /// </summary>
        internal static string CellSelectAction_SetForBuffer
        {
            get
            {
                return ResourceManager.GetString("CellSelectAction.SetForBuffer", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Направление при выборе ячейки.
        /// </summary>
        internal static string CellSelectAction_SucsessSelectCellDirection
        {
            get
            {
                return ResourceManager.GetString("CellSelectAction.SucsessSelectCellDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Идентификаторы выборочных значений классификатора.
        /// </summary>
        internal static string ClassificatorCondition_ExclusiveIds
        {
            get
            {
                return ResourceManager.GetString("ClassificatorCondition.ExclusiveIds", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Идентификаторы групп сложного классификатора (через запятую).
        /// </summary>
        internal static string ClassificatorCondition_InclusiveIds
        {
            get
            {
                return ResourceManager.GetString("ClassificatorCondition.InclusiveIds", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверить или задать классификатор для объекта.
        /// </summary>
        internal static string ClassificatorCondition_Object
        {
            get
            {
                return ResourceManager.GetString("ClassificatorCondition.Object", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверять наличие имеющихся в документе.
        /// </summary>
        internal static string ClassificatorCondition_SearchInDocument
        {
            get
            {
                return ResourceManager.GetString("ClassificatorCondition.SearchInDocument", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Выборочный.
        /// </summary>
        internal static string ClassificatorType_Exclusive
        {
            get
            {
                return ResourceManager.GetString("ClassificatorType.Exclusive", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст ошибки при отсутствии значения.
        /// </summary>
        internal static string ClassificatorUsingAction_NotFoundErrorText
        {
            get
            {
                return ResourceManager.GetString("ClassificatorUsingAction.NotFoundErrorText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Задать значение классификатора в текущем документе.
        /// </summary>
        internal static string ClassificatorUsingAction_SetForDocument
        {
            get
            {
                return ResourceManager.GetString("ClassificatorUsingAction.SetForDocument", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Задать значение классификатора для первого склада в документе.
        /// </summary>
        internal static string ClassificatorUsingAction_SetForFirstStorage
        {
            get
            {
                return ResourceManager.GetString("ClassificatorUsingAction.SetForFirstStorage", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Задать значение классификатора для последней отсканированной продукции.
        /// </summary>
        internal static string ClassificatorUsingAction_SetForProduct
        {
            get
            {
                return ResourceManager.GetString("ClassificatorUsingAction.SetForProduct", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Задать значение классификатора для второго склада в документе.
        /// </summary>
        internal static string ClassificatorUsingAction_SetForSecondStorage
        {
            get
            {
                return ResourceManager.GetString("ClassificatorUsingAction.SetForSecondStorage", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Идентификатор типа классификатора.
        /// </summary>
        internal static string ClassificatorUsingAction_TypeId
        {
            get
            {
                return ResourceManager.GetString("ClassificatorUsingAction.TypeId", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Очистить все переменные сессии.
        /// </summary>
        internal static string ClearSessionAction_All
        {
            get
            {
                return ResourceManager.GetString("ClearSessionAction.All", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ключи (через запятую).
        /// </summary>
        internal static string ClearSessionAction_KeyNames
        {
            get
            {
                return ResourceManager.GetString("ClearSessionAction.KeyNames", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Способ объединения.
        /// </summary>
        internal static string ConditionAction_CombineType
        {
            get
            {
                return ResourceManager.GetString("ConditionAction.CombineType", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Выражение.
        /// </summary>
        internal static string ConditionAction_Expression
        {
            get
            {
                return ResourceManager.GetString("ConditionAction.Expression", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Если условие не выполняется.
        /// </summary>
        internal static string ConditionAction_NoDirection
        {
            get
            {
                return ResourceManager.GetString("ConditionAction.NoDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Если условие выполняется.
        /// </summary>
        internal static string ConditionAction_YesDirection
        {
            get
            {
                return ResourceManager.GetString("ConditionAction.YesDirection", resourceCulture);
            }
        }

        /// <summary>
        ///    Looks up a localized string similar to Перед началом обмена с концом обмена добавление документов невозможно.
        /// </summary>
        internal static string ConnectorTypical_DocumentAddingHandler
        {
            get
            {
                return ResourceManager.GetString("ConnectorTypical.DocumentAddingHandler", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль уровня доступа.
        /// </summary>
        internal static string CRAction_AccessPassword
        {
            get
            {
                return ResourceManager.GetString("CRAction.AccessPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Данные.
        /// </summary>
        internal static string CRAction_ActionData
        {
            get
            {
                return ResourceManager.GetString("CRAction.ActionData", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль администратора.
        /// </summary>
        internal static string CRAction_AdminPassword
        {
            get
            {
                return ResourceManager.GetString("CRAction.AdminPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сумма в другой валюте.
        /// </summary>
        internal static string CRAction_AnotherSum
        {
            get
            {
                return ResourceManager.GetString("CRAction.AnotherSum", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя пользователя кассы.
        /// </summary>
        internal static string CRAction_CashRegisterUserName
        {
            get
            {
                return ResourceManager.GetString("CRAction.CashRegisterUserName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль пользователя кассы.
        /// </summary>
        internal static string CRAction_CashRegisterUserPassword
        {
            get
            {
                return ResourceManager.GetString("CRAction.CashRegisterUserPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на ИНН клиента.
        /// </summary>
        internal static string CRAction_ClientINN
        {
            get
            {
                return ResourceManager.GetString("CRAction.ClientINN", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Наименование клиента.
        /// </summary>
        internal static string CRAction_ClientName
        {
            get
            {
                return ResourceManager.GetString("CRAction.ClientName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Наименование чека коррекции.
        /// </summary>
        internal static string CRAction_CorrectionReceiptName
        {
            get
            {
                return ResourceManager.GetString("CRAction.CorrectionReceiptName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата документа для чека коррекции.
        /// </summary>
        internal static string CRAction_CorrectionReceiptSourceDocDate
        {
            get
            {
                return ResourceManager.GetString("CRAction.CorrectionReceiptSourceDocDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер документа для чека коррекции.
        /// </summary>
        internal static string CRAction_CorrectionReceiptSourceDocNumber
        {
            get
            {
                return ResourceManager.GetString("CRAction.CorrectionReceiptSourceDocNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип чека коррекции.
        /// </summary>
        internal static string CRAction_CorrectionReceiptType
        {
            get
            {
                return ResourceManager.GetString("CRAction.CorrectionReceiptType", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сумма, оплаченная кредитом.
        /// </summary>
        internal static string CRAction_CreditSum
        {
            get
            {
                return ResourceManager.GetString("CRAction.CreditSum", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сумма, оплаченная электронными деньгами.
        /// </summary>
        internal static string CRAction_ElectronicMoney
        {
            get
            {
                return ResourceManager.GetString("CRAction.ElectronicMoney", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Для операции не выбран ККМ.
        /// </summary>
        internal static string CRAction_ErrorCRSettingsNotSelected
        {
            get
            {
                return ResourceManager.GetString("CRAction.ErrorCRSettingsNotSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сумма акциза.
        /// </summary>
        internal static string CRAction_ExciseSum
        {
            get
            {
                return ResourceManager.GetString("CRAction.ExciseSum", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Примечание в конце чека.
        /// </summary>
        internal static string CRAction_FooterText
        {
            get
            {
                return ResourceManager.GetString("CRAction.FooterText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Комментарий в шапке чека.
        /// </summary>
        internal static string CRAction_HeaderText
        {
            get
            {
                return ResourceManager.GetString("CRAction.HeaderText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Штрих-код товара в чеке.
        /// </summary>
        internal static string CRAction_OperationBarcode
        {
            get
            {
                return ResourceManager.GetString("CRAction.OperationBarcode", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Цена товара в чеке.
        /// </summary>
        internal static string CRAction_OperationPrice
        {
            get
            {
                return ResourceManager.GetString("CRAction.OperationPrice", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество товара в чеке.
        /// </summary>
        internal static string CRAction_OperationQuantity
        {
            get
            {
                return ResourceManager.GetString("CRAction.OperationQuantity", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Раздел в чеке.
        /// </summary>
        internal static string CRAction_OperationSection
        {
            get
            {
                return ResourceManager.GetString("CRAction.OperationSection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ставка налогообложения.
        /// </summary>
        internal static string CRAction_OperationTaxRate
        {
            get
            {
                return ResourceManager.GetString("CRAction.OperationTaxRate", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст строки чека.
        /// </summary>
        internal static string CRAction_OperationText
        {
            get
            {
                return ResourceManager.GetString("CRAction.OperationText", resourceCulture);
            }
        }

        /// <summary>
        ///    Looks up a localized string similar to Сумма расходов, понесенные платежным агентом, в валюте, в которой приём средств осуществлялся от покупателя.
        /// </summary>
        internal static string CRAction_PayAgentFee
        {
            get
            {
                return ResourceManager.GetString("CRAction.PayAgentFee", resourceCulture);
            }
        }

        /// <summary>
        ///    Looks up a localized string similar to Телефон платежного агента.
        /// </summary>
        internal static string CRAction_PayAgentPhone
        {
            get
            {
                return ResourceManager.GetString("CRAction.PayAgentPhone", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Вознаграждение банковского платёжного агента.
        /// </summary>
        internal static string CRAction_PayBankAgentFee
        {
            get
            {
                return ResourceManager.GetString("CRAction.PayBankAgentFee", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Наименование операции банковского платёжного агента.
        /// </summary>
        internal static string CRAction_PayBankAgentOperationName
        {
            get
            {
                return ResourceManager.GetString("CRAction.PayBankAgentOperationName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Телефон операции банковского платёжного агента.
        /// </summary>
        internal static string CRAction_PayBankAgentPhone
        {
            get
            {
                return ResourceManager.GetString("CRAction.PayBankAgentPhone", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Адрес банковского платёжного агента.
        /// </summary>
        internal static string CRAction_PayBankAgentTransmitOperatorAddress
        {
            get
            {
                return ResourceManager.GetString("CRAction.PayBankAgentTransmitOperatorAddress", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на ИНН банковского платёжного агента.
        /// </summary>
        internal static string CRAction_PayBankAgentTransmitOperatorINN
        {
            get
            {
                return ResourceManager.GetString("CRAction.PayBankAgentTransmitOperatorINN", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Наименование банковского платёжного агента.
        /// </summary>
        internal static string CRAction_PayBankAgentTransmitOperatorName
        {
            get
            {
                return ResourceManager.GetString("CRAction.PayBankAgentTransmitOperatorName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Телефон банковского платёжного агента.
        /// </summary>
        internal static string CRAction_PayBankAgentTransmitOperatorPhone
        {
            get
            {
                return ResourceManager.GetString("CRAction.PayBankAgentTransmitOperatorPhone", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Наименование операции банковского платежного субагента.
        /// </summary>
        internal static string CRAction_PayBankSubAgentOperationName
        {
            get
            {
                return ResourceManager.GetString("CRAction.PayBankSubAgentOperationName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Телефон операции банковского платежного субагента.
        /// </summary>
        internal static string CRAction_PayBankSubAgentPhone
        {
            get
            {
                return ResourceManager.GetString("CRAction.PayBankSubAgentPhone", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Телефон.
        /// </summary>
        internal static string CRAction_PayRecvOperatorPhone
        {
            get
            {
                return ResourceManager.GetString("CRAction.PayRecvOperatorPhone", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Телефон платежного субагента.
        /// </summary>
        internal static string CRAction_PaySubAgentPhone
        {
            get
            {
                return ResourceManager.GetString("CRAction.PaySubAgentPhone", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Место расчета.
        /// </summary>
        internal static string CRAction_PlaceOfPayment
        {
            get
            {
                return ResourceManager.GetString("CRAction.PlaceOfPayment", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Скидка в строке чека.
        /// </summary>
        internal static string CRAction_PositionDiscount
        {
            get
            {
                return ResourceManager.GetString("CRAction.PositionDiscount", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Способ проведения платежа.
        /// </summary>
        internal static string CRAction_PositionPaymentType
        {
            get
            {
                return ResourceManager.GetString("CRAction.PositionPaymentType", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сумма строки чека.
        /// </summary>
        internal static string CRAction_PositionSum
        {
            get
            {
                return ResourceManager.GetString("CRAction.PositionSum", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Признак расчета товара в чеке.
        /// </summary>
        internal static string CRAction_PositionType
        {
            get
            {
                return ResourceManager.GetString("CRAction.PositionType", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сумма, оплаченная предоплатой (зачётом аванса).
        /// </summary>
        internal static string CRAction_PrepaymentSum
        {
            get
            {
                return ResourceManager.GetString("CRAction.PrepaymentSum", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Печатать слип-чек.
        /// </summary>
        internal static string CRAction_PrintSlip
        {
            get
            {
                return ResourceManager.GetString("CRAction.PrintSlip", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество копий слип-чека.
        /// </summary>
        internal static string CRAction_PrintSlipCount
        {
            get
            {
                return ResourceManager.GetString("CRAction.PrintSlipCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество печатаемых шаблонов чека.
        /// </summary>
        internal static string CRAction_PrintTemplateCount
        {
            get
            {
                return ResourceManager.GetString("CRAction.PrintTemplateCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя печатаемого шаблона чека.
        /// </summary>
        internal static string CRAction_PrintTemplateName
        {
            get
            {
                return ResourceManager.GetString("CRAction.PrintTemplateName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль пользователя.
        /// </summary>
        internal static string CRAction_UserPassword
        {
            get
            {
                return ResourceManager.GetString("CRAction.UserPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Код товара (12 байт).
        /// </summary>
        internal static string CRAction_WareCode
        {
            get
            {
                return ResourceManager.GetString("CRAction.WareCode", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер декларации.
        /// </summary>
        internal static string CRAction_WareDeclarationNumber
        {
            get
            {
                return ResourceManager.GetString("CRAction.WareDeclarationNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Страна происхождения товара.
        /// </summary>
        internal static string CRAction_WareMadeIn
        {
            get
            {
                return ResourceManager.GetString("CRAction.WareMadeIn", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль уровня доступа.
        /// </summary>
        internal static string CRCashboxAction_AccessPassword
        {
            get
            {
                return ResourceManager.GetString("CRCashboxAction.AccessPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль администратора.
        /// </summary>
        internal static string CRCashboxAction_AdminPassword
        {
            get
            {
                return ResourceManager.GetString("CRCashboxAction.AdminPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Для операции не выбран ККМ.
        /// </summary>
        internal static string CRCashboxAction_ErrorCRSettingsNotSelected
        {
            get
            {
                return ResourceManager.GetString("CRCashboxAction.ErrorCRSettingsNotSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль пользователя.
        /// </summary>
        internal static string CRCashboxAction_UserPassword
        {
            get
            {
                return ResourceManager.GetString("CRCashboxAction.UserPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль уровня доступа.
        /// </summary>
        internal static string CRCloseShiftAction_AccessPassword
        {
            get
            {
                return ResourceManager.GetString("CRCloseShiftAction.AccessPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль администратора.
        /// </summary>
        internal static string CRCloseShiftAction_AdminPassword
        {
            get
            {
                return ResourceManager.GetString("CRCloseShiftAction.AdminPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Для операции не выбран ККМ.
        /// </summary>
        internal static string CRCloseShiftAction_ErrorCRSettingsNotSelected
        {
            get
            {
                return ResourceManager.GetString("CRCloseShiftAction.ErrorCRSettingsNotSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль пользователя.
        /// </summary>
        internal static string CRCloseShiftAction_UserPassword
        {
            get
            {
                return ResourceManager.GetString("CRCloseShiftAction.UserPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль уровня доступа.
        /// </summary>
        internal static string CROpenShiftAction_AccessPassword
        {
            get
            {
                return ResourceManager.GetString("CROpenShiftAction.AccessPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль администратора.
        /// </summary>
        internal static string CROpenShiftAction_AdminPassword
        {
            get
            {
                return ResourceManager.GetString("CROpenShiftAction.AdminPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Для операции не выбран ККМ.
        /// </summary>
        internal static string CROpenShiftAction_ErrorCRSettingsNotSelected
        {
            get
            {
                return ResourceManager.GetString("CROpenShiftAction.ErrorCRSettingsNotSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль пользователя.
        /// </summary>
        internal static string CROpenShiftAction_UserPassword
        {
            get
            {
                return ResourceManager.GetString("CROpenShiftAction.UserPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Действия по сотруднику/отделу.
        /// </summary>
        internal static string CRPrintByDate_BySectionOrShift
        {
            get
            {
                return ResourceManager.GetString("CRPrintByDate.BySectionOrShift", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата начала периода.
        /// </summary>
        internal static string CRPrintByDate_DateFrom
        {
            get
            {
                return ResourceManager.GetString("CRPrintByDate.DateFrom", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата конца периода.
        /// </summary>
        internal static string CRPrintByDate_DateTo
        {
            get
            {
                return ResourceManager.GetString("CRPrintByDate.DateTo", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Не выбрана касса.
        /// </summary>
        internal static string CRPrintByDate_ErrorCRNotSelected
        {
            get
            {
                return ResourceManager.GetString("CRPrintByDate.ErrorCRNotSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Для операции не выбран ККМ.
        /// </summary>
        internal static string CRPrintByDate_ErrorCRSettingsNotSelected
        {
            get
            {
                return ResourceManager.GetString("CRPrintByDate.ErrorCRSettingsNotSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Направление при ошибке.
        /// </summary>
        internal static string CRPrintByDate_ErrorDirection
        {
            get
            {
                return ResourceManager.GetString("CRPrintByDate.ErrorDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет полностью.
        /// </summary>
        internal static string CRPrintByDate_FullReport
        {
            get
            {
                return ResourceManager.GetString("CRPrintByDate.FullReport", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер кассы.
        /// </summary>
        internal static string CRPrintByDate_Register
        {
            get
            {
                return ResourceManager.GetString("CRPrintByDate.Register", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки ККМ.
        /// </summary>
        internal static string CRPrintByDate_RegisterSettings
        {
            get
            {
                return ResourceManager.GetString("CRPrintByDate.RegisterSettings", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Действие по сотруднику/отделу.
        /// </summary>
        internal static string CRPrintByShift_BySectionOrShift
        {
            get
            {
                return ResourceManager.GetString("CRPrintByShift.BySectionOrShift", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Не выбрана касса.
        /// </summary>
        internal static string CRPrintByShift_ErrorCRNotSelected
        {
            get
            {
                return ResourceManager.GetString("CRPrintByShift.ErrorCRNotSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Для операции не выбран ККМ.
        /// </summary>
        internal static string CRPrintByShift_ErrorCRSettingsNotSelected
        {
            get
            {
                return ResourceManager.GetString("CRPrintByShift.ErrorCRSettingsNotSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Направление при ошибке.
        /// </summary>
        internal static string CRPrintByShift_ErrorDirection
        {
            get
            {
                return ResourceManager.GetString("CRPrintByShift.ErrorDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет полностью.
        /// </summary>
        internal static string CRPrintByShift_FullReport
        {
            get
            {
                return ResourceManager.GetString("CRPrintByShift.FullReport", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер кассы.
        /// </summary>
        internal static string CRPrintByShift_Register
        {
            get
            {
                return ResourceManager.GetString("CRPrintByShift.Register", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки ККМ.
        /// </summary>
        internal static string CRPrintByShift_RegisterSettings
        {
            get
            {
                return ResourceManager.GetString("CRPrintByShift.RegisterSettings", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сменя от.
        /// </summary>
        internal static string CRPrintByShift_ShiftFrom
        {
            get
            {
                return ResourceManager.GetString("CRPrintByShift.ShiftFrom", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сменя по.
        /// </summary>
        internal static string CRPrintByShift_ShiftTo
        {
            get
            {
                return ResourceManager.GetString("CRPrintByShift.ShiftTo", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер документа.
        /// </summary>
        internal static string CRPrintDocumentByNumber_DocumentNumber
        {
            get
            {
                return ResourceManager.GetString("CRPrintDocumentByNumber.DocumentNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Не выбрана касса.
        /// </summary>
        internal static string CRPrintDocumentByNumber_ErrorCRNotSelected
        {
            get
            {
                return ResourceManager.GetString("CRPrintDocumentByNumber.ErrorCRNotSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Для операции не выбран ККМ.
        /// </summary>
        internal static string CRPrintDocumentByNumber_ErrorCRSettingsNotSelected
        {
            get
            {
                return ResourceManager.GetString("CRPrintDocumentByNumber.ErrorCRSettingsNotSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Направление при ошибке.
        /// </summary>
        internal static string CRPrintDocumentByNumber_ErrorDirection
        {
            get
            {
                return ResourceManager.GetString("CRPrintDocumentByNumber.ErrorDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер кассы.
        /// </summary>
        internal static string CRPrintDocumentByNumber_Register
        {
            get
            {
                return ResourceManager.GetString("CRPrintDocumentByNumber.Register", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки ККМ.
        /// </summary>
        internal static string CRPrintDocumentByNumber_RegisterSettings
        {
            get
            {
                return ResourceManager.GetString("CRPrintDocumentByNumber.RegisterSettings", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Не выбрана касса.
        /// </summary>
        internal static string CRPrintShiftTotal_ErrorCRNotSelected
        {
            get
            {
                return ResourceManager.GetString("CRPrintShiftTotal.ErrorCRNotSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Для операции не выбран ККМ.
        /// </summary>
        internal static string CRPrintShiftTotal_ErrorCRSettingsNotSelected
        {
            get
            {
                return ResourceManager.GetString("CRPrintShiftTotal.ErrorCRSettingsNotSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Направление при ошибке.
        /// </summary>
        internal static string CRPrintShiftTotal_ErrorDirection
        {
            get
            {
                return ResourceManager.GetString("CRPrintShiftTotal.ErrorDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер кассы.
        /// </summary>
        internal static string CRPrintShiftTotal_Register
        {
            get
            {
                return ResourceManager.GetString("CRPrintShiftTotal.Register", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки ККМ.
        /// </summary>
        internal static string CRPrintShiftTotal_RegisterSettings
        {
            get
            {
                return ResourceManager.GetString("CRPrintShiftTotal.RegisterSettings", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер смены.
        /// </summary>
        internal static string CRPrintShiftTotal_ShiftNumber
        {
            get
            {
                return ResourceManager.GetString("CRPrintShiftTotal.ShiftNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Не выбрана касса.
        /// </summary>
        internal static string CRPrintTotalCalcStatus_ErrorCRNotSelected
        {
            get
            {
                return ResourceManager.GetString("CRPrintTotalCalcStatus.ErrorCRNotSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Для операции не выбран ККМ.
        /// </summary>
        internal static string CRPrintTotalCalcStatus_ErrorCRSettingsNotSelected
        {
            get
            {
                return ResourceManager.GetString("CRPrintTotalCalcStatus.ErrorCRSettingsNotSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Направление при ошибке.
        /// </summary>
        internal static string CRPrintTotalCalcStatus_ErrorDirection
        {
            get
            {
                return ResourceManager.GetString("CRPrintTotalCalcStatus.ErrorDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер кассы.
        /// </summary>
        internal static string CRPrintTotalCalcStatus_Register
        {
            get
            {
                return ResourceManager.GetString("CRPrintTotalCalcStatus.Register", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки ККМ.
        /// </summary>
        internal static string CRPrintTotalCalcStatus_RegisterSettings
        {
            get
            {
                return ResourceManager.GetString("CRPrintTotalCalcStatus.RegisterSettings", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Не выбрана касса.
        /// </summary>
        internal static string CRPrintXReport_ErrorCRNotSelected
        {
            get
            {
                return ResourceManager.GetString("CRPrintXReport.ErrorCRNotSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Для операции не выбран ККМ.
        /// </summary>
        internal static string CRPrintXReport_ErrorCRSettingsNotSelected
        {
            get
            {
                return ResourceManager.GetString("CRPrintXReport.ErrorCRSettingsNotSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Направление при ошибке.
        /// </summary>
        internal static string CRPrintXReport_ErrorDirection
        {
            get
            {
                return ResourceManager.GetString("CRPrintXReport.ErrorDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Напечатать.
        /// </summary>
        internal static string CRPrintXReport_NeedPrint
        {
            get
            {
                return ResourceManager.GetString("CRPrintXReport.NeedPrint", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер кассы.
        /// </summary>
        internal static string CRPrintXReport_Register
        {
            get
            {
                return ResourceManager.GetString("CRPrintXReport.Register", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки ККМ.
        /// </summary>
        internal static string CRPrintXReport_RegisterSettings
        {
            get
            {
                return ResourceManager.GetString("CRPrintXReport.RegisterSettings", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Код переменной для возвращаемой строки.
        /// </summary>
        internal static string CRPrintXReport_ReportData
        {
            get
            {
                return ResourceManager.GetString("CRPrintXReport.ReportData", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбранный ККМ.
        /// </summary>
        internal static string CRSelectAction_SelectedCashRegister
        {
            get
            {
                return ResourceManager.GetString("CRSelectAction.SelectedCashRegister", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Не выбрана касса.
        /// </summary>
        internal static string CRSelectTemplateAction_ErrorCRNotSelected
        {
            get
            {
                return ResourceManager.GetString("CRSelectTemplateAction.ErrorCRNotSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Если да, то номер даты.
        /// </summary>
        internal static string DateTimeAction_DateNumber
        {
            get
            {
                return ResourceManager.GetString("DateTimeAction.DateNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сколько прибавить или отнять, выражается в секундах.
        /// </summary>
        internal static string DateTimeAction_DateTarget
        {
            get
            {
                return ResourceManager.GetString("DateTimeAction.DateTarget", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат конвертации метки времени.
        /// </summary>
        internal static string DateTimeAction_Format
        {
            get
            {
                return ResourceManager.GetString("DateTimeAction.Format", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Заменить текущей датой.
        /// </summary>
        internal static string DateTimeAction_SetCurrentDate
        {
            get
            {
                return ResourceManager.GetString("DateTimeAction.SetCurrentDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сделать текущей для переменной если поступило значение.
        /// </summary>
        internal static string DateTimeAction_SetForBuffer
        {
            get
            {
                return ResourceManager.GetString("DateTimeAction.SetForBuffer", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Наличие в первом складе значения.
        /// </summary>
        internal static string DocumentInfoAction_FilterByFirstStorage
        {
            get
            {
                return ResourceManager.GetString("DocumentInfoAction.FilterByFirstStorage", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Наличие во втором складе значения.
        /// </summary>
        internal static string DocumentInfoAction_FilterBySecondStorage
        {
            get
            {
                return ResourceManager.GetString("DocumentInfoAction.FilterBySecondStorage", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Открывать содержимое документа.
        /// </summary>
        internal static string DocumentInfoAction_OpenContent
        {
            get
            {
                return ResourceManager.GetString("DocumentInfoAction.OpenContent", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Показать текущие строки документа.
        /// </summary>
        internal static string DocumentInfoAction_ShowCurrentItems
        {
            get
            {
                return ResourceManager.GetString("DocumentInfoAction.ShowCurrentItems", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Автообмен при обновлении.
        /// </summary>
        internal static string DocumentTableInfo_AutoExchangeDeviceOnUpdate
        {
            get
            {
                return ResourceManager.GetString("DocumentTableInfo.AutoExchangeDeviceOnUpdate", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Какое поле использовать в комбинации с ВСД.
        /// </summary>
        internal static string DocumentTableInfo_DeviceSide
        {
            get
            {
                return ResourceManager.GetString("DocumentTableInfo.DeviceSide", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Какое поле использовать в комбинации с ВСД.
        /// </summary>
        internal static string DocumentTableInfo_ErpSide
        {
            get
            {
                return ResourceManager.GetString("DocumentTableInfo.ErpSide", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Способ определения ссылки.
        /// </summary>
        internal static string DocumentTableInfo_Method
        {
            get
            {
                return ResourceManager.GetString("DocumentTableInfo.Method", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Искать только локальные совпадения.
        /// </summary>
        internal static string DocumentTableInfo_OnlyLocal
        {
            get
            {
                return ResourceManager.GetString("DocumentTableInfo.OnlyLocal", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Порядок поиска по настройкам подключения.
        /// </summary>
        internal static string DocumentTableInfo_SearchOrder
        {
            get
            {
                return ResourceManager.GetString("DocumentTableInfo.SearchOrder", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Порядок поиска по информационной базе.
        /// </summary>
        internal static string DocumentTableInfo_ServerSearchPriority
        {
            get
            {
                return ResourceManager.GetString("DocumentTableInfo.ServerSearchPriority", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Поле со стороны информационной базы.
        /// </summary>
        internal static string DocumentTableInfo_ServerSide
        {
            get
            {
                return ResourceManager.GetString("DocumentTableInfo.ServerSide", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновлять значения при запросе.
        /// </summary>
        internal static string DocumentTableInfo_UpdatePeriod
        {
            get
            {
                return ResourceManager.GetString("DocumentTableInfo.UpdatePeriod", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешить выгрузку данных в документы сервера.
        /// </summary>
        internal static string DocumentType_AllowExchangeDataForServerDocs
        {
            get
            {
                return ResourceManager.GetString("DocumentType.AllowExchangeDataForServerDocs", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешить удаление документов.
        /// </summary>
        internal static string DocumentType_AllowRemoveDocuments
        {
            get
            {
                return ResourceManager.GetString("DocumentType.AllowRemoveDocuments", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Перед получением документов запрашивать выбор склада.
        /// </summary>
        internal static string DocumentType_AskWarehouseBeforeDocumentSelection
        {
            get
            {
                return ResourceManager.GetString("DocumentType.AskWarehouseBeforeDocumentSelection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Автоматически создавать новый документ при добавлении.
        /// </summary>
        internal static string DocumentType_AutoCreateNewDocument
        {
            get
            {
                return ResourceManager.GetString("DocumentType.AutoCreateNewDocument", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Автоматически открывать при получении только один документ.
        /// </summary>
        internal static string DocumentType_AutoOpenSigleDocument
        {
            get
            {
                return ResourceManager.GetString("DocumentType.AutoOpenSigleDocument", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Автоматически начинать создание нового.
        /// </summary>
        internal static string DocumentType_AutoStartNewDocumentCreation
        {
            get
            {
                return ResourceManager.GetString("DocumentType.AutoStartNewDocumentCreation", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Автоматически начинать создание нового, при пустом списке.
        /// </summary>
        internal static string DocumentType_AutoStartNewDocumentCreationForEmptyList
        {
            get
            {
                return ResourceManager.GetString("DocumentType.AutoStartNewDocumentCreationForEmptyList", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Продукция выбирается экраном сканирования.
        /// </summary>
        internal static string DocumentType_BarcodeDocumentSelection
        {
            get
            {
                return ResourceManager.GetString("DocumentType.BarcodeDocumentSelection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Дополнительные действия при открытии.
        /// </summary>
        internal static string DocumentType_BeforeDocumentOpeningOperation
        {
            get
            {
                return ResourceManager.GetString("DocumentType.BeforeDocumentOpeningOperation", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Цвет кнопки при наличии строк в документе.
        /// </summary>
        internal static string DocumentType_ButtonColor
        {
            get
            {
                return ResourceManager.GetString("DocumentType.ButtonColor", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Использовать штриход для документа.
        /// </summary>
        internal static string DocumentType_CheckServerBarcodes
        {
            get
            {
                return ResourceManager.GetString("DocumentType.CheckServerBarcodes", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешить создание из клиента.
        /// </summary>
        internal static string DocumentType_ClientCreating
        {
            get
            {
                return ResourceManager.GetString("DocumentType.ClientCreating", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Оставаться в документе после закрытия (когда закончили создавать одну строку).
        /// </summary>
        internal static string DocumentType_Cyclic
        {
            get
            {
                return ResourceManager.GetString("DocumentType.Cyclic", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Задержка перед открытием.
        /// </summary>
        internal static string DocumentType_DefaultMainButtonHeight
        {
            get
            {
                return ResourceManager.GetString("DocumentType.DefaultMainButtonHeight", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст для выбора документов.
        /// </summary>
        internal static string DocumentType_DocumentSelectionText
        {
            get
            {
                return ResourceManager.GetString("DocumentType.DocumentSelectionText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешен.
        /// </summary>
        internal static string DocumentType_Enabled
        {
            get
            {
                return ResourceManager.GetString("DocumentType.Enabled", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Фильтр для выгрузки из терминала.
        /// </summary>
        internal static string DocumentType_FilterForSendingFromDevice
        {
            get
            {
                return ResourceManager.GetString("DocumentType.FilterForSendingFromDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Фильтр для загрузки в терминал.
        /// </summary>
        internal static string DocumentType_FilterForSendingToDevice
        {
            get
            {
                return ResourceManager.GetString("DocumentType.FilterForSendingToDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Фильтр для показа в списке.
        /// </summary>
        internal static string DocumentType_FilterForShowingInList
        {
            get
            {
                return ResourceManager.GetString("DocumentType.FilterForShowingInList", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Недоступно при отсутствии документа.
        /// </summary>
        internal static string DocumentType_InaccessibleForDocumentAbsence
        {
            get
            {
                return ResourceManager.GetString("DocumentType.InaccessibleForDocumentAbsence", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат строк списка документов.
        /// </summary>
        internal static string DocumentType_ItemFormat
        {
            get
            {
                return ResourceManager.GetString("DocumentType.ItemFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Всегда показывать экран выбора документов.
        /// </summary>
        internal static string DocumentType_ManualDocumentSelection
        {
            get
            {
                return ResourceManager.GetString("DocumentType.ManualDocumentSelection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешить закрывать подтверждением.
        /// </summary>
        internal static string DocumentType_ManualExit
        {
            get
            {
                return ResourceManager.GetString("DocumentType.ManualExit", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполнять по обмену перед открытием.
        /// </summary>
        internal static string DocumentType_NeedExchangeDataBeforeOpen
        {
            get
            {
                return ResourceManager.GetString("DocumentType.NeedExchangeDataBeforeOpen", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ получается экраном сканирования/списком.
        /// </summary>
        internal static string DocumentType_NewDocumentCreationMode
        {
            get
            {
                return ResourceManager.GetString("DocumentType.NewDocumentCreationMode", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполнять после выгрузки документа.
        /// </summary>
        internal static string DocumentType_OnUploadDocumentToServer
        {
            get
            {
                return ResourceManager.GetString("DocumentType.OnUploadDocumentToServer", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Проигрывать звук по окончании операции.
        /// </summary>
        internal static string DocumentType_PlayFinishSound
        {
            get
            {
                return ResourceManager.GetString("DocumentType.PlayFinishSound", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Время хранения списка документов (перевыгружается после истечения).
        /// </summary>
        internal static string DocumentType_RefreshTimeForServerList
        {
            get
            {
                return ResourceManager.GetString("DocumentType.RefreshTimeForServerList", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалять после завершения.
        /// </summary>
        internal static string DocumentType_RemoveAfterFinish
        {
            get
            {
                return ResourceManager.GetString("DocumentType.RemoveAfterFinish", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполнять после закрытия документа.
        /// </summary>
        internal static string DocumentType_RunDataExchangeOnDocumentCompleted
        {
            get
            {
                return ResourceManager.GetString("DocumentType.RunDataExchangeOnDocumentCompleted", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Показывать плановое количество.
        /// </summary>
        internal static string DocumentType_ShowDeclaredQuantities
        {
            get
            {
                return ResourceManager.GetString("DocumentType.ShowDeclaredQuantities", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Показывать документы с сервера (что не созданы на устройстве).
        /// </summary>
        internal static string DocumentType_ShowDocumentsFromServerInList
        {
            get
            {
                return ResourceManager.GetString("DocumentType.ShowDocumentsFromServerInList", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Показывать завершенные документы с сервера.
        /// </summary>
        internal static string DocumentType_ShowFinishedServerDocuments
        {
            get
            {
                return ResourceManager.GetString("DocumentType.ShowFinishedServerDocuments", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Показывать начатые документы с сервера.
        /// </summary>
        internal static string DocumentType_ShowInProcessServerDocuments
        {
            get
            {
                return ResourceManager.GetString("DocumentType.ShowInProcessServerDocuments", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройка экрана нового документа.
        /// </summary>
        internal static string DocumentType_ShowNewDocumentCreationFormMode
        {
            get
            {
                return ResourceManager.GetString("DocumentType.ShowNewDocumentCreationFormMode", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сортировка в списке.
        /// </summary>
        internal static string DocumentType_SortingInList
        {
            get
            {
                return ResourceManager.GetString("DocumentType.SortingInList", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Виртуальный.
        /// </summary>
        internal static string DocumentType_Virtual
        {
            get
            {
                return ResourceManager.GetString("DocumentType.Virtual", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Показывать в списке документов.
        /// </summary>
        internal static string DocumentType_Visible
        {
            get
            {
                return ResourceManager.GetString("DocumentType.Visible", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Запись информации об изменении документа.
        /// </summary>
        internal static string DocumentType_WriteChangeInfoToDocument
        {
            get
            {
                return ResourceManager.GetString("DocumentType.WriteChangeInfoToDocument", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Версия android-клиента.
        /// </summary>
        internal static string Environment_AndroidClientVersion
        {
            get
            {
                return ResourceManager.GetString("Environment.AndroidClientVersion", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Версия клиента.
        /// </summary>
        internal static string Environment_ClientVersion
        {
            get
            {
                return ResourceManager.GetString("Environment.ClientVersion", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Версия конфигуратора.
        /// </summary>
        internal static string Environment_DesignerVersion
        {
            get
            {
                return ResourceManager.GetString("Environment.DesignerVersion", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Последнее обновление.
        /// </summary>
        internal static string Environment_LastUpdate
        {
            get
            {
                return ResourceManager.GetString("Environment.LastUpdate", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя машины с пользователем-владельцем.
        /// </summary>
        internal static string Environment_OwnerUserMachineName
        {
            get
            {
                return ResourceManager.GetString("Environment.OwnerUserMachineName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя пользователя-владельца терминала.
        /// </summary>
        internal static string Environment_OwnerUserName
        {
            get
            {
                return ResourceManager.GetString("Environment.OwnerUserName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Версия системы.
        /// </summary>
        internal static string Environment_ServerVersion
        {
            get
            {
                return ResourceManager.GetString("Environment.ServerVersion", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Подробные сообщения.
        /// </summary>
        internal static string Environment_ShowDetailedMessages
        {
            get
            {
                return ResourceManager.GetString("Environment.ShowDetailedMessages", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Показывать документы на сервере.
        /// </summary>
        internal static string Environment_ShowServerDocumentsCount
        {
            get
            {
                return ResourceManager.GetString("Environment.ShowServerDocumentsCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Показывать подсказки.
        /// </summary>
        internal static string Environment_UseBaloons
        {
            get
            {
                return ResourceManager.GetString("Environment.UseBaloons", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Версия терминала.
        /// </summary>
        internal static string Environment_Version
        {
            get
            {
                return ResourceManager.GetString("Environment.Version", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст выбора склада.
        /// </summary>
        internal static string Environment_WarehouseSelectionText
        {
            get
            {
                return ResourceManager.GetString("Environment.WarehouseSelectionText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сделать заявку на доработку.
        /// </summary>
        internal static string Error_AskDescription
        {
            get
            {
                return ResourceManager.GetString("Error.AskDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Описать.
        /// </summary>
        internal static string Error_Description
        {
            get
            {
                return ResourceManager.GetString("Error.Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        internal static string Error_Fatal
        {
            get
            {
                return ResourceManager.GetString("Error.Fatal", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Идентификатор автоматической ошибки.
        /// </summary>
        internal static string ErrorAddAction_AutoErrorId
        {
            get
            {
                return ResourceManager.GetString("ErrorAddAction.AutoErrorId", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить автоматическую ошибку.
        /// </summary>
        internal static string ErrorAddAction_Automatic
        {
            get
            {
                return ResourceManager.GetString("ErrorAddAction.Automatic", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст ошибки при отсутствии значения.
        /// </summary>
        internal static string ErrorAddAction_NotFoundErrorText
        {
            get
            {
                return ResourceManager.GetString("ErrorAddAction.NotFoundErrorText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Строка подключения к xls-файлу.
        /// </summary>
        internal static string ExcelCsvConnector_ConnectionString
        {
            get
            {
                return ResourceManager.GetString("ExcelCsvConnector.ConnectionString", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер колонки для конвертации фактическую/плановую величину.
        /// </summary>
        internal static string ExcelCsvConnector_ConverterType
        {
            get
            {
                return ResourceManager.GetString("ExcelCsvConnector.ConverterType", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер строчки для конвертации кодирования.
        /// </summary>
        internal static string ExcelCsvConnector_CsvCheckLine
        {
            get
            {
                return ResourceManager.GetString("ExcelCsvConnector.CsvCheckLine", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Разделитель Csv-колонок.
        /// </summary>
        internal static string ExcelCsvConnector_CsvSeparator
        {
            get
            {
                return ResourceManager.GetString("ExcelCsvConnector.CsvSeparator", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Папка, из которой брать файлы для выгрузки.
        /// </summary>
        internal static string ExcelCsvConnector_FromTerminalFolder
        {
            get
            {
                return ResourceManager.GetString("ExcelCsvConnector.FromTerminalFolder", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Папка с шаблонами Excel.
        /// </summary>
        internal static string ExcelCsvConnector_TemplatesFolder
        {
            get
            {
                return ResourceManager.GetString("ExcelCsvConnector.TemplatesFolder", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Папка, в которую помещать файлы при загрузке.
        /// </summary>
        internal static string ExcelCsvConnector_ToTerminalFolder
        {
            get
            {
                return ResourceManager.GetString("ExcelCsvConnector.ToTerminalFolder", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Видимость колонок (через запятую).
        /// </summary>
        internal static string FieldEditAction_Columns
        {
            get
            {
                return ResourceManager.GetString("FieldEditAction.Columns", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверять наличие EAN128.
        /// </summary>
        internal static string FieldEditAction_EanAI
        {
            get
            {
                return ResourceManager.GetString("FieldEditAction.EanAI", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Способ ввода значения.
        /// </summary>
        internal static string FieldEditAction_EditType
        {
            get
            {
                return ResourceManager.GetString("FieldEditAction.EditType", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Переменная поля буфера.
        /// </summary>
        internal static string FieldEditAction_FieldName
        {
            get
            {
                return ResourceManager.GetString("FieldEditAction.FieldName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип возвращаемого значения.
        /// </summary>
        internal static string FieldEditAction_FieldType
        {
            get
            {
                return ResourceManager.GetString("FieldEditAction.FieldType", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Отображать как.
        /// </summary>
        internal static string FieldEditAction_Format
        {
            get
            {
                return ResourceManager.GetString("FieldEditAction.Format", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Надпись сверху.
        /// </summary>
        internal static string FieldEditAction_ListCaption
        {
            get
            {
                return ResourceManager.GetString("FieldEditAction.ListCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат строки списка.
        /// </summary>
        internal static string FieldEditAction_ListItemFormat
        {
            get
            {
                return ResourceManager.GetString("FieldEditAction.ListItemFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Путь к значению в результате запроса.
        /// </summary>
        internal static string FieldEditAction_Path
        {
            get
            {
                return ResourceManager.GetString("FieldEditAction.Path", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст запроса.
        /// </summary>
        internal static string FieldEditAction_Query
        {
            get
            {
                return ResourceManager.GetString("FieldEditAction.Query", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Запомнить предыдущее введённое значение.
        /// </summary>
        internal static string FieldEditAction_RememberPreviousValue
        {
            get
            {
                return ResourceManager.GetString("FieldEditAction.RememberPreviousValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сделать текущим для переменной.
        /// </summary>
        internal static string FieldEditAction_SetForBuffer
        {
            get
            {
                return ResourceManager.GetString("FieldEditAction.SetForBuffer", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Показывать окно ввода.
        /// </summary>
        internal static string FieldEditAction_ShowEditBox
        {
            get
            {
                return ResourceManager.GetString("FieldEditAction.ShowEditBox", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Показать список.
        /// </summary>
        internal static string FieldEditAction_ShowList
        {
            get
            {
                return ResourceManager.GetString("FieldEditAction.ShowList", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Размер окна ввода.
        /// </summary>
        internal static string FieldEditAction_SizeType
        {
            get
            {
                return ResourceManager.GetString("FieldEditAction.SizeType", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Значения для списка (ключ=значение, через запятую).
        /// </summary>
        internal static string FieldEditAction_ViewItems
        {
            get
            {
                return ResourceManager.GetString("FieldEditAction.ViewItems", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешить пустое поле.
        /// </summary>
        internal static string FieldEditLine_AllowEmpty
        {
            get
            {
                return ResourceManager.GetString("FieldEditLine.AllowEmpty", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Условие.
        /// </summary>
        internal static string FieldEditLine_Condition
        {
            get
            {
                return ResourceManager.GetString("FieldEditLine.Condition", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Источник данных.
        /// </summary>
        internal static string FieldEditLine_DataSource
        {
            get
            {
                return ResourceManager.GetString("FieldEditLine.DataSource", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешен.
        /// </summary>
        internal static string FieldEditLine_Enabled
        {
            get
            {
                return ResourceManager.GetString("FieldEditLine.Enabled", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип поля.
        /// </summary>
        internal static string FieldEditLine_FieldType
        {
            get
            {
                return ResourceManager.GetString("FieldEditLine.FieldType", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на В фокусе.
        /// </summary>
        internal static string FieldEditLine_Focused
        {
            get
            {
                return ResourceManager.GetString("FieldEditLine.Focused", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Размер шрифта.
        /// </summary>
        internal static string FieldEditLine_FontSize
        {
            get
            {
                return ResourceManager.GetString("FieldEditLine.FontSize", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст снизу.
        /// </summary>
        internal static string FieldEditLine_FooterText
        {
            get
            {
                return ResourceManager.GetString("FieldEditLine.FooterText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат.
        /// </summary>
        internal static string FieldEditLine_Format
        {
            get
            {
                return ResourceManager.GetString("FieldEditLine.Format", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Подсказка.
        /// </summary>
        internal static string FieldEditLine_Hint
        {
            get
            {
                return ResourceManager.GetString("FieldEditLine.Hint", resourceCulture);
            }
        }

        internal static string FieldEditLine_ListItemFormat
        {
            get
            {
                return ResourceManager.GetString("FieldEditLine.ListItemFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Показывать пароль.
        /// </summary>
        internal static string FieldEditLine_Password
        {
            get
            {
                return ResourceManager.GetString("FieldEditLine.Password", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат строки результата поиска по списку.
        /// </summary>
        internal static string FieldEditLine_Path
        {
            get
            {
                return ResourceManager.GetString("FieldEditLine.Path", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат строки выбранного значения.
        /// </summary>
        internal static string FieldEditLine_SelectedItem
        {
            get
            {
                return ResourceManager.GetString("FieldEditLine.SelectedItem", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Размер поля.
        /// </summary>
        internal static string FieldEditLine_SizeType
        {
            get
            {
                return ResourceManager.GetString("FieldEditLine.SizeType", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Надпись сверху.
        /// </summary>
        internal static string FieldEditLine_WelcomeText
        {
            get
            {
                return ResourceManager.GetString("FieldEditLine.WelcomeText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сокращение.
        /// </summary>
        internal static string FieldInfo_Alias
        {
            get
            {
                return ResourceManager.GetString("FieldInfo.Alias", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя колонки.
        /// </summary>
        internal static string FieldInfo_FieldName
        {
            get
            {
                return ResourceManager.GetString("FieldInfo.FieldName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Индекс SQL.
        /// </summary>
        internal static string FieldInfo_IsSQLIndex
        {
            get
            {
                return ResourceManager.GetString("FieldInfo.IsSQLIndex", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ключ SQL-индекса.
        /// </summary>
        internal static string FieldInfo_IsSQLKeyIndex
        {
            get
            {
                return ResourceManager.GetString("FieldInfo.IsSQLKeyIndex", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Подстрока в SQL-индексе.
        /// </summary>
        internal static string FieldInfo_IsSQLSubstringIndex
        {
            get
            {
                return ResourceManager.GetString("FieldInfo.IsSQLSubstringIndex", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Режим выполнения.
        /// </summary>
        internal static string FieldInfo_TemplateExecutionMode
        {
            get
            {
                return ResourceManager.GetString("FieldInfo.TemplateExecutionMode", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблон значения.
        /// </summary>
        internal static string FieldInfo_ValueTemplate
        {
            get
            {
                return ResourceManager.GetString("FieldInfo.ValueTemplate", resourceCulture);
            }
        }

        /// <summary>
        ///    Looks up a localized string similar to Тип поля.
        /// </summary>
        internal static string FieldType
        {
            get
            {
                return ResourceManager.GetString("FieldType", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя поля.
        /// </summary>
        internal static string FieldValue_FieldName
        {
            get
            {
                return ResourceManager.GetString("FieldValue.FieldName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблон для заполнения.
        /// </summary>
        internal static string FieldValue_ValueTemplate
        {
            get
            {
                return ResourceManager.GetString("FieldValue.ValueTemplate", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя буфера.
        /// </summary>
        internal static string FillBufferAction_BufferName
        {
            get
            {
                return ResourceManager.GetString("FillBufferAction.BufferName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Контролировать количество.
        /// </summary>
        internal static string FillBufferAction_CheckQuantity
        {
            get
            {
                return ResourceManager.GetString("FillBufferAction.CheckQuantity", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Объединять одинаковые строки в буфере.
        /// </summary>
        internal static string FillBufferAction_CombineItems
        {
            get
            {
                return ResourceManager.GetString("FillBufferAction.CombineItems", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Поля для сравнения (через запятую).
        /// </summary>
        internal static string FillBufferAction_ComparingFieldNames
        {
            get
            {
                return ResourceManager.GetString("FillBufferAction.ComparingFieldNames", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при попытке выполнения операции при неверном количестве..
        /// </summary>
        internal static string FillBufferAction_ErrorQuantityMessage
        {
            get
            {
                return ResourceManager.GetString("FillBufferAction.ErrorQuantityMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Дополнение буфера до количества документа.
        /// </summary>
        internal static string FillBufferAction_FillWithRemains
        {
            get
            {
                return ResourceManager.GetString("FillBufferAction.FillWithRemains", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Не учитывать при добавлении поля из документа (через запятую).
        /// </summary>
        internal static string FillBufferAction_IgnoreFieldsInDocument
        {
            get
            {
                return ResourceManager.GetString("FillBufferAction.IgnoreFieldsInDocument", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при попытке заполнить буфер из пустого документа.
        /// </summary>
        internal static string FillBufferAction_NoProductErrorDirection
        {
            get
            {
                return ResourceManager.GetString("FillBufferAction.NoProductErrorDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Товара нет в документе.
        /// </summary>
        internal static string FillBufferAction_NoProductInDocumentMessage
        {
            get
            {
                return ResourceManager.GetString("FillBufferAction.NoProductInDocumentMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Надо ли перезаписывать поля из плановой строки.
        /// </summary>
        internal static string FillBufferAction_OverrideDeclared
        {
            get
            {
                return ResourceManager.GetString("FillBufferAction.OverrideDeclared", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при попытке заполнить буфер: превышение или недобор по сравнению с документом.
        /// </summary>
        internal static string FillBufferAction_QuantityErrorDirection
        {
            get
            {
                return ResourceManager.GetString("FillBufferAction.QuantityErrorDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Использовать текущую строку документа.
        /// </summary>
        internal static string FillBufferAction_UseSelectedLine
        {
            get
            {
                return ResourceManager.GetString("FillBufferAction.UseSelectedLine", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сразу.
        /// </summary>
        internal static string FinishAction_Immediately
        {
            get
            {
                return ResourceManager.GetString("FinishAction.Immediately", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст под чеком.
        /// </summary>
        internal static string FooterText
        {
            get
            {
                return ResourceManager.GetString("FooterText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Через запятую.
        /// </summary>
        internal static string ForeachAction_Items
        {
            get
            {
                return ResourceManager.GetString("ForeachAction.Items", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Время автоматического закрытия в секундах.
        /// </summary>
        internal static string FormattedPageAction_AutoCloseTime
        {
            get
            {
                return ResourceManager.GetString("FormattedPageAction.AutoCloseTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Цвет фона экрана.
        /// </summary>
        internal static string FormattedPageAction_BackColor
        {
            get
            {
                return ResourceManager.GetString("FormattedPageAction.BackColor", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Функциональные блоки.
        /// </summary>
        internal static string FormattedPageAction_Blocks
        {
            get
            {
                return ResourceManager.GetString("FormattedPageAction.Blocks", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Одна страница на экран.
        /// </summary>
        internal static string FormattedPageAction_SinglePage
        {
            get
            {
                return ResourceManager.GetString("FormattedPageAction.SinglePage", resourceCulture);
            }
        }

        /// <summary>
        ///    Looks up a localized string similar to На весь экран.
        /// </summary>
        internal static string Fullscreen
        {
            get
            {
                return ResourceManager.GetString("Fullscreen", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на На весь экран.
        /// </summary>
        internal static string FullscreenValue
        {
            get
            {
                return ResourceManager.GetString("FullscreenValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Выход.
        /// </summary>
        internal static string GroupAction_ButtonExit
        {
            get
            {
                return ResourceManager.GetString("GroupAction.ButtonExit", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Всегда позволять выход.
        /// </summary>
        internal static string GroupAction_CanFinishAlways
        {
            get
            {
                return ResourceManager.GetString("GroupAction.CanFinishAlways", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Оставаться внутри группы после выхода.
        /// </summary>
        internal static string GroupAction_Cyclic
        {
            get
            {
                return ResourceManager.GetString("GroupAction.Cyclic", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст кнопки выхода.
        /// </summary>
        internal static string GroupAction_ExitButtonText
        {
            get
            {
                return ResourceManager.GetString("GroupAction.ExitButtonText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Код для нажатия выхода.
        /// </summary>
        internal static string GroupAction_ExitGroupCode
        {
            get
            {
                return ResourceManager.GetString("GroupAction.ExitGroupCode", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Запрещать изменять объект.
        /// </summary>
        internal static string GroupAction_LockObjects
        {
            get
            {
                return ResourceManager.GetString("GroupAction.LockObjects", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст над чеком.
        /// </summary>
        internal static string HeaderText
        {
            get
            {
                return ResourceManager.GetString("HeaderText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Id.
        /// </summary>
        internal static string Id
        {
            get
            {
                return ResourceManager.GetString("Id", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст, который использовать при пустом поле.
        /// </summary>
        internal static string InfoString_EmptyString
        {
            get
            {
                return ResourceManager.GetString("InfoString.EmptyString", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя переменной.
        /// </summary>
        internal static string InfoString_KeyName
        {
            get
            {
                return ResourceManager.GetString("InfoString.KeyName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Префикс полей.
        /// </summary>
        internal static string InfoString_Prefix
        {
            get
            {
                return ResourceManager.GetString("InfoString.Prefix", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Показывать пустые значения.
        /// </summary>
        internal static string InfoString_ShowEmpty
        {
            get
            {
                return ResourceManager.GetString("InfoString.ShowEmpty", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя класса.
        /// </summary>
        internal static string InvokeMethodAction_ClassName
        {
            get
            {
                return ResourceManager.GetString("InvokeMethodAction.ClassName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Идентификатор подключения.
        /// </summary>
        internal static string InvokeMethodAction_ConnectorId
        {
            get
            {
                return ResourceManager.GetString("InvokeMethodAction.ConnectorId", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Направление при ошибке.
        /// </summary>
        internal static string InvokeMethodAction_ErrorDirection
        {
            get
            {
                return ResourceManager.GetString("InvokeMethodAction.ErrorDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры.
        /// </summary>
        internal static string InvokeMethodAction_InvokeParams
        {
            get
            {
                return ResourceManager.GetString("InvokeMethodAction.InvokeParams", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя вызываемого метода.
        /// </summary>
        internal static string InvokeMethodAction_MethodName
        {
            get
            {
                return ResourceManager.GetString("InvokeMethodAction.MethodName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры вызываемого метода.
        /// </summary>
        internal static string InvokeMethodAction_Parameters
        {
            get
            {
                return ResourceManager.GetString("InvokeMethodAction.Parameters", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Переменная диалога.
        /// </summary>
        internal static string InvokeMethodAction_SessionVariable
        {
            get
            {
                return ResourceManager.GetString("InvokeMethodAction.SessionVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Показывать текст ошибки.
        /// </summary>
        internal static string InvokeMethodAction_ShowErrorText
        {
            get
            {
                return ResourceManager.GetString("InvokeMethodAction.ShowErrorText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Направление при таймауте.
        /// </summary>
        internal static string InvokeMethodAction_TimeoutDirection
        {
            get
            {
                return ResourceManager.GetString("InvokeMethodAction.TimeoutDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст сообщения для пользователя (растягивание и удержание ждущего экрана).
        /// </summary>
        internal static string InvokeMethodAction_TimeoutMessage
        {
            get
            {
                return ResourceManager.GetString("InvokeMethodAction.TimeoutMessage", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ожидать окончания в секундах (без ожидания: 0, без ограничения времени: -1).
        /// </summary>
        internal static string InvokeMethodAction_WaitingTime
        {
            get
            {
                return ResourceManager.GetString("InvokeMethodAction.WaitingTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Видимость колонок (через запятую).
        /// </summary>
        internal static string ItemsViewAction_Columns
        {
            get
            {
                return ResourceManager.GetString("ItemsViewAction.Columns", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Наличие в первом складе значения.
        /// </summary>
        internal static string ItemsViewAction_FilterByFirstStorage
        {
            get
            {
                return ResourceManager.GetString("ItemsViewAction.FilterByFirstStorage", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Наличие во втором складе значения.
        /// </summary>
        internal static string ItemsViewAction_FilterBySecondStorage
        {
            get
            {
                return ResourceManager.GetString("ItemsViewAction.FilterBySecondStorage", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат строки.
        /// </summary>
        internal static string ItemsViewAction_Format
        {
            get
            {
                return ResourceManager.GetString("ItemsViewAction.Format", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст запроса.
        /// </summary>
        internal static string ItemsViewAction_Query
        {
            get
            {
                return ResourceManager.GetString("ItemsViewAction.Query", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Путь к значению.
        /// </summary>
        internal static string ItemsViewAction_SelectedItem
        {
            get
            {
                return ResourceManager.GetString("ItemsViewAction.SelectedItem", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на В поле результата показывать значения из буфера.
        /// </summary>
        internal static string ItemsViewAction_ShowBuffer
        {
            get
            {
                return ResourceManager.GetString("ItemsViewAction.ShowBuffer", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на В тексте запроса можно использовать след. ключевые слова: documentbarcode, documentref, documentid, warehouseid.
        /// </summary>
        internal static string ItemsViewAction_ShowCurrentItems
        {
            get
            {
                return ResourceManager.GetString("ItemsViewAction.ShowCurrentItems", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на В поле результата показывать плановые строки документации.
        /// </summary>
        internal static string ItemsViewAction_ShowDeclaredItems
        {
            get
            {
                return ResourceManager.GetString("ItemsViewAction.ShowDeclaredItems", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество отображаемых плиток.
        /// </summary>
        internal static string ItemsViewAction_TilesCount
        {
            get
            {
                return ResourceManager.GetString("ItemsViewAction.TilesCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Значения для списка (ключ=значение, через запятую).
        /// </summary>
        internal static string ItemsViewAction_ViewItems
        {
            get
            {
                return ResourceManager.GetString("ItemsViewAction.ViewItems", resourceCulture);
            }
        }

        /// <summary>
        ///    Looks up a localized string similar to Быстрый вход.
        /// </summary>
        internal static string KeyJumps
        {
            get
            {
                return ResourceManager.GetString("KeyJumps", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Текст основной.
        /// </summary>
        internal static string MainText
        {
            get
            {
                return ResourceManager.GetString("MainText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество дней, при которых нужно автоматически эмитировать КИ.
        /// </summary>
        internal static string MarcyroniaConnector_CISAutoEmissionDayCount
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.CISAutoEmissionDayCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество кодов маркировки, при котором нужно автоматически эмитировать КИ.
        /// </summary>
        internal static string MarcyroniaConnector_CISAutoEmissionDocCount
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.CISAutoEmissionDocCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Контактное лицо.
        /// </summary>
        internal static string MarcyroniaConnector_ContactPerson
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.ContactPerson", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата контракта.
        /// </summary>
        internal static string MarcyroniaConnector_ContractDate
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.ContractDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер контракта.
        /// </summary>
        internal static string MarcyroniaConnector_ContractNumber
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.ContractNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Адрес доставки.
        /// </summary>
        internal static string MarcyroniaConnector_DeliveryAddress
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.DeliveryAddress", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Идентификатор оборудования.
        /// </summary>
        internal static string MarcyroniaConnector_EmissionRegistrarId
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.EmissionRegistrarId", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Эмитировать только запрошенные КИ.
        /// </summary>
        internal static string MarcyroniaConnector_EmitOnlyRequestedCIS
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.EmitOnlyRequestedCIS", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Для теста работы эмулятора.
        /// </summary>
        internal static string MarcyroniaConnector_Emulator
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.Emulator", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на ИНН.
        /// </summary>
        internal static string MarcyroniaConnector_INN
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.INN", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Отпечаток сертификата системы ИСМП.
        /// </summary>
        internal static string MarcyroniaConnector_ISMPCertificateThumb
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.ISMPCertificateThumb", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на URL сервера системы ИСМП.
        /// </summary>
        internal static string MarcyroniaConnector_ISMPConnectionUrl
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.ISMPConnectionUrl", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблон печати.
        /// </summary>
        internal static string MarcyroniaConnector_LabelTemplateId
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.LabelTemplateId", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Код товарной группы.
        /// </summary>
        internal static string MarcyroniaConnector_ProductGroup
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.ProductGroup", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на URL сервера аутентификаци в системе СУЗ.
        /// </summary>
        internal static string MarcyroniaConnector_SUZAuthConnectionUrl
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.SUZAuthConnectionUrl", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ссылка на сервер аутентификации в системе (демо).
        /// </summary>
        internal static string MarcyroniaConnector_SUZAuthConnectionUrlDemo
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.SUZAuthConnectionUrlDemo", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ссылка на сервер аутентификации в системе (боевой).
        /// </summary>
        internal static string MarcyroniaConnector_SUZAuthConnectionUrlProd
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.SUZAuthConnectionUrlProd", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Токен доступа.
        /// </summary>
        internal static string MarcyroniaConnector_SUZClientToken
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.SUZClientToken", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Путь к настроечному файлу сценария выгрузки кодов в системе СУЗ.
        /// </summary>
        internal static string MarcyroniaConnector_SUZConnectionId
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.SUZConnectionId", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на URL сервера системы СУЗ.
        /// </summary>
        internal static string MarcyroniaConnector_SUZConnectionUrl
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.SUZConnectionUrl", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на ID ОМС.
        /// </summary>
        internal static string MarcyroniaConnector_SUZOmsId
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.SUZOmsId", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на ID ОМС (демо).
        /// </summary>
        internal static string MarcyroniaConnector_SUZOmsIdDemo
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.SUZOmsIdDemo", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на ID ОМС (боевой).
        /// </summary>
        internal static string MarcyroniaConnector_SUZOmsIdProd
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.SUZOmsIdProd", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Таймаут ожидания ответа по испускания КИ в секундах.
        /// </summary>
        internal static string MarcyroniaConnector_Timeout
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.Timeout", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Адрес без https- для расчёта криптоподписи.
        /// </summary>
        internal static string MarcyroniaConnector_UriSignService
        {
            get
            {
                return ResourceManager.GetString("MarcyroniaConnector.UriSignService", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество строк.
        /// </summary>
        internal static string MultilineFieldEditAction_Lines
        {
            get
            {
                return ResourceManager.GetString("MultilineFieldEditAction.Lines", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Обрабатывать коды сразу.
        /// </summary>
        internal static string MultilineFieldEditAction_ProcessImmediately
        {
            get
            {
                return ResourceManager.GetString("MultilineFieldEditAction.ProcessImmediately", resourceCulture);
            }
        }

        /// <summary>
        ///    Looks up a localized string similar to Имя.
        /// </summary>
        internal static string Name
        {
            get
            {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя упаковки по умолчанию для производимой упаковки.
        /// </summary>
        internal static string NewPackingAction_DefaultPackingName
        {
            get
            {
                return ResourceManager.GetString("NewPackingAction.DefaultPackingName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество базовых мест в упаковке по умолчанию для создания производимой упаковки.
        /// </summary>
        internal static string NewPackingAction_DefaultQuantity
        {
            get
            {
                return ResourceManager.GetString("NewPackingAction.DefaultQuantity", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст ошибки при отсутствии значения.
        /// </summary>
        internal static string NewPackingAction_NotFoundErrorText
        {
            get
            {
                return ResourceManager.GetString("NewPackingAction.NotFoundErrorText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Переменная продукции.
        /// </summary>
        internal static string NewPackingAction_ProductSessionVariable
        {
            get
            {
                return ResourceManager.GetString("NewPackingAction.ProductSessionVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат строк выбора упаковки .
        /// </summary>
        internal static string NewPackingAction_SelectionListFormat
        {
            get
            {
                return ResourceManager.GetString("NewPackingAction.SelectionListFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Использовать поля по умолчанию для создания упаковки.
        /// </summary>
        internal static string NewPackingAction_UseDefaultParams
        {
            get
            {
                return ResourceManager.GetString("NewPackingAction.UseDefaultParams", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя упаковки по умолчанию для производимой упаковки.
        /// </summary>
        internal static string NewProductAction_DefaultPackingName
        {
            get
            {
                return ResourceManager.GetString("NewProductAction.DefaultPackingName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество базовых мест в упаковке по умолчанию для создания производимой продукции.
        /// </summary>
        internal static string NewProductAction_DefaultQuantity
        {
            get
            {
                return ResourceManager.GetString("NewProductAction.DefaultQuantity", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Единица измерения по умолчанию для производимой продукции.
        /// </summary>
        internal static string NewProductAction_DefaultUnits
        {
            get
            {
                return ResourceManager.GetString("NewProductAction.DefaultUnits", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Использовать поля по умолчанию для создания продукции.
        /// </summary>
        internal static string NewProductAction_UseDefaultParams
        {
            get
            {
                return ResourceManager.GetString("NewProductAction.UseDefaultParams", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать новый элемент, если в таблице документа нет продукции.
        /// </summary>
        internal static string NewProductCondition_DocumentItems
        {
            get
            {
                return ResourceManager.GetString("NewProductCondition.DocumentItems", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Направление при штриходе.
        /// </summary>
        internal static string NextDirection
        {
            get
            {
                return ResourceManager.GetString("NextDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Делать обращения асинхронно.
        /// </summary>
        internal static string OneC_77_Connector_InvokeAsync
        {
            get
            {
                return ResourceManager.GetString("OneC_77_Connector.InvokeAsync", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Максимум одновременных подключений.
        /// </summary>
        internal static string OneC_77_Connector_MaxConcurrentInvokes
        {
            get
            {
                return ResourceManager.GetString("OneC_77_Connector.MaxConcurrentInvokes", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Таймаут в секундах.
        /// </summary>
        internal static string OneC_77_Connector_Timeout
        {
            get
            {
                return ResourceManager.GetString("OneC_77_Connector.Timeout", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Поведение по таймауту.
        /// </summary>
        internal static string OneC_77_Connector_TimeoutBehavaior
        {
            get
            {
                return ResourceManager.GetString("OneC_77_Connector.TimeoutBehavaior", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Идентификатор информационной базы (серверное подключение).
        /// </summary>
        internal static string OneC_8_Connector_Database
        {
            get
            {
                return ResourceManager.GetString("OneC_8_Connector.Database", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Делать обращения асинхронно.
        /// </summary>
        internal static string OneC_8_Connector_InvokeAsync
        {
            get
            {
                return ResourceManager.GetString("OneC_8_Connector.InvokeAsync", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Максимум одновременных подключений.
        /// </summary>
        internal static string OneC_8_Connector_MaxConcurrentInvokes
        {
            get
            {
                return ResourceManager.GetString("OneC_8_Connector.MaxConcurrentInvokes", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя публикации с HTTP-сервисом.
        /// </summary>
        internal static string OneC_8_Connector_Path
        {
            get
            {
                return ResourceManager.GetString("OneC_8_Connector.Path", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Способ сериализации.
        /// </summary>
        internal static string OneC_8_Connector_SerializationType
        {
            get
            {
                return ResourceManager.GetString("OneC_8_Connector.SerializationType", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя сервера 1С\Идентификатор плохо связанного внешнего ресурса.
        /// </summary>
        internal static string OneC_8_Connector_Server
        {
            get
            {
                return ResourceManager.GetString("OneC_8_Connector.Server", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Таймаут в секундах.
        /// </summary>
        internal static string OneC_8_Connector_Timeout
        {
            get
            {
                return ResourceManager.GetString("OneC_8_Connector.Timeout", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Поведение по таймауту.
        /// </summary>
        internal static string OneC_8_Connector_TimeoutBehavaior
        {
            get
            {
                return ResourceManager.GetString("OneC_8_Connector.TimeoutBehavaior", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Идентификатор информационной базы (серверное подключение).
        /// </summary>
        internal static string OneC_81_Connector_Database
        {
            get
            {
                return ResourceManager.GetString("OneC_81_Connector.Database", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя публикации с HTTP-сервисом.
        /// </summary>
        internal static string OneC_81_Connector_Path
        {
            get
            {
                return ResourceManager.GetString("OneC_81_Connector.Path", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя сервера 1С\URL опубликованного HTTP-сервиса.
        /// </summary>
        internal static string OneC_81_Connector_Server
        {
            get
            {
                return ResourceManager.GetString("OneC_81_Connector.Server", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Таймаут в секундах.
        /// </summary>
        internal static string OneC_81_Connector_Timeout
        {
            get
            {
                return ResourceManager.GetString("OneC_81_Connector.Timeout", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Поведение по таймауту.
        /// </summary>
        internal static string OneC_81_Connector_TimeoutBehavaior
        {
            get
            {
                return ResourceManager.GetString("OneC_81_Connector.TimeoutBehavaior", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Идентификатор информационной базы (серверное подключение).
        /// </summary>
        internal static string OneC_81_DriverConnector_Database
        {
            get
            {
                return ResourceManager.GetString("OneC_81_DriverConnector.Database", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя публикации с HTTP-сервисом.
        /// </summary>
        internal static string OneC_81_DriverConnector_Path
        {
            get
            {
                return ResourceManager.GetString("OneC_81_DriverConnector.Path", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя сервера 1С/Идентификатор плохо связанного внешнего ресурса.
        /// </summary>
        internal static string OneC_81_DriverConnector_Server
        {
            get
            {
                return ResourceManager.GetString("OneC_81_DriverConnector.Server", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Таймаут в секундах.
        /// </summary>
        internal static string OneC_81_DriverConnector_Timeout
        {
            get
            {
                return ResourceManager.GetString("OneC_81_DriverConnector.Timeout", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Поведение по таймауту.
        /// </summary>
        internal static string OneC_81_DriverConnector_TimeoutBehavaior
        {
            get
            {
                return ResourceManager.GetString("OneC_81_DriverConnector.TimeoutBehavaior", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Идентификатор информационной базы (серверное подключение).
        /// </summary>
        internal static string OneC_82_Connector_Database
        {
            get
            {
                return ResourceManager.GetString("OneC_82_Connector.Database", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя публикации с HTTP-сервисом.
        /// </summary>
        internal static string OneC_82_Connector_Path
        {
            get
            {
                return ResourceManager.GetString("OneC_82_Connector.Path", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя сервера 1С\URL опубликованного HTTP-сервиса.
        /// </summary>
        internal static string OneC_82_Connector_Server
        {
            get
            {
                return ResourceManager.GetString("OneC_82_Connector.Server", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Таймаут в секундах.
        /// </summary>
        internal static string OneC_82_Connector_Timeout
        {
            get
            {
                return ResourceManager.GetString("OneC_82_Connector.Timeout", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Поведение по таймауту.
        /// </summary>
        internal static string OneC_82_Connector_TimeoutBehavaior
        {
            get
            {
                return ResourceManager.GetString("OneC_82_Connector.TimeoutBehavaior", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Идентификатор информационной базы (серверное подключение).
        /// </summary>
        internal static string OneC_82_DriverConnector_Database
        {
            get
            {
                return ResourceManager.GetString("OneC_82_DriverConnector.Database", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя публикации с HTTP-сервисом.
        /// </summary>
        internal static string OneC_82_DriverConnector_Path
        {
            get
            {
                return ResourceManager.GetString("OneC_82_DriverConnector.Path", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя сервера 1С/Идентификатор плохо связанного внешнего ресурса.
        /// </summary>
        internal static string OneC_82_DriverConnector_Server
        {
            get
            {
                return ResourceManager.GetString("OneC_82_DriverConnector.Server", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Таймаут в секундах.
        /// </summary>
        internal static string OneC_82_DriverConnector_Timeout
        {
            get
            {
                return ResourceManager.GetString("OneC_82_DriverConnector.Timeout", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Поведение по таймауту.
        /// </summary>
        internal static string OneC_82_DriverConnector_TimeoutBehavaior
        {
            get
            {
                return ResourceManager.GetString("OneC_82_DriverConnector.TimeoutBehavaior", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Идентификатор информационной базы (серверное подключение).
        /// </summary>
        internal static string OneC_83_Connector_Database
        {
            get
            {
                return ResourceManager.GetString("OneC_83_Connector.Database", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя публикации с HTTP-сервисом.
        /// </summary>
        internal static string OneC_83_Connector_Path
        {
            get
            {
                return ResourceManager.GetString("OneC_83_Connector.Path", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя сервера 1С\URL опубликованного HTTP-сервиса.
        /// </summary>
        internal static string OneC_83_Connector_Server
        {
            get
            {
                return ResourceManager.GetString("OneC_83_Connector.Server", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Таймаут в секундах.
        /// </summary>
        internal static string OneC_83_Connector_Timeout
        {
            get
            {
                return ResourceManager.GetString("OneC_83_Connector.Timeout", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Поведение по таймауту.
        /// </summary>
        internal static string OneC_83_Connector_TimeoutBehavaior
        {
            get
            {
                return ResourceManager.GetString("OneC_83_Connector.TimeoutBehavaior", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Идентификатор информационной базы (серверное подключение).
        /// </summary>
        internal static string OneC_83_DriverConnector_Database
        {
            get
            {
                return ResourceManager.GetString("OneC_83_DriverConnector.Database", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя публикации с HTTP-сервисом.
        /// </summary>
        internal static string OneC_83_DriverConnector_Path
        {
            get
            {
                return ResourceManager.GetString("OneC_83_DriverConnector.Path", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя сервера 1С/Идентификатор плохо связанного внешнего ресурса.
        /// </summary>
        internal static string OneC_83_DriverConnector_Server
        {
            get
            {
                return ResourceManager.GetString("OneC_83_DriverConnector.Server", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Таймаут в секундах.
        /// </summary>
        internal static string OneC_83_DriverConnector_Timeout
        {
            get
            {
                return ResourceManager.GetString("OneC_83_DriverConnector.Timeout", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Поведение по таймауту.
        /// </summary>
        internal static string OneC_83_DriverConnector_TimeoutBehavaior
        {
            get
            {
                return ResourceManager.GetString("OneC_83_DriverConnector.TimeoutBehavaior", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Таймаут в секундах.
        /// </summary>
        internal static string OneC_ConnectorBase_Timeout
        {
            get
            {
                return ResourceManager.GetString("OneC_ConnectorBase.Timeout", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Поведение по таймауту.
        /// </summary>
        internal static string OneC_ConnectorBase_TimeoutBehavaior
        {
            get
            {
                return ResourceManager.GetString("OneC_ConnectorBase.TimeoutBehavaior", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Args.Lock.
        /// </summary>
        internal static string Operation_Lock
        {
            get
            {
                return ResourceManager.GetString("Operation.Lock", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Args.ServerHosted.
        /// </summary>
        internal static string Operation_ServerHosted
        {
            get
            {
                return ResourceManager.GetString("Operation.ServerHosted", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Args.Shared.
        /// </summary>
        internal static string Operation_Shared
        {
            get
            {
                return ResourceManager.GetString("Operation.Shared", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Направление при ошибке.
        /// </summary>
        internal static string OperationAction_AbortDirection
        {
            get
            {
                return ResourceManager.GetString("OperationAction.AbortDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Адрес.
        /// </summary>
        internal static string OrangeDataSettings_Address
        {
            get
            {
                return ResourceManager.GetString("OrangeDataSettings.Address", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Адрес сервиса ККМ.
        /// </summary>
        internal static string OrangeDataSettings_BaseURL
        {
            get
            {
                return ResourceManager.GetString("OrangeDataSettings.BaseURL", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя файла сертификата.
        /// </summary>
        internal static string OrangeDataSettings_CertFileName
        {
            get
            {
                return ResourceManager.GetString("OrangeDataSettings.CertFileName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль сертификата.
        /// </summary>
        internal static string OrangeDataSettings_CertPass
        {
            get
            {
                return ResourceManager.GetString("OrangeDataSettings.CertPass", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Таймаут запроса.
        /// </summary>
        internal static string OrangeDataSettings_DefaultTimeout
        {
            get
            {
                return ResourceManager.GetString("OrangeDataSettings.DefaultTimeout", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа кассы.
        /// </summary>
        internal static string OrangeDataSettings_Group
        {
            get
            {
                return ResourceManager.GetString("OrangeDataSettings.Group", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на ИНН.
        /// </summary>
        internal static string OrangeDataSettings_INN
        {
            get
            {
                return ResourceManager.GetString("OrangeDataSettings.INN", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблон печати строки.
        /// </summary>
        internal static string OrangeDataSettings_PrintStringTemplateFileName
        {
            get
            {
                return ResourceManager.GetString("OrangeDataSettings.PrintStringTemplateFileName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя файла закрытого ключа.
        /// </summary>
        internal static string OrangeDataSettings_PrKeyFileName
        {
            get
            {
                return ResourceManager.GetString("OrangeDataSettings.PrKeyFileName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблон печати кассового чека.
        /// </summary>
        internal static string OrangeDataSettings_ReceiptTeplateFileName
        {
            get
            {
                return ResourceManager.GetString("OrangeDataSettings.ReceiptTeplateFileName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблон печати слип-чека.
        /// </summary>
        internal static string OrangeDataSettings_SlipTemplateFileName
        {
            get
            {
                return ResourceManager.GetString("OrangeDataSettings.SlipTemplateFileName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Идентификаторы классификаторов паллеты.
        /// </summary>
        internal static string Pallet_ClassificatorIds
        {
            get
            {
                return ResourceManager.GetString("Pallet.ClassificatorIds", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Показывать внутри окна фотокамеры защитный прицел.
        /// </summary>
        internal static string PhotoAction_Aiming
        {
            get
            {
                return ResourceManager.GetString("PhotoAction.Aiming", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Камера.
        /// </summary>
        internal static string PhotoAction_CameraType
        {
            get
            {
                return ResourceManager.GetString("PhotoAction.CameraType", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Направление при ошибке.
        /// </summary>
        internal static string PhotoAction_ErrorDirection
        {
            get
            {
                return ResourceManager.GetString("PhotoAction.ErrorDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Высота.
        /// </summary>
        internal static string PhotoAction_Height
        {
            get
            {
                return ResourceManager.GetString("PhotoAction.Height", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Подсветка.
        /// </summary>
        internal static string PhotoAction_Illumination
        {
            get
            {
                return ResourceManager.GetString("PhotoAction.Illumination", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Папка на SD-карте (по умолчанию Android/data/com.Alnotor.PlatformAdaptation/files/Pictures).
        /// </summary>
        internal static string PhotoAction_PathTemplate
        {
            get
            {
                return ResourceManager.GetString("PhotoAction.PathTemplate", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Качество.
        /// </summary>
        internal static string PhotoAction_Quality
        {
            get
            {
                return ResourceManager.GetString("PhotoAction.Quality", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ширина.
        /// </summary>
        internal static string PhotoAction_Width
        {
            get
            {
                return ResourceManager.GetString("PhotoAction.Width", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сумма платежа.
        /// </summary>
        internal static string PinpadAction_Amount
        {
            get
            {
                return ResourceManager.GetString("PinpadAction.Amount", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Устройство Bluetooth.
        /// </summary>
        internal static string PinpadAction_BluetoothDevice
        {
            get
            {
                return ResourceManager.GetString("PinpadAction.BluetoothDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на E-mail покупателя.
        /// </summary>
        internal static string PinpadAction_ClientEmail
        {
            get
            {
                return ResourceManager.GetString("PinpadAction.ClientEmail", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Телефон покупателя.
        /// </summary>
        internal static string PinpadAction_ClientPhone
        {
            get
            {
                return ResourceManager.GetString("PinpadAction.ClientPhone", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Назначение платежа.
        /// </summary>
        internal static string PinpadAction_Description
        {
            get
            {
                return ResourceManager.GetString("PinpadAction.Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Направление при ошибке.
        /// </summary>
        internal static string PinpadAction_ErrorDirection
        {
            get
            {
                return ResourceManager.GetString("PinpadAction.ErrorDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Логин мерчанта СБП.
        /// </summary>
        internal static string PinpadAction_Login
        {
            get
            {
                return ResourceManager.GetString("PinpadAction.Login", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль мерчанта СБП.
        /// </summary>
        internal static string PinpadAction_Password
        {
            get
            {
                return ResourceManager.GetString("PinpadAction.Password", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ключ объекта оплаты.
        /// </summary>
        internal static string PinpadAction_PinpadPurchaseResultKey
        {
            get
            {
                return ResourceManager.GetString("PinpadAction.PinpadPurchaseResultKey", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Запрашивать подпись на экране.
        /// </summary>
        internal static string PinpadAction_RequestScreenSignature
        {
            get
            {
                return ResourceManager.GetString("PinpadAction.RequestScreenSignature", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Растягивать до размера экрана.
        /// </summary>
        internal static string PlayVideoAction_Stretching
        {
            get
            {
                return ResourceManager.GetString("PlayVideoAction.Stretching", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Проигрываемый файл.
        /// </summary>
        internal static string PlayVideoAction_Video
        {
            get
            {
                return ResourceManager.GetString("PlayVideoAction.Video", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Громкость.
        /// </summary>
        internal static string PlayVideoAction_Volume
        {
            get
            {
                return ResourceManager.GetString("PlayVideoAction.Volume", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Connection string.
        /// </summary>
        internal static string Printer_ConnectionString
        {
            get
            {
                return ResourceManager.GetString("Printer.ConnectionString", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to DevMode data.
        /// </summary>
        internal static string Printer_DevModeData
        {
            get
            {
                return ResourceManager.GetString("Printer.DevModeData", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Model.
        /// </summary>
        internal static string Printer_PrinterModel
        {
            get
            {
                return ResourceManager.GetString("Printer.PrinterModel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string Printer_PrinterName
        {
            get
            {
                return ResourceManager.GetString("Printer.PrinterName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип документа.
        /// </summary>
        internal static string PrinterMapping_DocumentTypeName
        {
            get
            {
                return ResourceManager.GetString("PrinterMapping.DocumentTypeName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбираемая этикетка.
        /// </summary>
        internal static string PrinterMapping_LabelName
        {
            get
            {
                return ResourceManager.GetString("PrinterMapping.LabelName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Принтер.
        /// </summary>
        internal static string PrinterMapping_PrinterId
        {
            get
            {
                return ResourceManager.GetString("PrinterMapping.PrinterId", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя пользователя.
        /// </summary>
        internal static string PrinterMapping_UserName
        {
            get
            {
                return ResourceManager.GetString("PrinterMapping.UserName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Склады.
        /// </summary>
        internal static string PrinterMapping_WarehouseId
        {
            get
            {
                return ResourceManager.GetString("PrinterMapping.WarehouseId", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество копий.
        /// </summary>
        internal static string PrintLabelAction_Copies
        {
            get
            {
                return ResourceManager.GetString("PrintLabelAction.Copies", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Направление при ошибке.
        /// </summary>
        internal static string PrintLabelAction_ErrorDirection
        {
            get
            {
                return ResourceManager.GetString("PrintLabelAction.ErrorDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Ключи полей для печати.
        /// </summary>
        internal static string PrintLabelAction_Keys
        {
            get
            {
                return ResourceManager.GetString("PrintLabelAction.Keys", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя шаблона.
        /// </summary>
        internal static string PrintLabelAction_LabelName
        {
            get
            {
                return ResourceManager.GetString("PrintLabelAction.LabelName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Значения полей для печати.
        /// </summary>
        internal static string PrintLabelAction_Values
        {
            get
            {
                return ResourceManager.GetString("PrintLabelAction.Values", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Автообмен при обновлении.
        /// </summary>
        internal static string ProductSchema_AutoExchangeDeviceOnUpdate
        {
            get
            {
                return ResourceManager.GetString("ProductSchema.AutoExchangeDeviceOnUpdate", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Обмен данными при обновлении.
        /// </summary>
        internal static string ProductSchema_AutoExchangeWhileInProcess
        {
            get
            {
                return ResourceManager.GetString("ProductSchema.AutoExchangeWhileInProcess", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Порядок поиска продукции.
        /// </summary>
        internal static string ProductSchema_BarcodeExtendedSearchMode
        {
            get
            {
                return ResourceManager.GetString("ProductSchema.BarcodeExtendedSearchMode", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблоны разбора штриходов.
        /// </summary>
        internal static string ProductSchema_CommonTemplates
        {
            get
            {
                return ResourceManager.GetString("ProductSchema.CommonTemplates", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Какое поле использовать со стороны устройства.
        /// </summary>
        internal static string ProductSchema_DeviceSide
        {
            get
            {
                return ResourceManager.GetString("ProductSchema.DeviceSide", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Cохранение номенклатуры в документах.
        /// </summary>
        internal static string ProductSchema_DocumentProductsSavingMode
        {
            get
            {
                return ResourceManager.GetString("ProductSchema.DocumentProductsSavingMode", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Какое поле использовать со стороны сервера.
        /// </summary>
        internal static string ProductSchema_ErpSide
        {
            get
            {
                return ResourceManager.GetString("ProductSchema.ErpSide", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Способ определения ссылки.
        /// </summary>
        internal static string ProductSchema_Method
        {
            get
            {
                return ResourceManager.GetString("ProductSchema.Method", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет localized string similar to Минимальный размер XML-файла номенклатуры (МБ) для выполнения исключений POST-метода.
        /// </summary>
        internal static string ProductSchema_ProductsXmlSizeForSupportUpdates
        {
            get
            {
                return ResourceManager.GetString("ProductSchema.ProductsXmlSizeForSupportUpdates", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Порядок поиска по настройкам подключения.
        /// </summary>
        internal static string ProductSchema_SearchOrder
        {
            get
            {
                return ResourceManager.GetString("ProductSchema.SearchOrder", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Порядок поиска по информационной базе.
        /// </summary>
        internal static string ProductSchema_ServerSearchPriority
        {
            get
            {
                return ResourceManager.GetString("ProductSchema.ServerSearchPriority", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Поле со стороны информационной базы.
        /// </summary>
        internal static string ProductSchema_ServerSide
        {
            get
            {
                return ResourceManager.GetString("ProductSchema.ServerSide", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет localized string similar to Размер посылки для выгрузки (МБ).
        /// </summary>
        internal static string ProductSchema_UpdateMaxSize
        {
            get
            {
                return ResourceManager.GetString("ProductSchema.UpdateMaxSize", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Варианты ответов (каждая строка - одна кнопка).
        /// </summary>
        internal static string QuestionAction_Buttons
        {
            get
            {
                return ResourceManager.GetString("QuestionAction.Buttons", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Задержка перед открытием.
        /// </summary>
        internal static string QuestionAction_DefaultButtonHeight
        {
            get
            {
                return ResourceManager.GetString("QuestionAction.DefaultButtonHeight", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Показывать как окно сообщения.
        /// </summary>
        internal static string QuestionAction_ShowAsMsgBox
        {
            get
            {
                return ResourceManager.GetString("QuestionAction.ShowAsMsgBox", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщение.
        /// </summary>
        internal static string QuestionYesNoAction_Message
        {
            get
            {
                return ResourceManager.GetString("QuestionYesNoAction.Message", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Направление Нет.
        /// </summary>
        internal static string QuestionYesNoAction_NoDirection
        {
            get
            {
                return ResourceManager.GetString("QuestionYesNoAction.NoDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Направление Да.
        /// </summary>
        internal static string QuestionYesNoAction_YesDirection
        {
            get
            {
                return ResourceManager.GetString("QuestionYesNoAction.YesDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Направление при ошибке.
        /// </summary>
        internal static string RemoveDocumentLineAction_QuantityErrorDirection
        {
            get
            {
                return ResourceManager.GetString("RemoveDocumentLineAction.QuantityErrorDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на При обновлении списка выполнять.
        /// </summary>
        internal static string RfidReadAction_BeforeUpdateDirection
        {
            get
            {
                return ResourceManager.GetString("RfidReadAction.BeforeUpdateDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Очищать метки перед новым чтением.
        /// </summary>
        internal static string RfidReadAction_CleanTagsBeforeNewReading
        {
            get
            {
                return ResourceManager.GetString("RfidReadAction.CleanTagsBeforeNewReading", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Видимость колонок (через запятую).
        /// </summary>
        internal static string RfidReadAction_Columns
        {
            get
            {
                return ResourceManager.GetString("RfidReadAction.Columns", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Направление при ошибке.
        /// </summary>
        internal static string RfidReadAction_ErrorDirection
        {
            get
            {
                return ResourceManager.GetString("RfidReadAction.ErrorDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Значения для списков.
        /// </summary>
        internal static string RfidReadAction_ListBoxItems
        {
            get
            {
                return ResourceManager.GetString("RfidReadAction.ListBoxItems", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Максимальное количество меток в чтении (при REPEAT).
        /// </summary>
        internal static string RfidReadAction_MaxTagsPerReading
        {
            get
            {
                return ResourceManager.GetString("RfidReadAction.MaxTagsPerReading", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Способ чтения.
        /// </summary>
        internal static string RfidReadAction_Mode
        {
            get
            {
                return ResourceManager.GetString("RfidReadAction.Mode", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Действие над объектами при каждой считанной метке.
        /// </summary>
        internal static string RfidReadAction_OnTagScanned
        {
            get
            {
                return ResourceManager.GetString("RfidReadAction.OnTagScanned", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Воспроизведение звука при ошибке.
        /// </summary>
        internal static string RfidReadAction_PlayFailSounds
        {
            get
            {
                return ResourceManager.GetString("RfidReadAction.PlayFailSounds", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Воспроизведение звука при успехе.
        /// </summary>
        internal static string RfidReadAction_PlaySuccessSounds
        {
            get
            {
                return ResourceManager.GetString("RfidReadAction.PlaySuccessSounds", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Мощность передачи в дБм (0-1000).
        /// </summary>
        internal static string RfidReadAction_PowerValue
        {
            get
            {
                return ResourceManager.GetString("RfidReadAction.PowerValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Команда RFID.
        /// </summary>
        internal static string RfidReadAction_RfidCommand
        {
            get
            {
                return ResourceManager.GetString("RfidReadAction.RfidCommand", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Переменные всегда.
        /// </summary>
        internal static string RfidReadAction_ScannedTag
        {
            get
            {
                return ResourceManager.GetString("RfidReadAction.ScannedTag", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Хранить все считанные метки.
        /// </summary>
        internal static string RfidReadAction_ScannedTags
        {
            get
            {
                return ResourceManager.GetString("RfidReadAction.ScannedTags", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбор записи.
        /// </summary>
        internal static string RfidReadAction_SelectedItem
        {
            get
            {
                return ResourceManager.GetString("RfidReadAction.SelectedItem", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Кнопка считывания.
        /// </summary>
        internal static string RfidReadAction_TriggerMode
        {
            get
            {
                return ResourceManager.GetString("RfidReadAction.TriggerMode", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Заполнять значением переменную.
        /// </summary>
        internal static string RfidReadAction_UseRepetitiveTagReads
        {
            get
            {
                return ResourceManager.GetString("RfidReadAction.UseRepetitiveTagReads", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to При ошибке записи выполнить.
        /// </summary>
        internal static string RfidWriteAction_OnWriteFailed
        {
            get
            {
                return ResourceManager.GetString("RfidWriteAction.OnWriteFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на При успешной записи выполнить.
        /// </summary>
        internal static string RfidWriteAction_OnWriteSuccessed
        {
            get
            {
                return ResourceManager.GetString("RfidWriteAction.OnWriteSuccessed", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Мощность передачи в дБм (0-1000).
        /// </summary>
        internal static string RfidWriteAction_PowerValue
        {
            get
            {
                return ResourceManager.GetString("RfidWriteAction.PowerValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Команда RFID.
        /// </summary>
        internal static string RfidWriteAction_RfidCommand
        {
            get
            {
                return ResourceManager.GetString("RfidWriteAction.RfidCommand", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Начать без необходимости нажимать R.
        /// </summary>
        internal static string RfidWriteAction_StartImmediately
        {
            get
            {
                return ResourceManager.GetString("RfidWriteAction.StartImmediately", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Направление при ошибке.
        /// </summary>
        internal static string SaveDocumentAction_ErrorDirection
        {
            get
            {
                return ResourceManager.GetString("SaveDocumentAction.ErrorDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Автоматически выбирать продукцию при одном результате поиска.
        /// </summary>
        internal static string ScanAction_AutoSelectSingleProduct
        {
            get
            {
                return ResourceManager.GetString("ScanAction.AutoSelectSingleProduct", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Автоматически показывать список продукции при баркоде.
        /// </summary>
        internal static string ScanAction_AutoShowSelectionList
        {
            get
            {
                return ResourceManager.GetString("ScanAction.AutoShowSelectionList", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Фоновое изображение экрана.
        /// </summary>
        internal static string ScanAction_BackgroundImage
        {
            get
            {
                return ResourceManager.GetString("ScanAction.BackgroundImage", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Правила преобразования штриходов.
        /// </summary>
        internal static string ScanAction_BarcodeConvertion
        {
            get
            {
                return ResourceManager.GetString("ScanAction.BarcodeConvertion", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Переменная принятого со сканера всегда.
        /// </summary>
        internal static string ScanAction_BarcodeSessionVariable
        {
            get
            {
                return ResourceManager.GetString("ScanAction.BarcodeSessionVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешить ручной выбор товара.
        /// </summary>
        internal static string ScanAction_CanManualShowProductList
        {
            get
            {
                return ResourceManager.GetString("ScanAction.CanManualShowProductList", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешить выбор ячейки.
        /// </summary>
        internal static string ScanAction_CanSelectCell
        {
            get
            {
                return ResourceManager.GetString("ScanAction.CanSelectCell", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешить выбор паллеты.
        /// </summary>
        internal static string ScanAction_CanSelectPallet
        {
            get
            {
                return ResourceManager.GetString("ScanAction.CanSelectPallet", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на При выборе корректной ячейки выполнить.
        /// </summary>
        internal static string ScanAction_CellDirection
        {
            get
            {
                return ResourceManager.GetString("ScanAction.CellDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на При ошибке выбора объекта выполнить.
        /// </summary>
        internal static string ScanAction_ErrorSelectDirection
        {
            get
            {
                return ResourceManager.GetString("ScanAction.ErrorSelectDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Не использовать классификаторы.
        /// </summary>
        internal static string ScanAction_ExcludeClassificators
        {
            get
            {
                return ResourceManager.GetString("ScanAction.ExcludeClassificators", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Игнорировать штриходы (они считаются частью другого штрихода).
        /// </summary>
        internal static string ScanAction_IgnoreBaseBarcodes
        {
            get
            {
                return ResourceManager.GetString("ScanAction.IgnoreBaseBarcodes", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Игнорировать минимум и шаг количества.
        /// </summary>
        internal static string ScanAction_IgnoreQuantityPolicy
        {
            get
            {
                return ResourceManager.GetString("ScanAction.IgnoreQuantityPolicy", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Использовать классификаторы.
        /// </summary>
        internal static string ScanAction_IncludeClassificators
        {
            get
            {
                return ResourceManager.GetString("ScanAction.IncludeClassificators", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст ошибки при отсутствии значения.
        /// </summary>
        internal static string ScanAction_NotFoundErrorText
        {
            get
            {
                return ResourceManager.GetString("ScanAction.NotFoundErrorText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на При выборе корректной паллеты выполнить.
        /// </summary>
        internal static string ScanAction_PalletDirection
        {
            get
            {
                return ResourceManager.GetString("ScanAction.PalletDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Воспроизводить звуковой сигнал при ошибке.
        /// </summary>
        internal static string ScanAction_PlayAudioOnError
        {
            get
            {
                return ResourceManager.GetString("ScanAction.PlayAudioOnError", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Обработать штрихкод сессии, и назначить его в переменную для продукции.
        /// </summary>
        internal static string ScanAction_ProcessSessionBarcode
        {
            get
            {
                return ResourceManager.GetString("ScanAction.ProcessSessionBarcode", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст для списка.
        /// </summary>
        internal static string ScanAction_ProductsListHeaderText
        {
            get
            {
                return ResourceManager.GetString("ScanAction.ProductsListHeaderText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбрать продукцию сразу при одном экземпляре поиска.
        /// </summary>
        internal static string ScanAction_QuickSelectProduct
        {
            get
            {
                return ResourceManager.GetString("ScanAction.QuickSelectProduct", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст для процесса поиска продукции.
        /// </summary>
        internal static string ScanAction_SearchingProducts
        {
            get
            {
                return ResourceManager.GetString("ScanAction.SearchingProducts", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Искать среди уже выбранных ранее.
        /// </summary>
        internal static string ScanAction_SearchPreviousSelected
        {
            get
            {
                return ResourceManager.GetString("ScanAction.SearchPreviousSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст для выбора ячейки.
        /// </summary>
        internal static string ScanAction_SelectionCellText
        {
            get
            {
                return ResourceManager.GetString("ScanAction.SelectionCellText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Формат строк списка продукции.
        /// </summary>
        internal static string ScanAction_SelectionListFormat
        {
            get
            {
                return ResourceManager.GetString("ScanAction.SelectionListFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст для выбора паллеты.
        /// </summary>
        internal static string ScanAction_SelectionPalletText
        {
            get
            {
                return ResourceManager.GetString("ScanAction.SelectionPalletText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Переменная с номером склада.
        /// </summary>
        internal static string ScanAction_SelectionStorageVariable
        {
            get
            {
                return ResourceManager.GetString("ScanAction.SelectionStorageVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на При выборе корректной продукции выполнить.
        /// </summary>
        internal static string ScanAction_SucsessSelectDirection
        {
            get
            {
                return ResourceManager.GetString("ScanAction.SucsessSelectDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Идентификаторы дерева классификаторов, из которых показывать продукцию.
        /// </summary>
        internal static string ScanAction_TreeTypeIds
        {
            get
            {
                return ResourceManager.GetString("ScanAction.TreeTypeIds", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Использовать номенклатуру только документа.
        /// </summary>
        internal static string ScanAction_UseOnlyDocumentProducts
        {
            get
            {
                return ResourceManager.GetString("ScanAction.UseOnlyDocumentProducts", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Происходит поиск товаров.
        /// </summary>
        internal static string ScanAction_WaitImage
        {
            get
            {
                return ResourceManager.GetString("ScanAction.WaitImage", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Режим без отображения элементов управления.
        /// </summary>
        internal static string ScanAction_WithoutControls
        {
            get
            {
                return ResourceManager.GetString("ScanAction.WithoutControls", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст запроса.
        /// </summary>
        internal static string SelectDocumentLineAction_Query
        {
            get
            {
                return ResourceManager.GetString("SelectDocumentLineAction.Query", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Переменная результата.
        /// </summary>
        internal static string SelectDocumentLineAction_SessionVariable
        {
            get
            {
                return ResourceManager.GetString("SelectDocumentLineAction.SessionVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст запроса.
        /// </summary>
        internal static string SelectDocumentLinesAction_Query
        {
            get
            {
                return ResourceManager.GetString("SelectDocumentLinesAction.Query", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Переменная результата.
        /// </summary>
        internal static string SelectDocumentLinesAction_SessionVariable
        {
            get
            {
                return ResourceManager.GetString("SelectDocumentLinesAction.SessionVariable", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Начало выгрузки таблицы.
        /// </summary>
        internal static string ServerEvents_BeginProductsUploading
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.BeginProductsUploading", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на При начале обработки таблицы выполнить.
        /// </summary>
        internal static string ServerEvents_BeginTableUploading
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.BeginTableUploading", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на После загрузки документа на сервер.
        /// </summary>
        internal static string ServerEvents_DocumentAdded
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.DocumentAdded", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Перед загрузкой документа на сервер.
        /// </summary>
        internal static string ServerEvents_DocumentAdding
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.DocumentAdding", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на После закрепления документа за терминалом.
        /// </summary>
        internal static string ServerEvents_DocumentAppointed
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.DocumentAppointed", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на При закреплении документа за терминалом.
        /// </summary>
        internal static string ServerEvents_DocumentAppointing
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.DocumentAppointing", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на После модификации документа на сервере.
        /// </summary>
        internal static string ServerEvents_DocumentChanged
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.DocumentChanged", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на После обработки документа на сервере.
        /// </summary>
        internal static string ServerEvents_DocumentCompleted
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.DocumentCompleted", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на После снятия документа за терминалом.
        /// </summary>
        internal static string ServerEvents_DocumentReleased
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.DocumentReleased", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на После удаления документа на сервере.
        /// </summary>
        internal static string ServerEvents_DocumentRemoved
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.DocumentRemoved", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на При запросе товаров по части наименования.
        /// </summary>
        internal static string ServerEvents_FindProductsByPartOfName
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.FindProductsByPartOfName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на При запросе ячейки по штрих-коду.
        /// </summary>
        internal static string ServerEvents_GetCellByBarcode
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.GetCellByBarcode", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на При запросе ячейки.
        /// </summary>
        internal static string ServerEvents_GetCellById
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.GetCellById", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на При запросе списка по ссылкам.
        /// </summary>
        internal static string ServerEvents_GetCollection
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.GetCollection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на При запросе количества элементов списка.
        /// </summary>
        internal static string ServerEvents_GetCollectionCount
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.GetCollectionCount", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на При запросе структуры списка выбранных элементов.
        /// </summary>
        internal static string ServerEvents_GetCollectionItems
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.GetCollectionItems", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на При запросе документа по штрих-коду или ссылке.
        /// </summary>
        internal static string ServerEvents_GetDocument
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.GetDocument", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на При запросе списка документов.
        /// </summary>
        internal static string ServerEvents_GetDocumentsList
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.GetDocumentsList", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на При запросе списка товаров по части штрих-кода.
        /// </summary>
        internal static string ServerEvents_GetProductsList
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.GetProductsList", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на На обработку запроса.
        /// </summary>
        internal static string ServerEvents_ProcessRequest
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.ProcessRequest", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Если нет продукции по штрихкоду.
        /// </summary>
        internal static string ServerEvents_ProductNotFound
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.ProductNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Если нет продукции по штрихкоду.
        /// </summary>
        internal static string ServerEvents_ProductsNotFound
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.ProductsNotFound", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Продукция выгружена.
        /// </summary>
        internal static string ServerEvents_ProductsUploaded
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.ProductsUploaded", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Выгрузка продукции.
        /// </summary>
        internal static string ServerEvents_ProductUploading
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.ProductUploading", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Выгрузка строки таблицы.
        /// </summary>
        internal static string ServerEvents_RowUploading
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.RowUploading", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Выгрузка таблицы.
        /// </summary>
        internal static string ServerEvents_TableUploaded
        {
            get
            {
                return ResourceManager.GetString("ServerEvents.TableUploaded", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Метод.
        /// </summary>
        internal static string ServerTask_Method
        {
            get
            {
                return ResourceManager.GetString("ServerTask.Method", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры.
        /// </summary>
        internal static string ServerTask_Parameters
        {
            get
            {
                return ResourceManager.GetString("ServerTask.Parameters", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Период в минутах.
        /// </summary>
        internal static string ServerTask_Period
        {
            get
            {
                return ResourceManager.GetString("ServerTask.Period", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Идентификатор классификатора.
        /// </summary>
        internal static string SetClassificatorAction_ClassificatorId
        {
            get
            {
                return ResourceManager.GetString("SetClassificatorAction.ClassificatorId", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Задать значение классификатора в текущем документе.
        /// </summary>
        internal static string SetClassificatorAction_SetForDocument
        {
            get
            {
                return ResourceManager.GetString("SetClassificatorAction.SetForDocument", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Задать значение классификатора для первого склада в документе.
        /// </summary>
        internal static string SetClassificatorAction_SetForFirstStorage
        {
            get
            {
                return ResourceManager.GetString("SetClassificatorAction.SetForFirstStorage", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Задать значение классификатора для последней отсканированной продукции.
        /// </summary>
        internal static string SetClassificatorAction_SetForProduct
        {
            get
            {
                return ResourceManager.GetString("SetClassificatorAction.SetForProduct", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Задать значение классификатора для второго склада в документе.
        /// </summary>
        internal static string SetClassificatorAction_SetForSecondStorage
        {
            get
            {
                return ResourceManager.GetString("SetClassificatorAction.SetForSecondStorage", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Источник.
        /// </summary>
        internal static string SetClassificatorAction_Source
        {
            get
            {
                return ResourceManager.GetString("SetClassificatorAction.Source", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Цель.
        /// </summary>
        internal static string SetClassificatorAction_Target
        {
            get
            {
                return ResourceManager.GetString("SetClassificatorAction.Target", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст рекламы (1-я строка).
        /// </summary>
        internal static string Shtrih_AdText1
        {
            get
            {
                return ResourceManager.GetString("Shtrih.AdText1", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст рекламы (2-я строка).
        /// </summary>
        internal static string Shtrih_AdText2
        {
            get
            {
                return ResourceManager.GetString("Shtrih.AdText2", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст рекламы (3-я строка).
        /// </summary>
        internal static string Shtrih_AdText3
        {
            get
            {
                return ResourceManager.GetString("Shtrih.AdText3", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Время автоматического отключения в секундах (по умолчанию 20 мин).
        /// </summary>
        internal static string Shtrih_AutoShutdownTime
        {
            get
            {
                return ResourceManager.GetString("Shtrih.AutoShutdownTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Автоматическое обнуление денежного ящика.
        /// </summary>
        internal static string Shtrih_AutoZeroingCash
        {
            get
            {
                return ResourceManager.GetString("Shtrih.AutoZeroingCash", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя ККТ.
        /// </summary>
        internal static string Shtrih_CashRegisterName
        {
            get
            {
                return ResourceManager.GetString("Shtrih.CashRegisterName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Начислять налоги на скидки и наценки.
        /// </summary>
        internal static string Shtrih_ChargingTaxes
        {
            get
            {
                return ResourceManager.GetString("Shtrih.ChargingTaxes", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 1.
        /// </summary>
        internal static string Shtrih_ClicheText1
        {
            get
            {
                return ResourceManager.GetString("Shtrih.ClicheText1", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 10.
        /// </summary>
        internal static string Shtrih_ClicheText10
        {
            get
            {
                return ResourceManager.GetString("Shtrih.ClicheText10", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 11.
        /// </summary>
        internal static string Shtrih_ClicheText11
        {
            get
            {
                return ResourceManager.GetString("Shtrih.ClicheText11", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 2.
        /// </summary>
        internal static string Shtrih_ClicheText2
        {
            get
            {
                return ResourceManager.GetString("Shtrih.ClicheText2", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 3.
        /// </summary>
        internal static string Shtrih_ClicheText3
        {
            get
            {
                return ResourceManager.GetString("Shtrih.ClicheText3", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 4.
        /// </summary>
        internal static string Shtrih_ClicheText4
        {
            get
            {
                return ResourceManager.GetString("Shtrih.ClicheText4", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 5.
        /// </summary>
        internal static string Shtrih_ClicheText5
        {
            get
            {
                return ResourceManager.GetString("Shtrih.ClicheText5", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 6.
        /// </summary>
        internal static string Shtrih_ClicheText6
        {
            get
            {
                return ResourceManager.GetString("Shtrih.ClicheText6", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 7.
        /// </summary>
        internal static string Shtrih_ClicheText7
        {
            get
            {
                return ResourceManager.GetString("Shtrih.ClicheText7", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 8.
        /// </summary>
        internal static string Shtrih_ClicheText8
        {
            get
            {
                return ResourceManager.GetString("Shtrih.ClicheText8", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст клише 9.
        /// </summary>
        internal static string Shtrih_ClicheText9
        {
            get
            {
                return ResourceManager.GetString("Shtrih.ClicheText9", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Отключить звук ошибок (ВНИМАНИЕ! ФН теперь может генерировать ошибки без участия пользователя)..
        /// </summary>
        internal static string Shtrih_DisableErrorSound
        {
            get
            {
                return ResourceManager.GetString("Shtrih.DisableErrorSound", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шрифт рекламы.
        /// </summary>
        internal static string Shtrih_FontAd
        {
            get
            {
                return ResourceManager.GetString("Shtrih.FontAd", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шрифт подсказки для сдачи.
        /// </summary>
        internal static string Shtrih_FontChange
        {
            get
            {
                return ResourceManager.GetString("Shtrih.FontChange", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шрифт строки позиции чека.
        /// </summary>
        internal static string Shtrih_FontCheck
        {
            get
            {
                return ResourceManager.GetString("Shtrih.FontCheck", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шрифт "Чек No".
        /// </summary>
        internal static string Shtrih_FontCheckHeader
        {
            get
            {
                return ResourceManager.GetString("Shtrih.FontCheckHeader", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шрифт итога чека.
        /// </summary>
        internal static string Shtrih_FontCheckTotal
        {
            get
            {
                return ResourceManager.GetString("Shtrih.FontCheckTotal", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шрифт закрытия чека.
        /// </summary>
        internal static string Shtrih_FontCloseCheck
        {
            get
            {
                return ResourceManager.GetString("Shtrih.FontCloseCheck", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шрифт итога скидок чека.
        /// </summary>
        internal static string Shtrih_FontCloseCheckDiscount
        {
            get
            {
                return ResourceManager.GetString("Shtrih.FontCloseCheckDiscount", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шрифт итога чека.
        /// </summary>
        internal static string Shtrih_FontCloseCheckTotal
        {
            get
            {
                return ResourceManager.GetString("Shtrih.FontCloseCheckTotal", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шрифт "Скидка на чек" (первая строка).
        /// </summary>
        internal static string Shtrih_FontDiscount1
        {
            get
            {
                return ResourceManager.GetString("Shtrih.FontDiscount1", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шрифт "Скидка на чек" (вторая строка).
        /// </summary>
        internal static string Shtrih_FontDiscount2
        {
            get
            {
                return ResourceManager.GetString("Shtrih.FontDiscount2", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шрифт "Надбавка на чек" (первая строка).
        /// </summary>
        internal static string Shtrih_FontExtraCharge1
        {
            get
            {
                return ResourceManager.GetString("Shtrih.FontExtraCharge1", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шрифт "Надбавка на чек" (вторая строка).
        /// </summary>
        internal static string Shtrih_FontExtraCharge2
        {
            get
            {
                return ResourceManager.GetString("Shtrih.FontExtraCharge2", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шрифт "Операция чека" (первая строка).
        /// </summary>
        internal static string Shtrih_FontOperation1
        {
            get
            {
                return ResourceManager.GetString("Shtrih.FontOperation1", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шрифт "Операция чека" (вторая строка).
        /// </summary>
        internal static string Shtrih_FontOperation2
        {
            get
            {
                return ResourceManager.GetString("Shtrih.FontOperation2", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шрифт "Операция чека" (третья строка).
        /// </summary>
        internal static string Shtrih_FontOperation3
        {
            get
            {
                return ResourceManager.GetString("Shtrih.FontOperation3", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шрифт способа оплаты.
        /// </summary>
        internal static string Shtrih_FontPaymentType
        {
            get
            {
                return ResourceManager.GetString("Shtrih.FontPaymentType", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шрифт "Сторно скидки чека" (первая строка).
        /// </summary>
        internal static string Shtrih_FontReversalDiscount1
        {
            get
            {
                return ResourceManager.GetString("Shtrih.FontReversalDiscount1", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шрифт "Сторно скидки чека" (вторая строка).
        /// </summary>
        internal static string Shtrih_FontReversalDiscount2
        {
            get
            {
                return ResourceManager.GetString("Shtrih.FontReversalDiscount2", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шрифт "Сторно надбавки чека" (первая строка).
        /// </summary>
        internal static string Shtrih_FontReversalExtraCharge1
        {
            get
            {
                return ResourceManager.GetString("Shtrih.FontReversalExtraCharge1", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шрифт "Сторно надбавки чека" (вторая строка).
        /// </summary>
        internal static string Shtrih_FontReversalExtraCharge2
        {
            get
            {
                return ResourceManager.GetString("Shtrih.FontReversalExtraCharge2", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шрифт "Налоги ставка=*%,Сумма=*".
        /// </summary>
        internal static string Shtrih_FontTaxes
        {
            get
            {
                return ResourceManager.GetString("Shtrih.FontTaxes", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шрифт "Итого=*.".
        /// </summary>
        internal static string Shtrih_FontTaxTotal
        {
            get
            {
                return ResourceManager.GetString("Shtrih.FontTaxTotal", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст под чеком.
        /// </summary>
        internal static string Shtrih_FooterText
        {
            get
            {
                return ResourceManager.GetString("Shtrih.FooterText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст над чеком.
        /// </summary>
        internal static string Shtrih_HeaderText
        {
            get
            {
                return ResourceManager.GetString("Shtrih.HeaderText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Длинный суточный отчет.
        /// </summary>
        internal static string Shtrih_LongDailyReport
        {
            get
            {
                return ResourceManager.GetString("Shtrih.LongDailyReport", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Печатать текст рекламы.
        /// </summary>
        internal static string Shtrih_PrintAdText
        {
            get
            {
                return ResourceManager.GetString("Shtrih.PrintAdText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Печатать "Чек No".
        /// </summary>
        internal static string Shtrih_PrintCheckHeader
        {
            get
            {
                return ResourceManager.GetString("Shtrih.PrintCheckHeader", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Печатать полный чек при закрытии чека.
        /// </summary>
        internal static string Shtrih_PrintFullCheckWhenClosing
        {
            get
            {
                return ResourceManager.GetString("Shtrih.PrintFullCheckWhenClosing", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Печатать количество и цену отдельно.
        /// </summary>
        internal static string Shtrih_PrintSingleQuantity
        {
            get
            {
                return ResourceManager.GetString("Shtrih.PrintSingleQuantity", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Печатать налоги.
        /// </summary>
        internal static string Shtrih_PrintTaxes
        {
            get
            {
                return ResourceManager.GetString("Shtrih.PrintTaxes", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа налогов 1.
        /// </summary>
        internal static string Shtrih_TaxGroup1
        {
            get
            {
                return ResourceManager.GetString("Shtrih.TaxGroup1", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа налогов 2.
        /// </summary>
        internal static string Shtrih_TaxGroup2
        {
            get
            {
                return ResourceManager.GetString("Shtrih.TaxGroup2", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа налогов 3.
        /// </summary>
        internal static string Shtrih_TaxGroup3
        {
            get
            {
                return ResourceManager.GetString("Shtrih.TaxGroup3", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа налогов 4.
        /// </summary>
        internal static string Shtrih_TaxGroup4
        {
            get
            {
                return ResourceManager.GetString("Shtrih.TaxGroup4", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа налогов 1.
        /// </summary>
        internal static string Shtrih_TaxName1
        {
            get
            {
                return ResourceManager.GetString("Shtrih.TaxName1", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа налогов 2.
        /// </summary>
        internal static string Shtrih_TaxName2
        {
            get
            {
                return ResourceManager.GetString("Shtrih.TaxName2", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа налогов 3.
        /// </summary>
        internal static string Shtrih_TaxName3
        {
            get
            {
                return ResourceManager.GetString("Shtrih.TaxName3", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа налогов 4.
        /// </summary>
        internal static string Shtrih_TaxName4
        {
            get
            {
                return ResourceManager.GetString("Shtrih.TaxName4", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Величина налога 1.
        /// </summary>
        internal static string Shtrih_TaxValue1
        {
            get
            {
                return ResourceManager.GetString("Shtrih.TaxValue1", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Величина налога 2.
        /// </summary>
        internal static string Shtrih_TaxValue2
        {
            get
            {
                return ResourceManager.GetString("Shtrih.TaxValue2", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Величина налога 3.
        /// </summary>
        internal static string Shtrih_TaxValue3
        {
            get
            {
                return ResourceManager.GetString("Shtrih.TaxValue3", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Величина налога 4.
        /// </summary>
        internal static string Shtrih_TaxValue4
        {
            get
            {
                return ResourceManager.GetString("Shtrih.TaxValue4", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Переменная для строки с идентификатором подписи.
        /// </summary>
        internal static string SignAction_PictureResult
        {
            get
            {
                return ResourceManager.GetString("SignAction.PictureResult", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Объект для запроса количества.
        /// </summary>
        internal static string SimpleQuantityAction_QuantityObject
        {
            get
            {
                return ResourceManager.GetString("SimpleQuantityAction.QuantityObject", resourceCulture);
            }
        }

        /// <summary>
        ///    Looks up a localized string similar to Заголовок.
        /// </summary>
        internal static string Title
        {
            get
            {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }

        /// <summary>
        ///    Looks up a localized string similar to Внизу.
        /// </summary>
        internal static string TransactionNotch
        {
            get
            {
                return ResourceManager.GetString("TransactionNotch", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Uni.
        /// </summary>
        internal static string Uni
        {
            get
            {
                return ResourceManager.GetString("Uni", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип условия.
        /// </summary>
        internal static string ValueCondition_ConditionType
        {
            get
            {
                return ResourceManager.GetString("ValueCondition.ConditionType", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип данных.
        /// </summary>
        internal static string ValueCondition_DataType
        {
            get
            {
                return ResourceManager.GetString("ValueCondition.DataType", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Первое значение.
        /// </summary>
        internal static string ValueCondition_FirstValue
        {
            get
            {
                return ResourceManager.GetString("ValueCondition.FirstValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Второе значение.
        /// </summary>
        internal static string ValueCondition_SecondValue
        {
            get
            {
                return ResourceManager.GetString("ValueCondition.SecondValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Логический экран автоматически закроется при наступлении указанного числа секунд.
        /// </summary>
        internal static string VisualAction_AutoCloseDirection
        {
            get
            {
                return ResourceManager.GetString("VisualAction.AutoCloseDirection", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Время автоматического закрытия в секундах.
        /// </summary>
        internal static string VisualAction_AutoCloseTime
        {
            get
            {
                return ResourceManager.GetString("VisualAction.AutoCloseTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Фоновое изображение экрана.
        /// </summary>
        internal static string VisualAction_BackgroundImage
        {
            get
            {
                return ResourceManager.GetString("VisualAction.BackgroundImage", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Прозрачно фон.
        /// </summary>
        internal static string VisualUserAction_Transparent
        {
            get
            {
                return ResourceManager.GetString("VisualUserAction.Transparent", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Адрес сервиса ККМ.
        /// </summary>
        internal static string WebKassa_BaseURL
        {
            get
            {
                return ResourceManager.GetString("WebKassa.BaseURL", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблон для чека внесения.
        /// </summary>
        internal static string WebKassa_DepositTemplateFileName
        {
            get
            {
                return ResourceManager.GetString("WebKassa.DepositTemplateFileName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Логин.
        /// </summary>
        internal static string WebKassa_Login
        {
            get
            {
                return ResourceManager.GetString("WebKassa.Login", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль.
        /// </summary>
        internal static string WebKassa_Password
        {
            get
            {
                return ResourceManager.GetString("WebKassa.Password", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблон для чека выплаты.
        /// </summary>
        internal static string WebKassa_PayoutTemplateFileName
        {
            get
            {
                return ResourceManager.GetString("WebKassa.PayoutTemplateFileName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблон для чистой строки.
        /// </summary>
        internal static string WebKassa_PrintStringTemplateFileName
        {
            get
            {
                return ResourceManager.GetString("WebKassa.PrintStringTemplateFileName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблон для кассового чека.
        /// </summary>
        internal static string WebKassa_ReceiptTeplateFileName
        {
            get
            {
                return ResourceManager.GetString("WebKassa.ReceiptTeplateFileName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблон для общих итогов смены.
        /// </summary>
        internal static string WebKassa_ShiftTotalTemplateFileName
        {
            get
            {
                return ResourceManager.GetString("WebKassa.ShiftTotalTemplateFileName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблон для слип-чека.
        /// </summary>
        internal static string WebKassa_SlipTemplateFileName
        {
            get
            {
                return ResourceManager.GetString("WebKassa.SlipTemplateFileName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Уникальный номер кассы.
        /// </summary>
        internal static string WebKassa_UniqueCashboxNumber
        {
            get
            {
                return ResourceManager.GetString("WebKassa.UniqueCashboxNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблон для Z-отчёта (если указан).
        /// </summary>
        internal static string WebKassa_ZXReportTemplateFileName
        {
            get
            {
                return ResourceManager.GetString("WebKassa.ZXReportTemplateFileName", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст над чеком.
        /// </summary>
        internal static string WelcomeText
        {
            get
            {
                return ResourceManager.GetString("WelcomeText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст чека.
        /// </summary>
        internal static string Zebra_FooterText
        {
            get
            {
                return ResourceManager.GetString("Zebra.FooterText", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст шапки.
        /// </summary>
        internal static string Zebra_HeaderText
        {
            get
            {
                return ResourceManager.GetString("Zebra.HeaderText", resourceCulture);
            }
        }
    }
}
