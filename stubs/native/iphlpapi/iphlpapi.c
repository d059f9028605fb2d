/*
 * Stand-in for iphlpapi.dll's GetTcpStatistics and GetAdaptersInfo (below), for Mono on Linux.
 * Used by 047_Alnotor's updater (Alnotor.Update.exe, MainForm logs the TCP statistics) through
 * <dllmap dll="iphlpapi.dll" target="libiphlpapi.so"/> in Alnotor.Update.exe.config.
 * Fills MIB_TCPSTATS from the "Tcp:" lines of /proc/net/snmp, which hold the same counters in the
 * same order (RtoAlgorithm ... OutRsts); dwNumConns is the count of connections in /proc/net/tcp and tcp6.
 * Returns 0 (NO_ERROR), or 50 (ERROR_NOT_SUPPORTED) when /proc/net/snmp cannot be read.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct {
	uint32_t v[15]; /* dwRtoAlgorithm ... dwOutRsts, dwNumConns */
} MIB_TCPSTATS;

static uint32_t count_lines(const char *path)
{
	FILE *f = fopen(path, "r");
	char line[512];
	uint32_t n = 0;
	if (!f)
		return 0;
	while (fgets(line, sizeof line, f))
		n++;
	fclose(f);
	return n > 0 ? n - 1 : 0; /* heading line */
}

int32_t GetTcpStatistics(MIB_TCPSTATS *stats)
{
	FILE *f = fopen("/proc/net/snmp", "r");
	char line[1024];
	int seen = 0;
	if (!f)
		return 50;
	memset(stats, 0, sizeof *stats);
	while (fgets(line, sizeof line, f)) {
		if (strncmp(line, "Tcp:", 4) != 0)
			continue;
		if (++seen == 2) { /* the first Tcp: line names the fields, the second holds the values */
			long long x[14];
			int n = sscanf(line + 4, "%lld %lld %lld %lld %lld %lld %lld %lld %lld %lld %lld %lld %lld %lld",
				&x[0], &x[1], &x[2], &x[3], &x[4], &x[5], &x[6], &x[7], &x[8], &x[9], &x[10], &x[11], &x[12], &x[13]);
			for (int i = 0; i < n; i++)
				stats->v[i] = (uint32_t)x[i];
		}
	}
	fclose(f);
	if (seen < 2)
		return 50;
	stats->v[14] = count_lines("/proc/net/tcp") + count_lines("/proc/net/tcp6");
	return 0;
}

/*
 * GetAdaptersInfo as the handheld client reads it (140's ToolHelp.GetLocalAdaptersInfo: one 648-byte IP_ADAPTER_INFO
 * of the terminal, its next pointer read as 32 bits): the adapter named in IPHLPAPI_ADAPTER, "name=hexaddress" (for
 * example "WLAN1=001A2B3C4D5E"), an Ethernet-type one; without it no adapter (ERROR_NO_DATA, 232). A buffer too small
 * gets the size needed and ERROR_BUFFER_OVERFLOW (111).
 */

int32_t GetAdaptersInfo(unsigned char *info, int32_t *size)
{
	const char *adapter = getenv("IPHLPAPI_ADAPTER");
	const char *hex;
	unsigned int i, n, byte;
	if (!adapter || !(hex = strchr(adapter, '=')))
		return 232;
	n = strlen(++hex) / 2;
	if (!info || *size < 648) {
		*size = 648;
		return 111;
	}
	memset(info, 0, 648);
	memcpy(info + 8, adapter, (size_t)(hex - 1 - adapter) < 259 ? (size_t)(hex - 1 - adapter) : 259); /* AdapterName */
	for (i = 0; i < 8 && i < n && sscanf(hex + 2 * i, "%2x", &byte) == 1; i++)
		info[404 + i] = (unsigned char)byte; /* Address */
	*(uint32_t *)(info + 400) = i; /* AddressLength */
	*(uint32_t *)(info + 416) = 6; /* Type: MIB_IF_TYPE_ETHERNET */
	return 0;
}
