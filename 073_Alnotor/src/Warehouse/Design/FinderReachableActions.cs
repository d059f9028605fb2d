/*
 * Finds actions that cannot be reached by following directions from the first action of each
 * collection. The constructor does all the work. It maps names to actions, reporting duplicates
 * into a shared error collection, then marks the actions reachable from the first one and appends
 * every later unmarked action to a shared list. Group actions get a nested finder with this one as
 * parent, so "up:" directions mark actions in the enclosing collection. GetUnusedActions runs this
 * over all document types and operations, and also returns each operation's unreachable actions
 * under its name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	internal class FinderReachableActions
	{
		private EnvironmentHost host;
		private ActionCollection actions;
		private Dictionary<string, Action> namesDirections;
		private HashSet<string> usedActions = new HashSet<string>();
		private List<Action> unusedActions;
		private FinderReachableActions parent;
		private ConfigErrorCollection errors;

		public FinderReachableActions(EnvironmentHost host, ActionCollection actions, List<Action> unusedActions, FinderReachableActions parent,
			ConfigErrorCollection errors)
		{
			this.host = host;
			this.actions = actions;
			this.unusedActions = unusedActions;
			this.parent = parent;
			this.errors = errors;
			SetDirections();
			CheckActions();
		}

		void SetDirections()
		{
			// Names compare case-insensitively. On a clash the first action stays mapped and both
			// actions get an error, so with three equal names the first is reported twice.
			Dictionary<string, Action> names = new Dictionary<string, Action>(StringComparer.CurrentCultureIgnoreCase);
			foreach (Action a in actions)
			{
				if (!string.IsNullOrEmpty(a.Name))
				{
					Action oldAction;
					if (names.TryGetValue(a.Name, out oldAction))
					{
						errors.Add(new ConfigError(oldAction, "Дубль имени действия '" + oldAction.Name + "'", true));
						errors.Add(new ConfigError(a, "Дубль имени действия '" + a.Name + "'", true));
					}
					else
						names.Add(a.Name, a);
				}
			}
			namesDirections = names;
		}

		/// <summary>
		/// Returns the target inside this collection, or null when the direction leaves it. "up:"
		/// strips one prefix and marks the rest by name in the parent, and "continue" returns to
		/// the first action. An empty direction falls through to the next action unless
		/// DontWorkIfEmpty is set: index 2 of 5 gives actions[3], while the last index gives null.
		/// </summary>
		private Action GetDirectionAction(ActionDirection direction, int index)
		{
			string dir = direction.Direction;
			if (!string.IsNullOrEmpty(dir))
			{
				if (dir.StartsWith("up:"))
				{
					if (parent != null)
					{
						string newDir = dir.Substring(3);
						parent.AddUsedAction(newDir);
					}
					return null;
				}
				else if (string.Compare(dir, "break", true) == 0)
					return null;
				else if (string.Compare(dir, "abort", true) == 0)
					return null;
				else if (string.Compare(dir, "release", true) == 0)
					return null;
				else if (string.Compare(dir, "return", true) == 0)
					return null;
				else if (string.Compare(dir, "continue", true) == 0)
					return actions[0];
				else if (string.Compare(dir, "cancel", true) == 0 || string.Compare(dir, "undo", true) == 0)
					return null;
				else if (string.Compare(dir, "finishproc", true) == 0 || string.Compare(dir, "back", true) == 0 || string.Compare(dir, "endsub", true) == 0)
					return null;
				else if (!namesDirections.ContainsKey(dir))
					return null;
				else
					return namesDirections[dir];
			}
			else
			{
				if (direction.DontWorkIfEmpty)
					return null;
				if (index < actions.Count - 1)
					return actions[index + 1];
				else
					return null;
			}
		}

		internal void AddUsedAction(string directionName)
		{
			if (!namesDirections.ContainsKey(directionName))
				return;

			AddUsedAction(namesDirections[directionName]);
		}
		internal void AddUsedAction(Action action)
		{
			// Marking by Id before exploring stops cycles, so each action is expanded at most
			// once.
			if (usedActions.Contains(action.Id))
				return;

			usedActions.Add(action.Id);

			int index = actions.IndexOf(action);
			ActionManager am = host.GetManager(action) as ActionManager;
			if (am == null)
				return;

			List<ActionDirection> directions = am.GetDirections();
			if (directions == null)
				return;

			foreach (ActionDirection d in directions)
			{
				Action nextAction = GetDirectionAction(d, index);
				if (nextAction != null)
				{
					if (nextAction.Id != action.Id)
						AddUsedAction(nextAction);
				}
			}
			GroupAction ga = action as GroupAction;
			// The nested finder runs while this action is being marked, before CheckActions here
			// lists unused actions, so its "up:" marks are counted.
			if (ga != null)
				new FinderReachableActions(host, ga.Actions, unusedActions, this, errors);
		}

		private void CheckActions()
		{
			if (actions == null || actions.Count == 0)
				return;

			//первый всегда считаем использованным
			AddUsedAction(actions[0]);

			// Index 0 is skipped because it was marked above.
			for (int i = 1; i < actions.Count; i++)
			{
				Action act = actions[i];
				if (!usedActions.Contains(act.Id))
					unusedActions.Add(act);
			}
		}

		public static List<Action> GetUnusedActions(EnvironmentHost host, out Dictionary<string, List<Action>> unusedOperationAction)
		{
			unusedOperationAction = new Dictionary<string, List<Action>>();

			List<Action> unusedActions = new List<Action>();
			host.LinkEnvironmentWhereChanged();
			ConfigErrorCollection errors = new ConfigErrorCollection();

			DocumentTypeCollection docTypes = host.DocumentTypesHost.DocumentTypes;
			foreach (DocumentType dt in docTypes)
			{
				ActionCollection actions = dt.Actions;
				FinderReachableActions im = new FinderReachableActions(host, actions, unusedActions, null, errors);
			}

			foreach (Operation op in host.DocumentTypesHost.Operations)
			{
				ActionCollection actions = op.Actions;
				// Document type results go straight into the shared list. Each operation uses its
				// own list so that list can also be stored under the operation's name.
				List<Action> unusedActions1 = new List<Action>();
				FinderReachableActions im = new FinderReachableActions(host, actions, unusedActions1, null, errors);
				if (unusedActions1.Count > 0)
				{
					unusedOperationAction.Add(op.Name, unusedActions1);
					unusedActions.AddRange(unusedActions1);
				}
			}

			if (errors.Count > 0)
			{
				MessageBox.Show("Есть ошибки имен действий! Смотрте вкладку 'Ошибки'.", "ZalvaVik - Панель управления");
				host.ShowErrors(errors);
			}
			return unusedActions;
		}
	}
}
