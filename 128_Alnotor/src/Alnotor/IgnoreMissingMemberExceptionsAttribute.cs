/*
 * A marker attribute with no members; it carries no data of its own.
 */
using System;

namespace Alnotor
{
    public class IgnoreMissingMemberExceptionsAttribute : Attribute
    {
    }
}
