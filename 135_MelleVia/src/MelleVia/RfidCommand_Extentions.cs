/*
 * Extension methods that fill RFID read and write commands with current values before they run.
 * For each binding on a command's parameters, or on a custom field, the binding expression is
 * wrapped in braces and resolved against the active action session's templates. The result is then
 * written to the property that the binding's path names.
 */
namespace MelleVia
{
    public static class RfidCommand_Extentions
    {
        /// <summary>
        /// Read fields bind through the RfidField overload, which does nothing for fields that are
        /// not CustomRfidField.
        /// </summary>
        public static void DataBind(this RfidReadCommand command)
        {
            foreach (RfidCommandReadParam readParam in command.ReadParams)
            {
                readParam.Field.DataBind();
            }
            foreach (RfidCommandWhereParam command2 in command.WhereParams)
            {
                foreach (var binding in command2.Bindings)
                {
                    DataBind(command2, binding);
                }
            }
        }

        public static void DataBind(this RfidWriteCommand command)
        {
            foreach (RfidCommandWriteParam writeParam in command.WriteParams)
            {
                foreach (var binding in writeParam.Bindings)
                {
                    DataBind(writeParam, binding);
                }
            }
            foreach (RfidCommandWhereParam command2 in command.WhereParams)
            {
                foreach (var binding in command2.Bindings)
                {
                    DataBind(command2, binding);
                }
            }
        }

        public static void DataBind(this RfidField field)
        {
            var customField = field as CustomRfidField;
            if (customField != null)
            {
                foreach (var binding in customField.Bindings)
                {
                    DataBind(field, binding);
                }
            }
        }

        /// <summary>
        /// The binding is cast to the concrete Binding type, so any other IBinding implementation
        /// throws here. As an example, an expression Qty is resolved as "{Qty}" and the value is
        /// set at the binding's Path on the parameter or field.
        /// </summary>
        static void DataBind(object obj, Alnotor.Execution.Bindings.IBinding binding)
        {
            string expr = "{" + ((Alnotor.Execution.Bindings.Binding)binding).Expression + "}";
            object value = Alnotor.Warehouse.Compact.ActionSession.ActiveSession.FindTemplateValue(expr, true);
            Alnotor.Reflection.SetPropertyValue(obj, ((Alnotor.Execution.Bindings.Binding)binding).Path, value);
        }
    }
}
