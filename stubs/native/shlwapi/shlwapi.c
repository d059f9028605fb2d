/*
 * Stand-in for shlwapi.dll's PathIsNetworkPath, for Mono on Linux (Mono has no shlwapi).
 * Used by 115's ExchangeOps (Alnotor.Warehouse.Com): a folder database's exchange folder on the network gets its products
 * packed to a zip first; mapped by <dllmap dll="shlwapi.dll" target="libshlwapi.so"/> in Alnotor.Warehouse.Com.dll.config.
 * A network path is a UNC path (\\server\share or //server/share) or one on a mounted network file system (NFS, SMB/CIFS),
 * as a mapped network drive is on Windows.
 */
#include <sys/vfs.h>

int PathIsNetworkPath(const char *path)
{
	struct statfs fs;
	if (!path) return 0;
	if ((path[0] == '\\' || path[0] == '/') && path[1] == path[0]) return 1;
	if (statfs(path, &fs) != 0) return 0;
	switch ((unsigned long)fs.f_type)
	{
	case 0x6969UL: case 0x517BUL: case 0xFF534D42UL: case 0xFE534D42UL: return 1;
	default: return 0;
	}
}
