using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// To how many selected tree nodes a command applies: also to one or to several, or to
    /// exactly one or to several only.
    /// </summary>
    public enum CommandApplication
    {
        Singletarget,
        SingletargetOnly,
        Multitarget,
        MultitargetOnly
    }

    /// <summary>
    /// Where a command's button stands: on the toolbar and in the context menu, or in one of them.
    /// </summary>
    public enum CommandPlace
    {
        All,
        Toolbar,
        ContextMenu,
        AllExceptToolbar
    }

    /// <summary>
    /// One command of the editor's toolbar and context menus (see Commands): its name, the text
    /// and icon of its button, its group of buttons, shortcut and order among the buttons.
    /// </summary>
    public class Command
    {
        public Command(string name, string menuText, string iconName, string group, int priority)
            : this(name, menuText, iconName, group, Shortcut.None, priority, CommandApplication.Singletarget)
        {
        }

        public Command(string name, string menuText, string iconName, string group, Shortcut shortcut, int priority,
            CommandApplication application)
            : this(name, menuText, iconName, group, shortcut, priority, application, CommandPlace.All)
        {
        }

        public Command(string name, string menuText, string iconName, string group, Shortcut shortcut, int priority,
            CommandApplication application, CommandPlace place)
            : this(name, menuText, iconName, group, shortcut, priority, application, place, null)
        {
        }

        public Command(string name, string menuText, string iconName, string group, Shortcut shortcut, int priority,
            CommandApplication application, CommandPlace place, string hint)
        {
            Name = name;
            MenuText = menuText;
            IconName = iconName;
            Group = group;
            Shortcut = shortcut;
            Priority = priority;
            Application = application;
            Place = place;
            Hint = hint;
        }

        public string Name { get; private set; }
        public string MenuText { get; set; }
        public string IconName { get; private set; }
        public string Group { get; private set; }
        public Shortcut Shortcut { get; private set; }
        public int Priority { get; private set; }
        public CommandApplication Application { get; private set; }
        public CommandPlace Place { get; private set; }
        public string Hint { get; set; }
    }
}
