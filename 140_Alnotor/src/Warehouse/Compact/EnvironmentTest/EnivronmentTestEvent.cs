/*
 * Plain data record pairing an environment-test event type with an action name.
 */
using System;

namespace Alnotor.Warehouse.Compact.EnvironmentTest
{
    class EnivronmentTestEvent
    {
        public EnivronmentTestEventType Type { get; set; }

        public string ActionName { get; set; }
    }
}
