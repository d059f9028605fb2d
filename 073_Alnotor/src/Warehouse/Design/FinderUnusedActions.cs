/*
 * Collects unused operations, common fields and actions of the environment and shows them as a
 * list of navigable items. The static GetUnusedActions takes unreachable actions from
 * FinderReachableActions and finds unused operations, dropping those called through server
 * operation connectors, table methods or document type events. It then finds unused common fields
 * and lists every unreachable action that is not inside a listed operation. The first constructor
 * is a separate path that repeats a per-collection scan, excluding actions already found unused,
 * until the count stops changing. Item text is a backslash-separated path built from tree nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DevExpress.XtraTreeList.Nodes;
using Alnotor.Warehouse.Com.Design.EnvironmentTree;
using Alnotor.Warehouse.Com.Design.Forms;

namespace Alnotor.Warehouse.Design
{
	internal class FinderUnusedActions
	{
		private EnvironmentHost host;
		private List<Action> unusedActions = new List<Action>();
		private HashSet<string> findedUnusedActions = new HashSet<string>();

		public FinderUnusedActions(EnvironmentHost host)
		{
			this.host = host;

			// Each pass treats the previous pass's result as excluded sources. For example, pass
			// one finds A1 unused but A2 used because A1 points at it. Pass two ignores A1's
			// directions, so A2 becomes unused too (count 1 to 2). Pass three again finds 2 and
			// the loop stops. Only counts are compared.
			int findedCount;
			do
			{
				findedCount = unusedActions.Count;
				findedUnusedActions = new HashSet<string>(unusedActions.Select(a => a.Id));
				unusedActions.Clear();
				FindUnUsedActions();
			}
			while (findedCount != unusedActions.Count);
		}

		public FinderUnusedActions(EnvironmentHost host, List<Action> unusedActions)
		{
			this.host = host;
			this.unusedActions = unusedActions;
		}

		private Dictionary<string, Action> GetDirections(ActionCollection actions)
		{
			// Unlike FinderReachableActions, names here are case-sensitive.
			Dictionary<string, Action> names = new Dictionary<string, Action>();
			foreach (Action a in actions)
			{
				if (!string.IsNullOrEmpty(a.Name))
					names.Add(a.Name, a);
			}
			return names;
		}

		private Action GetDirectionAction(Dictionary<string, Action> names, ActionDirection direction, ActionCollection actions, int index)
		{
			string dir = direction.Direction;
			if (!string.IsNullOrEmpty(dir))
			{
				// "up:" directions are handled in AddDirectionFromGroupAction. An empty direction
				// always falls through to the next action here, with no DontWorkIfEmpty check.
				if (dir.StartsWith("up:"))
				{
					return null;
				}
				else if (String.Compare(dir, "break", true) == 0)
					return null;
				else if (String.Compare(dir, "abort", true) == 0)
					return null;
				else if (String.Compare(dir, "release", true) == 0)
					return null;
				else if (String.Compare(dir, "return", true) == 0)
					return null;
				else if (String.Compare(dir, "continue", true) == 0)
					return actions[0];
				else if (String.Compare(dir, "cancel", true) == 0 || String.Compare(dir, "undo", true) == 0)
					return null;
				else if (String.Compare(dir, "finishproc", true) == 0 || String.Compare(dir, "back", true) == 0 || String.Compare(dir, "endsub", true) == 0)
					return null;
				else if (!names.ContainsKey(dir))
					return null;
				else
					return names[dir];
			}
			else
			{
				if (index < actions.Count - 1)
					return actions[index + 1];
				else
					return null;
			}
		}

		/// <summary>
		/// Runs only for used groups. Every "up:" prefix is stripped, so "up:up:Save" marks the
		/// action named Save in the enclosing collection's set. The group's own children are then
		/// checked recursively.
		/// </summary>
		private void AddDirectionFromGroupAction(Dictionary<string, Action> names, GroupAction gaRoot, HashSet<string> usedActions)
		{
			foreach (Action a in gaRoot.Actions)
			{
				if (findedUnusedActions.Contains(a.Id))
					continue;
				ActionManager am = host.GetManager(a) as ActionManager;
				if (am == null)
					continue;

				List<ActionDirection> directions = am.GetDirections();
				if (directions == null)
					continue;

				foreach (ActionDirection d in directions)
				{
					string dir = d.Direction;
					if (!string.IsNullOrEmpty(dir) && dir.StartsWith("up:"))
					{
						string nextDir = dir.Substring(3);
						while (nextDir.StartsWith("up:"))
							nextDir = nextDir.Substring(3);
						if (names.ContainsKey(nextDir))
							usedActions.Add(names[nextDir].Id);
					}
				}
			}

			CheckActions(gaRoot.Actions);
		}

		private void CheckActions(ActionCollection actions)
		{
			HashSet<string> usedActions = new HashSet<string>();
			Dictionary<string, Action> names = GetDirections(actions);
			List<GroupAction> groupActions = new List<GroupAction>();

			for (int i = 0; i < actions.Count; i++)
			{
				Action act = actions[i];

				//первый всегда считаем использованным
				if (i == 0)
					usedActions.Add(act.Id);
				if (findedUnusedActions.Contains(act.Id))
					continue;

				ActionManager am = host.GetManager(act) as ActionManager;
				if (am == null)
					continue;

				List<ActionDirection> directions = am.GetDirections();
				if (directions == null)
					continue;

				foreach (ActionDirection d in directions)
				{
					// Here an action counts as used if any non-excluded action in the collection
					// points at it, not only if it is reachable from the first.
					Action nextAction = GetDirectionAction(names, d, actions, i);
					if (nextAction != null)
					{
						if (nextAction.Id != act.Id)
							usedActions.Add(nextAction.Id);
					}
				} //foreach (ActionDirection d in directions)

				GroupAction ga = act as GroupAction;
				if (ga != null)
					groupActions.Add(ga);
			} // for (int i = 0; i < actions.Count; i++)

			// Groups are expanded after the loop, so their "up:" marks land before unused actions
			// are listed below.
			foreach (GroupAction ga in groupActions)
			{
				if (usedActions.Contains(ga.Id))
					AddDirectionFromGroupAction(names, ga, usedActions);
			}

			for (int i = 1; i < actions.Count; i++)
			{
				Action act = actions[i];
				if (!usedActions.Contains(act.Id))
					unusedActions.Add(act);
			}
		}

		/// <summary>
		/// True only when the node has a manager with a non-null object.
		/// </summary>
		private bool GetOm(TreeListNode node, out IObjectManager om)
		{
			om = host.GetManager(node);
			if (om != null && om.Object != null)
				return true;
			return false;
		}

		private string GetDisplayText(TreeListNode node)
		{
			IObjectManager om;
			if (!GetOm(node, out om))
				return "";
			// Walks up the tree, prepending each ancestor's text and a backslash, until it reaches
			// a node tagged with an EnvironmentManager. Ancestors without an object are skipped.
			// For example, a node Act whose parent shows Op1 gives "Op1\Act".
			StringBuilder sb = new StringBuilder(CompareConfigForm.GetDisplayTextOrDocumentTypeName(om));
			node = node.ParentNode;
			while (node != null)
			{
				EnvironmentManager envManager = node.Tag as EnvironmentManager;
				if (envManager != null)
					break;
				IObjectManager om2 = null;
				if (GetOm(node, out om2))
					sb.Insert(0, CompareConfigForm.GetDisplayTextOrDocumentTypeName(om2) + "\\");
				node = node.ParentNode;
			}

			return sb.ToString();
		}

		private string GetDisplayText(ObjectManager om)
		{
			TreeListNode node = om.ObjectNode;
			return GetDisplayText(node);
		}

		private string GetDisplayText(Action action)
		{
			ObjectManager om = host.GetManager(action) as ObjectManager;
			if (om == null)
				return "";
			return GetDisplayText(om);
		}


		private void FindUnUsedActions()
		{
			host.LinkEnvironmentWhereChanged();

			DocumentTypeCollection docTypes = host.DocumentTypesHost.DocumentTypes;
			foreach (DocumentType dt in docTypes)
			{
				ActionCollection actions = dt.Actions;
				CheckActions(actions);
			}

			foreach (Operation op in host.DocumentTypesHost.Operations)
			{
				ActionCollection actions = op.Actions;
				CheckActions(actions);
			}
		}

		/// <summary>
		/// Collects the operation names that document types use as their before-opening and
		/// upload-to-server handlers; these are not reported as unused.
		/// </summary>
		private HashSet<string> GetDocumentTypeEvent()
		{
			HashSet<string> docEvents = new HashSet<string>();
			DocumentTypeCollection docTypes = host.DocumentTypesHost.DocumentTypes;
			foreach (DocumentType dt in docTypes)
			{
				if (!string.IsNullOrEmpty(dt.BeforeDocumentOpeningOperation))
					docEvents.Add(dt.BeforeDocumentOpeningOperation);
				if (!string.IsNullOrEmpty(dt.OnUploadDocumentToServer))
					docEvents.Add(dt.OnUploadDocumentToServer);
			}
			return docEvents;
		}

		private List<FindItem> GetUnusedOperations(out List<string> unusedOperationList)
		{
			List<FindItem> lst = new List<FindItem>();
			unusedOperationList = new List<string>();
			//находим операции нигде не используемые
			findedUnusedActions = new HashSet<string>(unusedActions.Select(a => a.Id));
			FinderUnusedOperation fuo = new FinderUnusedOperation(host, findedUnusedActions);

			//операции, вызываемые через вызов операций сервера
			HashSet<string> docEvents = GetDocumentTypeEvent();
			// An operation is reported only if no server operation connector, table method or
			// document type event names it. Its name is also collected for the field and action
			// steps.
			foreach (Operation op in fuo.unusedOperations)
			{
				if (FinderDirections.FindOperationNameInServerOperationConnector(op.Name, host))
					continue;
				if (FinderDirections.OperationNameInTableMethodExists(op.Name, host))
					continue;
				if (docEvents.Contains(op.Name))
					continue;
				unusedOperationList.Add(op.Name);
				ObjectManager manager = host.GetManager(op) as ObjectManager;
				TreeListNode fieldNode = manager.ObjectNode;
				lst.Add(new FindItem(fieldNode, GetDisplayText(fieldNode), MultiLang.TR.Translate("BNggoQ-2530", "Operation")));
			}
			return lst;
		}

		private List<FindItem> GetUnusedCommonFields(List<FindItem> list, List<string> unusedOperationList)
		{
			//какие поля использованы в созданных действиях, кроме поля в удален действиях
			findedUnusedActions = new HashSet<string>(unusedActions.Select(a => a.Id), StringComparer.CurrentCultureIgnoreCase);
			HashSet<string> unusedOpHashSet = new HashSet<string>(unusedOperationList, StringComparer.CurrentCultureIgnoreCase);
			FinderUnusedCommonFields fuCommonFields = new FinderUnusedCommonFields(host, findedUnusedActions, unusedOpHashSet);

			//поля общеи
			foreach (FieldInfo field in fuCommonFields.commonFields)
			{
				ObjectManager manager = host.GetManager(field) as ObjectManager;
				TreeListNode fieldNode = manager.ObjectNode;
				list.Add(new FindItem(fieldNode, GetDisplayText(fieldNode), MultiLang.TR.Translate("BNggoA-2529", "Field")));
			}
			return list;
		}

		private List<Action> GetActionInUnusedOperations(List<string> unusedOperationList, Dictionary<string, List<Action>> unusedOperationAction)
		{
			// Actions inside an unused operation are gathered so they are not listed apart from
			// their operation.
			List<Action> unusedActionInOperation = new List<Action>();
			foreach (string opName in unusedOperationList)
				if (unusedOperationAction.ContainsKey(opName))
					unusedActionInOperation.AddRange(unusedOperationAction[opName]);
			return unusedActionInOperation;
		}

		private bool GetUnusedActions(Dictionary<string, List<Action>> unusedOperationAction)
		{
			List<string> unusedOperationList;
			List<FindItem> lst = GetUnusedOperations(out unusedOperationList);

			GetUnusedCommonFields(lst, unusedOperationList);
			List<Action> unusedActionInOperation = GetActionInUnusedOperations(unusedOperationList, unusedOperationAction);

			foreach (Action action in unusedActions)
			{
				if (!unusedActionInOperation.Contains(action))
				{
					ObjectManager om = host.GetManager(action) as ObjectManager;

					TreeListNode n = om.ObjectNode;
					lst.Add(new FindItem(n, GetDisplayText(n), MultiLang.TR.Translate("BNghAQ-2531", "Action")));
				}
			}

			// Items appear as operations, then fields, then actions. With none, a message is shown
			// and false is returned; otherwise the list opens on the main form and selects a node
			// when an item is chosen.
			if (lst.Count == 0)
			{
				System.Windows.MessageBox.Show(MultiLang.TR.Translate("BLJexg-2369", "Nothing found"));
				return false;
			}

			SelectorNode sn = new SelectorNode(host);
			OperationReferencesControl op = new OperationReferencesControl(lst, new System.Action<FindItem>(sn.SelectNode), true);
			host.MainForm.AddOperationReferences(op, MultiLang.TR.Translate("BLJeyQ-2370", "Unused operations and actions"));
			return true;
		}

		internal static bool GetUnusedActions(EnvironmentHost host)
		{
			Dictionary<string, List<Action>> unusedOperationAction;
			// The reachability pass yields the actions and the per-operation lists. This instance
			// takes its list as is, skipping the repeated scan of the other constructor.
			List<Action> unusedActions = FinderReachableActions.GetUnusedActions(host, out unusedOperationAction);
			FinderUnusedActions fuActions = new FinderUnusedActions(host, unusedActions);
			return fuActions.GetUnusedActions(unusedOperationAction);
		}
	}
}
