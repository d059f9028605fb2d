/*
 * Enable is 0 and Disable is implicitly 1, the reverse of OffOn.
 */
namespace Alnotor.IntegrationsLib.Newland.NewlandApi
{
	enum OnOff
	{
		Enable = 0,
		Disable,
	}
}
