namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// A direction written inside a visual action's template text (a button's or a link's target, VisualActionManager):
	/// a new target replaces the name at its place in the property's text. In no part; written from its caller.
	/// </summary>
	public class FromTemplateActionDirection : ActionDirection
	{
		private readonly int index;

		public FromTemplateActionDirection(Action action, string alias, string propertyName, string direction, int index)
			: base(action)
		{
			Alias = alias;
			Direction = direction;
			this.index = index;
			Property = action.GetType().GetProperty(propertyName);
		}

		public override void SetNewTarget(string targetName)
		{
			string text = (string)Property.GetValue(Action, null);
			Property.SetValue(Action, text.Substring(0, index) + targetName + text.Substring(index + Direction.Length), null);
			Direction = targetName;
		}
	}

	/// <summary>A key's jump of a visual action (its KeyJumps): the key's alias, the action it leads to.</summary>
	public class KeyActionDirection : ActionDirection
	{
		private readonly KeyToAction keyJump;

		public KeyActionDirection(Action action, KeyToAction keyJump)
			: base(action)
		{
			this.keyJump = keyJump;
			Alias = string.IsNullOrEmpty(keyJump.Alias) ? keyJump.Key.ToString() : keyJump.Alias;
			Direction = keyJump.Action;
		}

		public override void SetNewTarget(string targetName)
		{
			keyJump.Action = targetName;
			Direction = targetName;
		}
	}
}
