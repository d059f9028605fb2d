/*
 * Four value kinds; Number is first, so it is the zero default.
 */
using System;

namespace Alnotor.Warehouse.Compact.CloudLite.Model
{
  public enum ValueKind
  {
    Number,
    String,
    Boolean,
    DateTime,
  }
}
