/*
 * Upgrades an environment's actions in place from the CancelType cancel setting to an Escape key
 * jump. ConvertToCurrentFormat walks the actions of every document type and operation,
 * UpdateActions recurses into group actions, and ConvertCancelType rewrites one visual action; the
 * boolean results are OR-ed upward to tell the caller whether anything changed.
 */
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Провайдер обновления словаря
    /// </summary>
    public class EnvironmentUpdate
    {
        /// <summary>
        /// Метод конвертирует действия в окружении из старой версии в новую
        /// </summary>
        /// <param name="env">Окружение</param>
        /// <returns>Признак того что словарь был изменен</returns>
        public static bool ConvertToCurrentFormat(Environment env)
        {
            bool result = false;
            // The non-short-circuit |= keeps processing every collection after the first change;
            // || would skip the rest.
            foreach (DocumentType dt in env.DocumentTypes)
            {
                result |= UpdateActions(dt.Actions);
            }

            foreach (Operation op in env.Operations)
            {
                result |= UpdateActions(op.Actions);
            }

            return result;
        }

        /// <summary>
        /// Метод обновления набора действий
        /// </summary>
        /// <param name="acts">набор действий</param>
        private static bool UpdateActions(ActionCollection acts)
        {
            bool result = false;
            foreach (Action act in acts)
            {
                if (act is VisualAction)
                {
                    result |= ConvertCancelType(act as VisualAction);
                }

                // Checked separately from VisualAction, so an action of both kinds is converted
                // and also has its nested actions walked.
                if (act is GroupAction)
                {
                    result |= UpdateActions((act as GroupAction).Actions);
                }
            }

            return result;
        }

        /// <summary>
        /// Метод обновляет действия в которых используется старый механизм отмены
        /// </summary>
        /// <param name="va">действие</param>
        /// <returns>Признак внесения изменений</returns>
        private static bool ConvertCancelType(VisualAction va)
        {
            bool res = false;

            if (va.CancelType != CancelType.None)
            {
                // An existing Escape jump wins: the old cancel type is simply dropped rather than
                // turned into a second jump.
                if (va.KeyJumps.FindByKey("Escape") != null)
                {
                    if (va.CancelType != CancelType.None)
                    {
                        va.CancelType = CancelType.None;
                        res = true;
                    }
                }
                else
                {
                    string action = "";
                    // Undo and CancelLastStep both map to undo, Back to back, Abort to abort.
                    switch (va.CancelType)
                    {
                        case CancelType.Undo:
                        case CancelType.CancelLastStep:
                            action = "undo";
                            break;
                        case CancelType.Back:
                            action = "back";
                            break;
                        case CancelType.Abort:
                            action = "abort";
                            break;
                    }

                    KeyToAction kta = new KeyToAction();
                    kta.Key = "Escape";
                    kta.Action = action;

                    va.KeyJumps.Add(kta);
                    // Resetting to None means a second run on the same action adds nothing here.
                    va.CancelType = CancelType.None;

                    res = true;
                }
            }

            // Runs after the cancel conversion, so a QuestionYesNoAction with CancelType Back and
            // no Escape jump ends with no key jumps at all: the Escape jump just added is cleared
            // too, and true is returned.
            if ((va is QuestionYesNoAction) && (va.KeyJumps.Count > 0))
            {
                va.KeyJumps.Clear();
                res = true;
            }

            return res;
        }
    }
}
