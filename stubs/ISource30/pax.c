/* Stand-in for the native _ISource30.dll, written for this project's tests and example.
   Serves _IS3MakePAXID, _IS3SetPAXOutputInfo and _IS3WritePAX. The PAX written here is the
   stand-in's own container, not the real format: a header ("IS3PAX" and two zero bytes; width,
   height, bits per pixel and encryption type as little-endian 32-bit values; app name and author,
   32 bytes each; the 16-byte ID), the palette for 8 bits per pixel or fewer, then the pixel rows,
   each byte XORed with the password's bytes in turn. */
#include <string.h>
#include "is3.h"

static char g_sAppName[32], g_sAuthor[32];
static unsigned char g_ID[16];

/* A 16-byte ID from both seeds: two FNV-1a hashes with different offset bases. */
IS3API int _IS3MakePAXID(const char *pSeedString1, const char *pSeedString2, unsigned char *pOutID)
{
	uint64_t uHash[2] = {0xcbf29ce484222325ULL, 0x84222325cbf29ce4ULL};
	const char *aSeeds[2] = {pSeedString1 ? pSeedString1 : "", pSeedString2 ? pSeedString2 : ""};
	int i, s, b;
	const unsigned char *p;
	if (!pOutID) { is3SetError(IS_ERR_BADPARAM); return 0; }
	for (i = 0; i < 2; i++)
		for (s = 0; s < 2; s++)
			for (p = (const unsigned char *)aSeeds[s]; ; p++)
			{
				uHash[i] = (uHash[i] ^ *p) * 0x100000001b3ULL;
				if (!*p) break;
			}
	for (i = 0; i < 2; i++)
		for (b = 0; b < 8; b++) pOutID[8 * i + b] = (unsigned char)(uHash[i] >> (8 * b));
	return 1;
}

/* Keeps the app name, the author (up to 32 bytes each) and the ID for the next PAX write. */
IS3API int _IS3SetPAXOutputInfo(const char *pAppName, const char *pAuthor, const unsigned char *pID)
{
	memset(g_sAppName, 0, sizeof g_sAppName);
	memset(g_sAuthor, 0, sizeof g_sAuthor);
	if (pAppName) memcpy(g_sAppName, pAppName, strnlen(pAppName, sizeof g_sAppName));
	if (pAuthor) memcpy(g_sAuthor, pAuthor, strnlen(pAuthor, sizeof g_sAuthor));
	if (pID) memcpy(g_ID, pID, sizeof g_ID);
	else memset(g_ID, 0, sizeof g_ID);
	return 1;
}

static void put32(unsigned char *p, uint32_t u)
{
	p[0] = (unsigned char)u; p[1] = (unsigned char)(u >> 8); p[2] = (unsigned char)(u >> 16); p[3] = (unsigned char)(u >> 24);
}

IS3API uint32_t _IS3WritePAX(IS3Dest *hDest, const unsigned char *pImg, uint32_t uWidth, uint32_t uHeight, const char *pPassword,
	uint32_t uEncType, uint32_t uBitsPerPixel, const unsigned char *pPal, uint32_t uFlags)
{
	unsigned char aHeader[104] = "IS3PAX", aRow[4096];
	size_t uPwdLen = pPassword ? strlen(pPassword) : 0, uKey = 0;
	uint32_t uStart = hDest ? hDest->uWritten : 0, uRowBytes = (uint32_t)(((uint64_t)uWidth * uBitsPerPixel + 7) / 8), y, x, n, i;
	(void)uFlags;
	if (!uPwdLen) { is3SetError(IS_ERR_PAXPWD); return 0; }
	if (!hDest || !pImg || !uWidth || !uHeight || !uBitsPerPixel || (uBitsPerPixel <= 8 && !pPal)) { is3SetError(IS_ERR_BADPARAM); return 0; }
	put32(aHeader + 8, uWidth);
	put32(aHeader + 12, uHeight);
	put32(aHeader + 16, uBitsPerPixel);
	put32(aHeader + 20, uEncType);
	memcpy(aHeader + 24, g_sAppName, 32);
	memcpy(aHeader + 56, g_sAuthor, 32);
	memcpy(aHeader + 88, g_ID, 16);
	if (!is3DestWrite(hDest, aHeader, sizeof aHeader)) return 0;
	if (uBitsPerPixel <= 8 && !is3DestWrite(hDest, pPal, 4u << uBitsPerPixel)) return 0;
	for (y = 0; y < uHeight; y++)
		for (x = 0; x < uRowBytes; x += n)
		{
			n = uRowBytes - x < sizeof aRow ? uRowBytes - x : (uint32_t)sizeof aRow;
			memcpy(aRow, pImg + (size_t)y * uRowBytes + x, n);
			for (i = 0; i < n; i++, uKey = (uKey + 1) % uPwdLen) aRow[i] ^= (unsigned char)pPassword[uKey];
			if (!is3DestWrite(hDest, aRow, n)) return 0;
		}
	return hDest->uWritten - uStart;
}
