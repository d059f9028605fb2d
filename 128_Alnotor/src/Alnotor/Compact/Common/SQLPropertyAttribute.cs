/*
 * Marks a property with three independent index flags, all false unless set where the attribute is
 * applied. AllowMultiple permits several instances on one property.
 */
namespace Alnotor.Compact.Common;

using System;

[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
public class SQLPropertyAttribute : Attribute
{
	public bool IsSQLIndex { get { return _isSQLIndex; } set { _isSQLIndex = value; } }
	public bool IsKeyIndex { get { return _isKeyIndex; } set { _isKeyIndex = value; } }
	public bool IsSQLSubstringIndex { get { return _isSQLSubstringIndex; } set { _isSQLSubstringIndex = value; } }

	bool _isSQLIndex;
	bool _isKeyIndex;
	bool _isSQLSubstringIndex;
}
