/*
 * Holds one designer command: its name, display text, optional group and icon name, all fixed at
 * construction, plus an active flag that only SetActive changes.
 */
namespace Alnotor.GlyphDesigner
{
	public class DesignVerb : IDesignVerb
	{
		private string group;
		private string name;
	    private bool active;
		private string text;
		private string iconName;

		public DesignVerb(string name, string text, string group, string iconName)
		{
			this.name = name;
			this.text = text;
			this.iconName = iconName;
			this.group = group;
		}
		/// <summary>
		/// Group and icon name stay null when these shorter constructors are used.
		/// </summary>
		public DesignVerb(string name, string text) : this(name, text, null, null)
		{			
		}
		public DesignVerb(string name, string text, string group) : this(name, text, group, null)
		{			
		}
		public void SetActive(bool active)
		{
			this.active = active;
		}

		#region Members of IDesignVerb

		public string Group
		{
			get
			{
				return group;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
		}

		public bool Active
		{
			get
			{
				return active;
			}
		}

		public string Text
		{
			get
			{
				return text;
			}
		}

		public string IconName
		{
			get
			{
				return iconName;
			}
		}

		#endregion
	}
}
