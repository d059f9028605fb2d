/*
 * Represents configuration problems and gathers them. A ConfigError ties a message and a critical
 * flag to the object it concerns, and ConfigErrorCollection stores errors while counting them per
 * target object. ErrorActionDirection builds the message for an action reference that cannot be
 * resolved. The counts are updated by the CollectionBase insert and remove hooks, so
 * GetErrorsCount reflects additions through Add and removals through Remove.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Alnotor.Warehouse;
using System.Collections;

namespace Alnotor.Warehouse.Design
{
    class ConfigError
    {
        object targetObj;
        /// <summary>
        /// Protected so that subclasses can compose the message after the base constructor has run,
        /// as ErrorActionDirection does.
        /// </summary>
        protected string description;

        public ConfigError(object targetObj, string description, bool critical)
        {
            this.targetObj = targetObj;
            this.description = description;
            Critical = critical;
        }

        /// <summary>
        /// Errors created this way are not critical.
        /// </summary>
        public ConfigError(object targetObj, string description) :this(targetObj, description, false)
        {
        }

        public object TargetObj
        {
            get { return targetObj; }
        }

        public string Description
        {
            get { return description; }
        }

        public override string ToString()
        {
            return description;
        }

       

        public bool Critical
        {
            get; set;
        }
    }

    class ConfigErrorCollection : CollectionBase
    {
        /// <summary>
        /// Maps each target object to its number of errors; keys use the target's own equality, and
        /// an object never seen has no entry.
        /// </summary>
        Hashtable objToErrorsCount = new Hashtable();

        public ConfigErrorCollection()
            : base()
        {
        }

        public int Add(ConfigError item)
        {
            return List.Add(item);
        }

        /// <summary>
        /// Each item is cast to ConfigError, so an item of another type throws InvalidCastException
        /// after the earlier items were already added.
        /// </summary>
        public void AddRange(ICollection list)
        {
            foreach (ConfigError error in list)
            {
                Add(error);
            }
        }


        protected override void OnValidate(object value)
        {
            base.OnValidate(value);
        }

        /// <summary>
        /// Convert.ToInt32 turns a missing entry (null) into 0, so the first error for a target
        /// stores 1. Errors without a target are stored but not counted.
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            ConfigError configError = (ConfigError)value;
            if (configError.TargetObj != null)
            {
                objToErrorsCount[configError.TargetObj] = Convert.ToInt32(objToErrorsCount[configError.TargetObj]) + 1;
            }

            base.OnInsert(index, value);
        }
        protected override void OnRemove(int index, object value)
        {
            ConfigError configError = (ConfigError)value;
            if (configError.TargetObj != null)
            {
                objToErrorsCount[configError.TargetObj] = Convert.ToInt32(objToErrorsCount[configError.TargetObj]) - 1;
            }

            base.OnRemove(index, value); 
        }

        /// <summary>
        /// Returns 0 for an object with no entry; a null argument throws because Hashtable rejects
        /// null keys.
        /// </summary>
        public int GetErrorsCount(object targetObj)
        {
            return Convert.ToInt32(objToErrorsCount[targetObj]);
        }

        /// <summary>
        /// ConfigError does not override Equals, so this tests for the same instance.
        /// </summary>
        public bool Contains(ConfigError item)
        {
            return InnerList.Contains(item);
        }

        /// <summary>
        /// Goes through List, which calls OnRemove, so the per-object count is lowered for errors
        /// removed here; an item not in the collection is ignored.
        /// </summary>
        public void Remove(ConfigError item)
        {
            int index = InnerList.IndexOf(item);
            if (index >= 0)
            {
                List.RemoveAt(index);
            }
        }

        public ConfigError this[int index] { get { return InnerList[index] as ConfigError; } }
    }


    class ErrorActionDirection : ConfigError
    {
        Action sourceAction;
        string propertyName;
        string targetName;

        /// <summary>
        /// The message names the source action only when it has a name. With the built-in English
        /// text, an action "Scan" with field KeyJumps and target "Finish" gives "Finish - the
        /// action for the transition was not found. Initial action: Scan, Field: KeyJumps".
        /// </summary>
        public ErrorActionDirection(Action sourceAction, string propertyName, string targetName)
            : base(sourceAction, "")
        {
            if (sourceAction.Name != null && sourceAction.Name != string.Empty)
            {
                var template = MultiLang.TR.Translate("LC_xxActionForTransitionIsNotFound_Init",
                                 "{2} - the action for the transition was not found. Initial action: {0}, Field: {1}");
                description = String.Format(template, sourceAction.Name, propertyName, targetName);
            }
            else
            {
                var template = MultiLang.TR.Translate("LC_xxActionForTransitionIsNotFound_Field",
                                "{1} - the action for the transition was not found. Field: {0}");
                description = String.Format(template, propertyName, targetName);
            }
            this.sourceAction = sourceAction;
            this.propertyName = propertyName;
            this.targetName = targetName;
        }

        public Action SourceAction { get { return sourceAction; } }
        public string PropertyName { get { return propertyName; } }
        public string TargetName { get { return targetName; } }
    }
}
