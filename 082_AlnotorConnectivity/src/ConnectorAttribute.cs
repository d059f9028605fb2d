using System;
using System.Runtime.InteropServices;

namespace Alnotor.Connectivity
{
    /// <summary>
    /// Атрибут контроля модуля - отключать ли его в случае превышения количества BR-сессий
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    [ComVisible(false)]
    public class SingleModuleAttribute : Attribute
    {

    }

    /// <summary>
    /// Флаг - дополнительный модуль. Добавить его можно только лишь при наличии открытого соответствующего BR-модуля (т.к. его функциональность ссылается на BR-модуль)
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    [ComVisible(false)]
    public class AutoAddingModuleAttribute : Attribute
    {

    }
}
