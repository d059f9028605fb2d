using System;
using System.Collections.Generic;
using System.Linq;

namespace MelleVia.Zebra.Commands
{
    /// <summary>
    /// Команда протокола управления считывателем: имя и параметры. Вложенный набор параметров
    /// (isCommand = false) передается значением параметра другой команды, без своего имени.
    /// </summary>
    public class BaseCommand
    {
        public BaseCommand(string name, params BaseParam[] parameters)
            : this(name, true, parameters)
        {
        }

        public BaseCommand(string name, bool isCommand, params BaseParam[] parameters)
        {
            Name = name;
            IsCommand = isCommand;
            Params = new List<BaseParam>(parameters);
        }

        public string Name { get; private set; }

        public bool IsCommand { get; private set; }

        public List<BaseParam> Params { get; private set; }

        /// <summary>Параметр по имени (без учета регистра).</summary>
        public BaseParam this[string name]
        {
            get { return Params.First(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        /// <summary>Строка команды для IConnection.SendStringLine: имя и заданные параметры через пробел.</summary>
        public string ToCommandString()
        {
            var parts = new List<string>();
            if (IsCommand) parts.Add(Name);
            parts.AddRange(Params.Select(p => p.ToCommandString()).Where(s => s.Length > 0));
            return string.Join(" ", parts);
        }

        public override string ToString()
        {
            return ToCommandString();
        }
    }
}
