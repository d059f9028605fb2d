/*
 * COM-visible action with a fixed Guid, a ProgId and an AutoDual class interface; its only own
 * setting is the Immediately flag, which defaults to true unless configured off.
 */
using System;
using System.Drawing.Design;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Windows.Forms.Design;

using Alnotor.Execution;

namespace Alnotor.Warehouse
{
    [Guid("b5857bd0-f1d3-4d24-9768-36451f62c4b2")]
        [ProgId("Alnotor.Warehouse.FinishAction")]
        [ClassInterface(ClassInterfaceType.AutoDual)]
        public class FinishAction : Action
        {


            bool immediately = true;


            /// <summary>
            /// True, если обновлять данные о документе немедленно, и блокировку снимать сразу же
            /// </summary>
            public bool Immediately
            {
                get { return immediately; }
                set { immediately = value; }
            }

                      
            
        }
}
