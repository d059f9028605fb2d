/*
 * Handler signature that receives a command's parameters and returns a result object.
 */
using Alnotor.Communication;

namespace Alnotor.Network
{
	public delegate object MessageCallback(object[] objParams);

}
