#region Using directives

using System;
using System.Reflection;
using Alnotor.Warehouse;

#endregion

namespace Alnotor.Warehouse.Design
{
  #region SimpleLinkNodeInfo

  /// <summary>
  /// Используется для обработки свойств типа <see cref="String"/>,
  /// которые содержат идентификатор Action.
  /// </summary>
  internal class SimpleLinkNodeInfo : LinkNodeInfo
  {
    private ActionManager actionManager;
    private PropertyInfo linkProperty;

    /// <summary>
    /// The property must be a writable string on the manager's action type.
    /// </summary>
    public SimpleLinkNodeInfo(ActionManager actionManager, PropertyInfo linkProperty)
    {
      this.actionManager = actionManager;
      this.linkProperty = linkProperty;
    }

    public override void SetNewTarget(string targetName)
    {
      // Reads actionManager.Action at call time, so the name lands on whichever action the manager
      // holds then; the null third argument means the property must not be an indexer.
      linkProperty.SetValue(actionManager.Action, targetName, null);
    } 
  }

  #endregion

  #region QuestionActionButtonNodeInfo

  /// <summary>
  /// Используется для работы со ссылками на элементы
  /// в наборе <see cref="QuestionAction.ButtonDirections"/>.
  /// </summary>
  internal class QuestionActionButtonNodeInfo : LinkNodeInfo
  {
    private QuestionAction action;
    private int buttonIndex;

    public QuestionActionButtonNodeInfo(QuestionAction action, int buttonIndex)
    {
      this.action = action;
      this.buttonIndex = buttonIndex;
    }

    public override void SetNewTarget(string targetName)
    {
      // Writes into the existing slot at buttonIndex, so the list must already hold that index; it
      // cannot add a button.
      action.ButtonDirections[buttonIndex] = targetName;
    }
  }

  #endregion

  #region KeyJumpActionNodeInfo

  /// <summary>
  /// Используется для работы со ссылками на следующие действия в <see cref="KeyJump"/>.
  /// </summary>
  internal class KeyJumpActionNodeInfo : LinkNodeInfo
  {
    private KeyJumpManager keyJumpMngr;

    public KeyJumpActionNodeInfo(KeyJumpManager keyJumpMngr)
    {
      this.keyJumpMngr = keyJumpMngr;
    }

    public override void SetNewTarget(string targetName)
    {
      // KeyJump is fetched on each call, so the jump the manager currently holds receives the
      // name.
      keyJumpMngr.KeyJump.Action = targetName;
    }
  }

  #endregion
}
