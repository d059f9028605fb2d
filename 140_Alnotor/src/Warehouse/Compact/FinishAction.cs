
namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Простое действие для закрытия модуля.
	/// Используется каждым модулем по умолчанию "вне меню"
	/// и при входе в модуль с выключенным "вне меню".
	/// И в некоторых особых случаях.
	/// </summary>
    public class FinishAction : Action
    {
        /// <summary>
        /// True by default, so the dialog screen of this action is shown at once unless a caller
        /// turns it off.
        /// </summary>
        private bool immediately = true;
        /// <summary>
        /// Стандартный конструктор
        /// </summary>
        public FinishAction()
        {
        }
        /// <summary>
        /// Класс "ничего не делающего" действия, поэтому
        /// IsModifyData возвращает false.
        /// </summary>
        public override bool IsModifyData
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Сразу завершает действие с состоянием Finish.
        /// </summary>
        public override void Begin()
        {
            // The base Begin runs first so the action is started before it reports finishing in
            // the same call.
            base.Begin();
            // Finish state with an empty message; nothing else happens, so the module closes with
            // no user step.
            OnFinished(new ActionEventArgs("", ApplicationState.Finish));
        }

        /// <summary>
        /// Перегружена для очистки ресурсов, выделенных в рамках данного действия.
        /// Освобождать ресурсы, выделенные в конструкторе, нельзя, т.к. в некоторых случаях
        /// из цепочки действий выбирается одно, для которого вызывается только FillAllForms,
        /// но не Begin. 
        /// </summary>
        protected override void DisposeInternalResources()
        {
        }
        /// <summary>
        /// Признак немедленного отображения экрана диалога этого действия.
        /// </summary>
        public bool Immediately 
        { 
            get { return immediately; }
            set { immediately = value; }
        }
    }
}
