/*
 * Branching step in an action workflow. When it begins, it evaluates its Condition expression in
 * the session and finishes toward either the then block or the else block, identified by block
 * name. Both blocks are marked as XML content, so they serialize inside this action. The action
 * holds no resources of its own, so nothing is disposed.
 */
using System;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Action that branches to one of two blocks depending on a condition.
    /// </summary>
    public class IfAction : Action
    {
        private string condition;
        /// <summary>
        /// Both blocks start non-null so Begin can read their names even when none were loaded.
        /// </summary>
        private GroupAction thenBlock = new GroupAction();
        private GroupAction elseBlock = new GroupAction();

        public IfAction()
        {
        }

        /// <summary>
        /// Expression evaluated to choose the branch.
        /// </summary>
        public string Condition
        {
            get
            {
                return this.condition;
            }
            set
            {
                this.condition = value;
            }
        }

        /// <summary>
        /// Block executed when the condition is true.
        /// </summary>
        [XmlSerializable(XmlSerializationType.Content)]
        public GroupAction ThenBlock
        {
            get
            {
                return this.thenBlock;
            }
            set
            {
                this.thenBlock = value;
            }
        }

        /// <summary>
        /// Block executed when the condition is false.
        /// </summary>
        [XmlSerializable(XmlSerializationType.Content)]
        public GroupAction ElseBlock
        {
            get
            {
                return this.elseBlock;
            }
            set
            {
                this.elseBlock = value;
            }
        }

        public override void Begin()
        {
            base.Begin();
            // Convert.ToBoolean accepts a bool or the strings True and False. A null result gives
            // false, and any other text throws FormatException, which escapes Begin.
            bool result = Convert.ToBoolean(this.Session.EvaluateExpression(this.condition));
            if (result)
            {
                // The block's name is passed to OnFinished instead of running the block here.
                this.OnFinished(this.thenBlock.Name);
            }
            else
            {
                this.OnFinished(this.elseBlock.Name);
            }
        }

        protected override void DisposeInternalResources()
        {
        }
    }
}
