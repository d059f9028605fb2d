/*
 * Supplies the Android mobile computer behaviour unchanged, adding no members.
 */
using Alnotor.Warehouse;

namespace Alnotor.Compact.Core.Android
{
	public class DefaultMobileComputer : Alnotor.Warehouse.Compact.AndroidMobileComputer
    {
    }
}
