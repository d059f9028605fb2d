/*
 * Provides the drop-down editor for the cancel type, offering four values, and keeps the edited
 * VisualAction's Escape key jump in step with the value chosen. For any value other than "None" it
 * finds or creates the "Escape" KeyToAction, adds a tree node for a new one and sets its action.
 * For "None" it removes that jump and its node. The action and its host come from either an
 * EditorPropertiesWrapper or an EnvPropertiesWrapper. CancelTypeConverter binds the string enum
 * converter to CancelType.
 */
using System;

namespace Alnotor.Warehouse.Design
{
  /// <summary>
  /// Класс, представляющий редактор для тега &lt;cancelType>
  /// </summary>
  class CancelTypeEditor : EnumTypeEditor
  {
    public CancelTypeEditor()
      : base(typeof(CancelType))
    { }

    /// <summary>
    /// The list offers exactly these four values, in this order, whatever the filter.
    /// </summary>
    protected override object[] GetListValues(string filter = null)
    {
      return new object[] {
            CancelType.None,
            CancelType.OneAction,
            CancelType.EndSub,
            CancelType.AllDocument,
      };
    }

    public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      var retValue = base.EditValue(context, provider, value);
      VisualAction editing = null;
      DocumentTypesHost host = null;
      if (this.EditingObject is EditorPropertiesWrapper)
      {
        var wrapper = this.EditingObject as EditorPropertiesWrapper;
        host = wrapper.EditorHost;
        editing = wrapper.Component as VisualAction;
      }
      else if (this.EditingObject is EnvPropertiesWrapper)
      {
        var wrapper = this.EditingObject as EnvPropertiesWrapper;
        editing = wrapper.EnvHost.DocumentTypesHost.SelectedObject as VisualAction;
        host = wrapper.EnvHost.DocumentTypesHost;
      }

      if (editing != null)
      {
        // If the base editor returns a non-string, str is null, which is not "None", so the Escape
        // jump is still created or kept and its action is set to "".
        var str = retValue as string;
        if (str != "None")
        {
          var newjump = editing.KeyJumps.FindByKey("Escape");
          if (newjump == null)
          {
            newjump = new KeyToAction();
            newjump.Key = "Escape";
            editing.KeyJumps.Add(newjump);
            // A tree node for the new jump is added under the action's node only when the host's
            // manager for the action is an ObjectManager.
            var km = new KeyJumpManager(newjump, host);
            var o = host.GetManager(editing) as ObjectManager;
            if (o != null)
              host.AddNode(km, o.ObjectNode);
          }
          // Each value maps to an action: "AllDocument" to "return", "EndSub" to "back" and
          // "OneAction" to "undo"; any other string leaves the action empty.
          string action = "";
          if (str == "AllDocument")
            action = "return";
          else if (str == "EndSub")
            action = "back";
          else if (str == "OneAction")
            action = "undo";
          newjump.Action = action;
          // The view is refreshed for an existing jump as well as a new one, since its action may
          // have changed.
          host.UpdateView(newjump);
        }
        else
        {
          //Нужно удалить
          var escapeTag = editing.KeyJumps.FindByKey("Escape");
          if (escapeTag != null)
          {
            editing.KeyJumps.Remove(escapeTag);
            // The node to remove is found through the manager of the jump itself, not of the
            // action.
            var o = host.GetManager(escapeTag) as ObjectManager;
            if (o != null)
              host.RemoveNode(o);
          }
        }
      }

      return retValue;
    }

  }

  internal class CancelTypeConverter : Alnotor.Warehouse.Design.StringEnumConverter
  {
    public CancelTypeConverter(Type type)
      : base(typeof(CancelType))
    { }
  }
}
