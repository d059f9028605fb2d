/*
 * Builds a command tree from XML. Each element's name picks a class in the Commands namespace, and
 * that instance parses its own element. Its child elements are then built the same way,
 * recursively, and stored as its Childs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Alnotor.Warehouse.Compact.Testing
{
    public static class CommandFactoryMethod
    {
        public static ICommand ParseCommand(XmlElement element)
        {
			if (element != null && !string.IsNullOrEmpty(element.Name))
            {
                var value = element.Name;
				// The name carries no assembly, so the type is looked up in the calling assembly
				// and the core library; for example, <Touch> resolves to Commands.Touch.
				var type = System.Type.GetType("Alnotor.Warehouse.Compact.Testing.Commands." + value);
				// An unknown name, or a type without ICommand, yields null, and that element's
				// whole subtree is dropped.
				if (type != null && type.GetInterfaces().Contains(typeof(ICommand)))
                {
                    var instance = (ICommand)Activator.CreateInstance(type);
					// Parse runs before Childs is assigned below, so a command cannot see its
					// children while parsing; the value Parse returns is not used.
					instance.Parse(element);

                    List<ICommand> inner = new List<ICommand>();
                    // Text, comments and other non-element nodes are skipped, as are children
                    // whose names resolve to no command.
                    foreach (var e in element)
                    {
                        XmlElement innerElement = e as XmlElement;
                        if (innerElement != null)
                        {
                            var innerCommand = ParseCommand(innerElement);
                            if (innerCommand != null)
                            {
                                inner.Add(innerCommand);
                            }
                        }
                    }
                    instance.Childs = inner.ToArray();

	                return instance;
                }
            }

	        return null;
        }
    }
}
