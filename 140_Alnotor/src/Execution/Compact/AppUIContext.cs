/*
 * Holds the header, footer, workspace form and workspace control for the UI, optionally chained to
 * a parent context. Each getter returns its own field when set and otherwise asks the parent,
 * which may ask its own parent in turn. As a result, only the values a child sets differ from its
 * ancestors.
 */
using System.Windows.Forms;

using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse;

namespace Alnotor.Execution.Compact
{
    public class AppUIContext
    {
        /// <summary>
        /// A root context: with no parent, any property left unset reads as null.
        /// </summary>
        public AppUIContext()
        {
        }

        // Создает новый контекст с приоритетом перед переданным 
        // Контекст существует как стек. При закрытии" окна, оно восстанавливает
        // свой старый контекст. Так мы можем, например, на все Message в скрипте заменить хидер
        // и футер с индикатором занятости.
        public AppUIContext(AppUIContext parent)
        {
            _parent = parent;
        }

        AppUIContext _parent;

        Control headerControl;
        public Control HeaderControl
        {
            get
            {
                // Example: a child that sets only its own header returns that header.
                // FooterControl, WorkspaceForm and Workspace then come from the nearest ancestor
                // that set them. Setting a property back to null restores inheritance.
                if (headerControl == null && _parent != null)
                    return _parent.HeaderControl;
                return headerControl;
            }
            set
            {
                headerControl = value;
            }
        }

        Control footerControl;
        public Control FooterControl
        {
            get
            {
                if (footerControl == null && _parent != null)
                    return _parent.FooterControl;
                return footerControl;
            }
            set
            {
                footerControl = value;
            }
        }

        ActionForm workspaceForm;
        public ActionForm WorkspaceForm
        {
            get
            {
                if (workspaceForm == null && _parent != null)
                    return _parent.WorkspaceForm;
                return workspaceForm;
            }
            set
            {
                workspaceForm = value;
            }
        }

        Control workspace;

        public Control Workspace
        {
            get
            {
                if (workspace == null && _parent != null)
                    return _parent.Workspace;
                return workspace;
            }
            internal set
            {
                workspace = value;
            }
        }
    }
}
