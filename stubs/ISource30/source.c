/* Stand-in for the native _ISource30.dll, written for this project's tests and example.
   Serves _IS3Initialize, _IS3GetLastError, the file and memory sources and destinations
   (_IS3OpenFileSource, _IS3OpenMemorySource, _IS3CloseSource, _IS3OpenFileDest,
   _IS3OpenMemoryDest, _IS3CloseDest) and the helpers that the other files share. */
#include <stdlib.h>
#include <string.h>
#include "is3.h"

static int g_iLastError = IS_ERR_TRIALVERSION;

void is3SetError(int iErr)
{
	g_iLastError = iErr;
}

/* Accepts any key and unlocks nothing: the stand-in behaves as an unlicensed build. */
IS3API void _IS3Initialize(const char *pKey)
{
	(void)pKey;
}

/* The last error since the previous call; an unlicensed build reports IS_ERR_TRIALVERSION in place of OK. */
IS3API uint32_t _IS3GetLastError(void)
{
	int iErr = g_iLastError;
	g_iLastError = IS_ERR_TRIALVERSION;
	return (uint32_t)iErr;
}

IS3API IS3Source *_IS3OpenFileSource(const char *pFileName)
{
	FILE *pFile = pFileName ? fopen(pFileName, "rb") : NULL;
	IS3Source *hSource = NULL;
	long lSize;
	if (!pFile) { is3SetError(IS_ERR_FILEOPEN); return NULL; }
	if (fseek(pFile, 0, SEEK_END) == 0 && (lSize = ftell(pFile)) >= 0 && fseek(pFile, 0, SEEK_SET) == 0
		&& (hSource = calloc(1, sizeof *hSource)) && (hSource->pOwned = malloc(lSize ? lSize : 1))
		&& fread(hSource->pOwned, 1, lSize, pFile) == (size_t)lSize)
	{
		hSource->pData = hSource->pOwned;
		hSource->uLen = (uint32_t)lSize;
	}
	else
	{
		if (hSource) free(hSource->pOwned);
		free(hSource);
		hSource = NULL;
		is3SetError(IS_ERR_FILEOPEN);
	}
	fclose(pFile);
	return hSource;
}

IS3API IS3Source *_IS3OpenMemorySource(const unsigned char *pInBuf, uint32_t uBufLen)
{
	IS3Source *hSource = calloc(1, sizeof *hSource);
	if (!hSource) { is3SetError(IS_ERR_MEM); return NULL; }
	hSource->pData = pInBuf;
	hSource->uLen = uBufLen;
	return hSource;
}

/* Returns the number of bytes that the source held. */
IS3API uint32_t _IS3CloseSource(IS3Source *hSource)
{
	uint32_t uLen;
	if (!hSource) { is3SetError(IS_ERR_BADPARAM); return 0; }
	uLen = hSource->uLen;
	free(hSource->pOwned);
	free(hSource);
	return uLen;
}

IS3API IS3Dest *_IS3OpenFileDest(const char *pFileName, int bAppend)
{
	FILE *pFile = pFileName ? fopen(pFileName, bAppend ? "ab" : "wb") : NULL;
	IS3Dest *hDest = pFile ? calloc(1, sizeof *hDest) : NULL;
	if (!hDest)
	{
		if (pFile) fclose(pFile);
		is3SetError(pFile ? IS_ERR_MEM : IS_ERR_FILEOPEN);
		return NULL;
	}
	hDest->pFile = pFile;
	return hDest;
}

/* A memory destination has no length of its own to append to, so bAppend is not used. */
IS3API IS3Dest *_IS3OpenMemoryDest(unsigned char *pOutBuf, uint32_t uBufLen, int bAppend)
{
	IS3Dest *hDest = calloc(1, sizeof *hDest);
	(void)bAppend;
	if (!hDest) { is3SetError(IS_ERR_MEM); return NULL; }
	hDest->pBuf = pOutBuf;
	hDest->uBufLen = uBufLen;
	return hDest;
}

/* Returns the number of bytes written to the destination. */
IS3API uint32_t _IS3CloseDest(IS3Dest *hDest)
{
	uint32_t uWritten;
	if (!hDest) { is3SetError(IS_ERR_BADPARAM); return 0; }
	uWritten = hDest->uWritten;
	if (hDest->pFile && fclose(hDest->pFile) != 0) is3SetError(IS_ERR_FILEWRITE);
	free(hDest);
	return uWritten;
}

/* Writes all of pData or nothing; a memory destination fails when the data would pass its end. */
int is3DestWrite(IS3Dest *hDest, const void *pData, uint32_t uLen)
{
	if (!hDest) { is3SetError(IS_ERR_BADPARAM); return 0; }
	if (hDest->pFile)
	{
		if (fwrite(pData, 1, uLen, hDest->pFile) != uLen) { is3SetError(IS_ERR_FILEWRITE); return 0; }
	}
	else
	{
		if (uLen > hDest->uBufLen - hDest->uWritten) { is3SetError(IS_ERR_BUFTOOSMALL); return 0; }
		memcpy(hDest->pBuf + hDest->uWritten, pData, uLen);
	}
	hDest->uWritten += uLen;
	return 1;
}

/* Finds the first JPEG segment with that marker whose data starts with pID, before the scan
   starts; returns its data after pID and the length of that data. */
const unsigned char *is3FindJPGSegment(const IS3Source *hSource, int iMarker, const char *pID, uint32_t uIDLen, uint32_t *puLen)
{
	const unsigned char *p = hSource ? hSource->pData : NULL;
	uint32_t uPos = 2, uSegLen;
	if (!p || hSource->uLen < 4 || p[0] != 0xFF || p[1] != 0xD8) return NULL;
	while (uPos + 4 <= hSource->uLen && p[uPos] == 0xFF && p[uPos + 1] != 0xDA && p[uPos + 1] != 0xD9)
	{
		uSegLen = (uint32_t)p[uPos + 2] << 8 | p[uPos + 3];
		if (uSegLen < 2 || uPos + 2 + uSegLen > hSource->uLen) return NULL;
		if (p[uPos + 1] == iMarker && uSegLen - 2 >= uIDLen && memcmp(p + uPos + 4, pID, uIDLen) == 0)
		{
			*puLen = uSegLen - 2 - uIDLen;
			return p + uPos + 4 + uIDLen;
		}
		uPos += 2 + uSegLen;
	}
	return NULL;
}

/* Appends to a malloc'd text that always ends with a NUL; frees it and returns NULL when out of memory. */
char *is3Append(char *pText, uint32_t *puLen, const void *pData, uint32_t uDataLen)
{
	char *pNew = realloc(pText, *puLen + uDataLen + 1);
	if (!pNew) { free(pText); is3SetError(IS_ERR_MEM); return NULL; }
	memcpy(pNew + *puLen, pData, uDataLen);
	*puLen += uDataLen;
	pNew[*puLen] = 0;
	return pNew;
}
