/*
 * Stand-in for RRU9809.dll, the SDK of the JalsaRia RRU9809USB-L UHF reader, for Mono on Linux.
 * Used by 102_MelleViaJalsaRia's RRU9809USBLWrapper (MelleVia.JalsaRia.dll) through
 * <dllmap dll="RRU9809.dll" target="libRRU9809.so"/> in MelleVia.JalsaRia.dll.config.
 * No reader is attached to these machines: this plays one RRU9809 (reader type 0x08) on any COM port, with the tags
 * that $JALSARIA_FIELD names when the port opens: "EPC:TID;EPC:TID..." in hex (a test sets it).
 * Only the calls the driver's jobs make: OpenComPort, CloseSpecComPort, GetReaderInformation, Inventory_G2 (each tag
 * as its EPC length and EPC), ReadCard_G2 (words of a bank of the tag with that EPC). Banks as in EPC Gen2:
 * 0 passwords, 1 CRC + PC + EPC, 2 TID, 3 user. Return codes as the driver's Result table reads them:
 * 0 done, 0xFB no tag, 0xFC tag error (3: memory out), 0x37 invalid handle.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define MAX_TAGS 64
#define MAX_BANK 64

struct tag { unsigned char bank[4][MAX_BANK]; int len[4]; };

static struct tag field[MAX_TAGS];
static int tags, handle = -1;

static int hex_bytes(const char *s, int n, unsigned char *out)
{
	int i;
	for (i = 0; i + 1 < n && i / 2 < MAX_BANK; i += 2) {
		char b[3] = { s[i], s[i + 1], 0 };
		out[i / 2] = (unsigned char)strtol(b, NULL, 16);
	}
	return i / 2;
}

static void read_field(void)
{
	const char *s = getenv("JALSARIA_FIELD");
	tags = 0;
	while (s && *s && tags < MAX_TAGS) {
		struct tag *t = &field[tags++];
		const char *colon = strchr(s, ':'), *end = strchr(s, ';');
		unsigned char epc[MAX_BANK];
		int n;
		if (!end)
			end = s + strlen(s);
		if (!colon || colon > end)
			colon = end;
		memset(t, 0, sizeof *t);
		n = hex_bytes(s, (int)(colon - s), epc);
		n = n > MAX_BANK - 4 ? MAX_BANK - 4 : n;
		t->bank[1][2] = (unsigned char)((n / 2) << 3);
		memcpy(t->bank[1] + 4, epc, n);
		t->len[0] = 8;
		t->len[1] = 4 + n;
		t->len[2] = colon < end ? hex_bytes(colon + 1, (int)(end - colon - 1), t->bank[2]) : 0;
		s = *end ? end + 1 : end;
	}
}

int OpenComPort(int32_t port, unsigned char *address, unsigned char baud, int32_t *frmHandle)
{
	read_field();
	*address = 0;
	*frmHandle = handle = port;
	return 0;
}

int CloseSpecComPort(int32_t frmHandle)
{
	if (frmHandle != handle)
		return 0x37;
	handle = -1;
	return 0;
}

int GetReaderInformation(unsigned char *comAdr, unsigned char *versionInfo, unsigned char *readerType, unsigned char *trType,
	unsigned char *dmaxfre, unsigned char *dminfre, unsigned char *powerdBm, unsigned char *scanTime, int32_t frmComPortindex)
{
	if (frmComPortindex != handle)
		return 0x37;
	versionInfo[0] = 3;
	versionInfo[1] = 1;
	*readerType = 0x08;
	*trType = 0;
	*dmaxfre = 62;
	*dminfre = 0;
	*powerdBm = 13;
	*scanTime = 10;
	return 0;
}

intptr_t Inventory_G2(unsigned char *address, unsigned char *EPClenandEPC, int32_t *totallen, int32_t *cardNum, int32_t frmHandle)
{
	int i, at = 0;
	*totallen = *cardNum = 0;
	if (frmHandle != handle)
		return 0x37;
	for (i = 0; i < tags && at + field[i].len[1] - 3 <= 5000; i++) {
		EPClenandEPC[at] = (unsigned char)(field[i].len[1] - 4);
		memcpy(EPClenandEPC + at + 1, field[i].bank[1] + 4, field[i].len[1] - 4);
		at += field[i].len[1] - 3;
	}
	*totallen = at;
	*cardNum = i;
	return i ? 0 : 0xFB;
}

int ReadCard_G2(unsigned char *address, unsigned char *EPC, unsigned char mem, unsigned char wordPtr, unsigned char num,
	unsigned char *password, unsigned char maskadr, unsigned char maskLen, unsigned char maskFlag, unsigned char *data,
	unsigned char EPClength, int32_t *errorcode, int32_t frmHandle)
{
	int i;
	if (frmHandle != handle)
		return 0x37;
	for (i = 0; i < tags; i++) {
		struct tag *t = &field[i];
		if (t->len[1] - 4 != EPClength || memcmp(t->bank[1] + 4, EPC, EPClength) != 0)
			continue;
		if (mem > 3 || (wordPtr + num) * 2 > t->len[mem]) {
			*errorcode = 3;
			return 0xFC;
		}
		memcpy(data, t->bank[mem] + wordPtr * 2, num * 2);
		return 0;
	}
	return 0xFB;
}
