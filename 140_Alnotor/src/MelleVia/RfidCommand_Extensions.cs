/*
 * Extension methods that fill RFID read and write commands with values from an action session
 * before they are used. Each binding holds an expression and a property path. The expression is
 * wrapped in braces and resolved through the session's template lookup, and the result is written
 * by reflection onto the parameter object at that path. A read command binds its read fields, then
 * its where-parameters, and last turns its optional session expression into an inventory session
 * value. A write command binds its write-parameters and where-parameters but has no session step.
 */
using System;
using Alnotor.Warehouse.Compact;

namespace MelleVia
{
    /// <summary>
    /// Работа с командами RFID
    /// </summary>
    public static class RfidCommand_Extensions
    {
        /// <summary>
        /// Подставить параметры в команду чтения
        /// </summary>
        public static void DataBind(this RfidReadCommand command, ActionSession session)
        {
            foreach (var readParam in command.ReadParams)
                readParam.Field.DataBind(session);

            foreach (var whereParam in command.WhereParams)
                foreach (var binding in whereParam.Bindings)
                    DataBind(whereParam, binding, session);

            CalculateSession(command, session);
        }

        /// <summary>
        /// Подставить параметры в команду записи
        /// </summary>
        public static void DataBind(this RfidWriteCommand command, ActionSession session)
        {
            foreach (var writeParam in command.WriteParams)
                foreach (var binding in writeParam.Bindings)
                    DataBind(writeParam, binding, session);

            foreach (var whereParam in command.WhereParams)
                foreach (var binding in whereParam.Bindings)
                    DataBind(whereParam, binding, session);
        }

        /// <summary>
        /// Подставить параметры в параметр чтения/записи
        /// </summary>
        public static void DataBind(this RfidField field, ActionSession session)
        {
            // Only custom fields carry bindings, so any other field kind is returned unchanged.
            var customField = field as CustomRfidField;
            if (customField == null)
                return;
            foreach (var binding in customField.Bindings)
                DataBind(field, binding, session);
        }

        private static void DataBind(object targetObject, Binding binding, ActionSession session)
        {
            var value = CalculateExpression(binding.Expression, session);
            var path = binding.Path;
            Reflection.SetPropertyValue(targetObject, path, value);
        }

        private static object CalculateExpression(string expressionWithoutBrackets, ActionSession session)
        {
            // Bindings store the expression without braces, while the session looks templates up
            // in braced form; for example, Qty is looked up as {Qty}.
            var expressionWithBrackets = '{' + expressionWithoutBrackets + '}';
            return session.FindTemplateValue(expressionWithBrackets, true);
        }

        private static void CalculateSession(RfidReadCommand command, ActionSession session)
        {
            if (String.IsNullOrEmpty(command.SessionExpression))
                return;

            try
            {
                string sessionAsstr = CalculateExpression(command.SessionExpression, session).ToString();
                // The parse ignores case, so a resolved value of default matches Default; a name
                // that is no enum member throws and ends in the catch below.
                command.Session = (InventorySession)Enum.Parse(typeof(InventorySession), sessionAsstr, true);
            }
            catch (Exception ex)
            {
                // A failed lookup, a null result or an unknown name is logged, and the command
                // falls back to the Default session instead of passing the error on.
                Log.Write(ex, Log.LogType.Error);
                command.Session = InventorySession.Default;
            }
        }
    }
}
