using System;
using System.Runtime.InteropServices;

namespace Alnotor.Connectivity
{
    /// <summary>
    /// Атрибут класса расширения. Указывает, что в конфигурации расширений данный класс может быть только в единичном количестве.
    /// </summary>
    [ComVisible(false)]
    [AttributeUsage(AttributeTargets.Class)]
    public class SingleModuleAttribute : Attribute
    {
    }

    
    /// <summary>
    /// Атрибут класса расширения. Указывает, что данный класс будет автоматически добавлен в конфигурацию при запуске сервера, если он не был найден там (например, просто добавили библиотеку текущих методов в каталог ExtraLibraries).
    /// </summary>
    [ComVisible(false)]
    [AttributeUsage(AttributeTargets.Class)]
    public class AutoAddingModuleAttribute : Attribute
    {
    }
}
