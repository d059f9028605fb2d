/*
 * Runs its child actions once for each item of a list, in a nested SimpleApplication set to loop.
 * The list comes from the Items template or, when Items is empty, from the session document's
 * declared items. A Flow handler, attached only while the nested application runs, advances a
 * position kept as an application object each time control reaches the first child action. It also
 * puts the current item in the session as the selected line and breaks the loop once the position
 * passes the end.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;   
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Windows.Forms;

using Alnotor;
using Alnotor.DataCollection;
using Alnotor.Execution;
using Alnotor.Parsing;
using Alnotor.Parsing.Parsers;
namespace Alnotor.Warehouse
{
    [Guid("5F0F259A-BFC3-4ad6-833C-F72CF27B854A")]
    [ProgId("Alnotor.Warehouse.ForeachAction")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ForeachAction : GroupAction
    {


        /// <summary>
        /// Keys of the application objects that carry the loop position and the list between Flow
        /// events.
        /// </summary>
        const string CURRENT_POSITION = "currentPosition";
        const string FOREACH_ITEMS    = "foreachItems";
        string items = "";

        public ForeachAction()
        {
          
        }

        /// <summary>
        /// Always cyclic; the setter ignores the assigned value, and the property is hidden from
        /// property grids.
        /// </summary>
        [Browsable(false)]
        public override bool Cyclic
        {
            get { return true; }
            set {  }
        }


        public string Items
        {
            get { return items; }
            set { items = value; }
        }

        public override ActionResult Begin(ActionSession session, SimpleApplication parentApp)
        {

            // With no child actions, or later with an empty list, the action just moves on to
            // NextDirection.
            if(this.Actions == null || this.Actions.Count == 0)
            {
                return new ActionResult(NextDirection, ApplicationState.Normal, "");
            }

            IList itemsForeachArray = null;
            if (string.IsNullOrEmpty(this.Items))
            {
                if (session.Document == null)
                {
                    throw new Exception (LR.Get("Не задана коллекция строк для цикла и не заполнен документ в сессии."));
                }
                itemsForeachArray = session.Document.DeclaredItems;
            }
            else
            {
                // A template value that is missing or not an IList raises an exception.
                itemsForeachArray = session.FindTemplateValue(this.Items, true) as IList;
                if (itemsForeachArray == null)
                    throw new Exception(LR.Get("ForeachAction: коллекция для цикла не найдена."));
            }


            if (itemsForeachArray.Count == 0)
                return new ActionResult(NextDirection, ApplicationState.Normal, "");

            session["Items"] = itemsForeachArray;
            SimpleApplication sapp = new SimpleApplication(this.Name, this.Actions, session, parentApp);
            // The position starts at -1, so the first arrival at the first child action moves it
            // to 0.
            sapp.SetApplicationObject(CURRENT_POSITION, -1);
            sapp.SetApplicationObject(FOREACH_ITEMS, itemsForeachArray);
            sapp.Cyclic = true;

            sapp.Flow += new ActionFlowEventHandler(Sapp_Flow);
            ActionResult result = sapp.ExecuteApplication();
            sapp.Flow -= new ActionFlowEventHandler(Sapp_Flow);

            // A target named by the nested run overrides NextDirection. Normal and LocalFinish are
            // mapped to Normal, and any other state is passed up unchanged.
            string nextDirection = NextDirection;
            if(!string.IsNullOrEmpty(result.NextActionName))
                nextDirection = result.NextActionName;

            switch(result.State)
            {
                case ApplicationState.Normal:
                case ApplicationState.LocalFinish :
                    return new ActionResult(nextDirection, ApplicationState.Normal, "");
                default:
                    return result;
            }

        }

        private void Sapp_Flow(object sender, ActionFlowEventArgs e)
        {  
            if(this.Actions.Count == 0)
            {
                e.BreakApp = true;
                return;
            }

            var sapp = sender as SimpleApplication;
            if (!(sender is SimpleApplication))
                throw new InvalidOperationException("ForeachAction.Sapp_Flow sender is " + sender?.GetType());
                
            // Example with 3 items: arrivals set positions 0, 1 and 2. The fourth arrival reaches
            // 3, which is not below the count, so the loop breaks before a fourth item is set.
            if(e.NextAction == this.Actions[0])
            {
                int currentPosition = (int)sapp.GetApplicationObject(CURRENT_POSITION);
                IList itemsForeachArray = (sapp.GetApplicationObject(FOREACH_ITEMS) as IList) ?? throw new InvalidOperationException("ForeachAction.Sapp_Flow foreachItems is null");

                currentPosition ++;

                // задаем новое значение
                sapp.SetApplicationObject(CURRENT_POSITION, currentPosition);
                if (itemsForeachArray.Count <= currentPosition)
                {
                    e.BreakApp = true;
                    return;
                }
                sapp.Session.SetWithoutEvent(SessionKeys.SelectedLine, itemsForeachArray[currentPosition]);
            }

            
        }
    }
}
