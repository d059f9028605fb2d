/*
 * Disable is 0 and Enable is 1, the reverse of OnOff.
 */
namespace Alnotor.IntegrationsLib.Newland.NewlandApi
{
	enum OffOn
	{
		Disable = 0,
		Enable = 1
	}
}
