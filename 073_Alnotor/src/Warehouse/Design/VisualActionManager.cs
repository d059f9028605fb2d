/*
 * Manages a visual action node in the design tree. Its child nodes are the action's key jumps, and
 * the AddKey and RemoveKey commands change that node list through the host, then re-link the
 * action. GetDirections builds the list of outgoing transitions the action offers. It starts from
 * the base directions and adds key jumps and button blocks. It also adds direction attributes and
 * anchor hrefs found in four text properties. A double-click opens the column or block editor,
 * depending on the kind of action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
    internal class VisualActionManager : ActionManager
    {
        #region Static members
        /// <summary>
        /// The only child type this node accepts is the key jump.
        /// </summary>
        static Type[] supportedChildTypes = new Type[] { typeof(Alnotor.Warehouse.KeyToAction) };
        #endregion
        #region Constructor
        public VisualActionManager(object editObject, DocumentTypesHost host) : base(editObject, host) {
        }
        #endregion
        #region Properties
        public VisualAction VisualAction {
            get {
                // Returns null when the managed action is not a visual action. Members below that
                // loop over KeyJumps assume it is one.
                return Action as VisualAction;
            }
        }
        #endregion
        #region IObjectManager members
        public override IObjectManager[] CreateChildManagers() {
            var childManagers = new ObjectManagerCollection();
            // Builds one child node per existing key jump, in list order.
            foreach (KeyToAction keyToAction in VisualAction.KeyJumps)
                childManagers.Add(new KeyJumpManager(keyToAction, Host));

            return childManagers.ToArray();
        }
        public override Type[] SupportedChildTypes {
            get {
                return supportedChildTypes;
            }
        }
        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
        {
            // Adding keys is not offered while the current document is being debugged.
            if (!IsDebugCurrentDoc)
                commands.Add(Commands.AddKey);
            base.CollectCommands(commands, contextItem);
        }

        public override bool ExecuteCommand(Command command, IObjectManager contextItem)
        {
            if ((object)command == (object)Commands.AddKey)
                return AddKey();
            return base.ExecuteCommand(command, contextItem);
        }

        private bool AddKey()
        {
            // The new key jump is attached to the tree through a new node. It is not added to
            // KeyJumps here.
            KeyToAction action = new KeyToAction();

            KeyJumpManager manager = new KeyJumpManager(action, Host);
            TreeListNode node = Host.AddNode(manager, this.ObjectNode);
            Host.SelectNewNode(node);
            // Re-linking after the node is added lets the action's links reflect the new key.
            Host.LinkAction(this.Action, this.ObjectNode);
            return true;
        }

        public bool RemoveKey(KeyJumpManager om)
        {
            Host.RemoveNode(om);
            // Re-links the action after the node is removed, as AddKey does after adding one.
            Host.LinkAction(this.Action, this.ObjectNode);
            return true;
        }
        #endregion
        #region Directions registration
        /// <summary>
        /// Captures the quoted value of a direction attribute, with any leading "up:" prefixes. For
        /// example, direction = "up:up:Main menu" captures "up:up:Main menu". Other characters stop
        /// the capture, and the attribute then fails to match.
        /// </summary>
        static System.Text.RegularExpressions.Regex directionRegex = new System.Text.RegularExpressions.Regex("direction\\s*=\\s*\"(?<direction>(up:)*[\\w\\s]*)\"",
            System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);
        /// <summary>
        /// Non-greedy and without Singleline, so each match is one anchor on a single line. In
        /// &lt;a href='next'&gt;Go&lt;/a&gt;, the href group is "next" and the value group is "Go".
        /// </summary>
        static System.Text.RegularExpressions.Regex hrefRegex = new System.Text.RegularExpressions.Regex("<a.*?href=(\"|')(?<href>.*?)(\"|').*?>(?<value>.*?)</a>",
            System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

        public override List<ActionDirection> GetDirections()
        {
            var result = base.GetDirections();
            ActionDirection autoCloseDirection = null;
            // Only the first direction named AutoCloseDirection is moved.
            foreach (var dir in result)
                if (dir.Property.Name == "AutoCloseDirection")
                {
                    autoCloseDirection = dir;
                    break;
                }
            if (autoCloseDirection != null)
            {
                result.Remove(autoCloseDirection);
                // Removing and re-adding the auto-close direction moves it to the end of the base
                // list, ahead of the directions added below.
                result.Add(autoCloseDirection);
                // With no positive auto-close time, this direction is flagged as not working when
                // empty.
                if (VisualAction.AutoCloseTime <= 0)
                    autoCloseDirection.DontWorkIfEmpty = true;
            }

            AddKeyActionDirections(result);
            AddKeyButtonBlockDirection(result);
            AddDirectionsFromText("HeaderText", result);
            AddDirectionsFromText("WelcomeText", result);
            AddDirectionsFromText("FooterText", result);
            AddDirectionsFromText("MainText", result);

            return result;
        }

        protected void AddDirectionsFromText(string propertyName, List<ActionDirection> result)
        {
            if (VisualAction == null)
                return;
            // The name is matched case-insensitively against public properties. A missing
            // property, or a value that is not a non-empty string, adds nothing.
            var property = VisualAction.GetType().GetProperty(propertyName, System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            if (property == null)
                return;

            var propValue = property.GetValue(VisualAction, null) as string;
            if (string.IsNullOrEmpty(propValue))
                return;

            if (string.IsNullOrEmpty(propValue))
                return;
            var match = directionRegex.Match(propValue);
            while (match.Success)
            {
                string direction = match.Groups["direction"].Value;
                // The group index records where the direction value starts in the property text.
                var dir = new Design.FromTemplateActionDirection(this.VisualAction, MultiLang.TR.Translate("BLI3UQ-1975", "button"), propertyName, direction, match.Groups["direction"].Index);
                result.Add(dir);
                match = match.NextMatch();
            }
            // Anchor links are collected after all direction attributes, so both kinds from one
            // property may be added.
            match = hrefRegex.Match(propValue);
            while (match.Success)
            {
                string direction = match.Groups["href"].Value;
                var dir = new Design.FromTemplateActionDirection(this.VisualAction, "href", propertyName, direction, match.Groups["href"].Index);
                result.Add(dir);
                match = match.NextMatch();
            }
        }
        protected void AddKeyActionDirections(List<ActionDirection> directions)
        {
            foreach (KeyToAction keyJump in VisualAction.KeyJumps)
            {
                var direction = new KeyActionDirection(VisualAction, keyJump);
                directions.Add(direction);
            }
        }

        protected void AddKeyButtonBlockDirection(List<ActionDirection> directions)
        {
            // Only formatted page actions have blocks. Any other visual action adds nothing here.
            var a = VisualAction as FormattedPageAction;
            if (a != null)
            {
                foreach (FormattedPageBlock block in a.Blocks)
                {
                    var buttonBlock = block as ButtonBlock;
                    if (buttonBlock != null)
                    {
                        var direction = new ButtonBlockDirection(a, buttonBlock);
                        directions.Add(direction);
                    }
                }
            }
        }
        #endregion
        #region Events
        public override bool OnDoubleClick()
        {
            // Item views open the Columns editor and formatted pages open the Blocks editor. Other
            // actions open nothing, but the event still reports that it was handled.
            if (VisualAction is ItemsViewAction)
                EditPropertyValue("Columns");
            else if (VisualAction is FormattedPageAction)
                EditPropertyValue("Blocks");
            return true;
        }
        #endregion
    }

    /// <summary>
    /// A direction backed by a single button block. It starts from the block's current target.
    /// </summary>
    public class ButtonBlockDirection : ActionDirection
    {
        ButtonBlock buttonBlock;
        public ButtonBlockDirection(FormattedPageAction fromAction, ButtonBlock buttonBlock) : base(fromAction)
        {
            this.buttonBlock = buttonBlock; 
            Direction = buttonBlock.Direction; 
            Alias = MultiLang.TR.Translate("BLI3UQ-1975", "button");
        }

        public override void SetNewTarget(string targetName)
        {
            // Writes the new target into the block itself and also into this direction object, so
            // the two stay in step.
            buttonBlock.Direction = targetName;
            Direction = targetName;
        }
    }
}
