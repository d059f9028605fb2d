/*
 * Holds at most one EntitySelectForm for an action and passes the action's lifecycle on to it:
 * leaving closes and hides the form, disposing hides it with true passed, and an external submit
 * selects the highlighted row. Select hands itself to EntitySelectForm.SelectFromForm, which
 * creates, replaces and clears the form through SetForm.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
    public class EntitySelectFormWrapper<T> : IEntitySelectFormWrapper where T : class
    {
        private EntitySelectForm<T> _form;

        public void ActionStartupInitialize()
        {
        }

        public void ActionBeforeLeave(bool temp)
        {
            if (_form != null)
            {
                _form.Close();
                FormStack.HideForegroundForm(_form);
            }
        }

        public void ActionDisposeInternalResources()
        {
            if (_form != null)
            {
                FormStack.HideForegroundForm(_form, true);
            }
        }

        /// <summary>
        /// Returns false when no form is set, so the caller knows the submit was not handled here.
        /// </summary>
        public bool ActionExternalSubmit()
        {
            if (_form != null)
            {
                _form.PerformSubmit();
                return true;
            }

            return false;
        }

        public void Select(VisualAction parentAction, bool processBackOnDialogCancel,
            Action actionToStartState, Action afterFormClose,
            ActionSession session,
            IList sourceLines, KeyToActionCollection keyJumps,
            string titleText,
            string headerText, string footerText,
            Action<IList, Dictionary<string, object>> initializeListProcedure,
            Dictionary<string, object> additionalParams,
            Action<bool, bool, KeyToAction, T> callback, bool fromProcessBarcode)
        {
            EntitySelectForm<T>.SelectFromForm(parentAction, this, processBackOnDialogCancel, actionToStartState,
                afterFormClose, session,
                sourceLines, keyJumps,
                titleText, headerText, footerText,
                initializeListProcedure, additionalParams,
                callback, fromProcessBarcode);
        }

        /// <summary>
        /// Null before the first Select and after SelectFromForm's cleanup clears it.
        /// </summary>
        public EntitySelectForm<T> Form { get { return _form; } }

        public void SetForm(EntitySelectForm<T> form)
        {
            _form = form;
        }
    }
}
