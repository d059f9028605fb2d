using System;

namespace Alnotor.Warehouse.Compact
{
    // The action and report description attributes (in no part): the printer language commands name them in their
    // using aliases only, and nothing carries them.
    public class ActionInfoAttribute : Attribute
    {
    }

    public class ActionInfoPropertiesAttribute : Attribute
    {
    }

    public class ActionInfoPropertyAttribute : Attribute
    {
    }

    public class ReportDataColumnAttribute : Attribute
    {
    }

    public class ReportParameterAttribute : Attribute
    {
    }
}
