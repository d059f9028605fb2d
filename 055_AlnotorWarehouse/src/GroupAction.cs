/*
 * Defines an action that groups child actions and runs them as a nested SimpleApplication, exposed
 * to COM with a fixed GUID and ProgId. Most members are settings stored for other code to read,
 * such as the exit button, cyclic run, lock objects and fullscreen. Begin builds a child
 * application from the group's name and actions, passes on Cyclic, runs it synchronously and maps
 * the child's outcome to a direction for the parent. As an IActivity the group reports no file
 * path and no generated file name.
 */
namespace Alnotor.Warehouse
{
    using System.Runtime.InteropServices;
    using Alnotor.DataCollection.Xml;
    using Alnotor.Execution;

    [Guid( "b5857bd0-f1d3-4d24-9768-36451f62c4a6" )]
    [ProgId( "Alnotor.Warehouse.GroupAction" )]
    [ClassInterface( ClassInterfaceType.AutoDual )]
    public class GroupAction : Action, IActivity, ISynchronousAction
    {
        #region Fields

        private bool manualExit = false;

        private bool cyclic = false;
        private bool canFinishAlways = false;
        private bool transactionNotch = false;

        private InheritableBool fullscreen;

        private string exitButtonText = "";

        private string exitGroupCode = "";

        /// <summary>
        /// Created with the instance and exposed without a setter; callers fill it in place.
        /// </summary>
        private StringCollection lockObjects = new StringCollection();

        #endregion

        #region Constructors

        public GroupAction()
        {
        }

        #endregion

        #region Properties

        public bool ButtonExit
        {
            get
            {
                return this.manualExit;
            }
            set
            {
                this.manualExit = value;
            }
        }

        public string ExitButtonText
        {
            get
            {
                return this.exitButtonText;
            }
            set
            {
                this.exitButtonText = value;
            }
        }

        public virtual bool Cyclic
        {
            get
            {
                return this.cyclic;
            }
            set
            {
                this.cyclic = value;
            }
        }

        public string ExitGroupCode
        {
            get
            {
                return this.exitGroupCode;
            }
            set
            {
                this.exitGroupCode = value;
            }
        }

        public bool CanFinishAlways
        {
            get
            {
                return this.canFinishAlways;
            }
            set
            {
                this.canFinishAlways = value;
            }
        }

        public StringCollection LockObjects
        {
            get
            {
                return this.lockObjects;
            }
        }

        public bool TransactionNotch
        {
            get
            {
                return this.transactionNotch;
            }
            set
            {
                this.transactionNotch = value;
            }
        }

        public InheritableBool Fullscreen
        {
            get
            {
                return this.fullscreen;
            }
            set
            {
                this.fullscreen = value;
            }
        }

        /// <summary>
        /// Returns the field declared at the end of the class, which this class never reassigns.
        /// </summary>
        public ActionCollection Actions
        {
            get
            {
                return this.actions;
            }
        }

        #endregion

        #region IActivity Members

        string IActivity.FilePath
        {
            get
            {
                return null;
            }
            // The setter discards the value, so FilePath always reads null.
            set
            {
            }
        }

        /// <summary>
        /// An explicit True or False wins; Inherit reads false.
        /// </summary>
        public bool FullscreenValue
        {
            get { return this.fullscreen == InheritableBool.True; }
        }

        /// <summary>
        /// A group has no file of its own: no generated name.
        /// </summary>
        bool IActivity.IsGeneratedFileName
        {
            get { return false; }
        }

        string IActivity.GenerateFileName()
        {
            return null;
        }

        #endregion

        #region ISynchronousAction Members

        public virtual ActionResult Begin(ActionSession session, SimpleApplication parentApp)
        {
            // An empty group ends at once, going to NextDirection in Normal state without creating
            // a child application.
            if (this.Actions == null || this.Actions.Count == 0)
            {
                return new ActionResult(this.NextDirection, ApplicationState.Normal, "");
            }

            SimpleApplication app = new SimpleApplication(this.Name, this.Actions, session, parentApp);
            // Copied before ExecuteApplication so the child run uses the group's setting.
            app.Cyclic = this.Cyclic;

            ActionResult result = app.ExecuteApplication();

            // A non-empty NextActionName from the child overrides the group's own direction. For
            // example, if the child returns "Scan" the parent goes to "Scan"; if it returns "" the
            // parent goes to NextDirection.
            string nextDirection = this.NextDirection;

            if (!string.IsNullOrEmpty(result.NextActionName))
            {
                nextDirection = result.NextActionName;
            }
            ApplicationState state = result.State;
            if (state == ApplicationState.Normal)
            {
                return new ActionResult(nextDirection, ApplicationState.Normal, "");
            }
            else if (state == ApplicationState.LocalFinish)
            {
                return new ActionResult(nextDirection, ApplicationState.Normal, "");
            }
            // Any other state is returned exactly as the child produced it, so it passes on past
            // this group unchanged.
            return result;
        }

        #endregion

        #region Attributes

        /// <summary>
        /// The child actions that Begin runs; this same instance is handed to SimpleApplication.
        /// </summary>
        private ActionCollection actions = new ActionCollection();

        #endregion
    }
}
