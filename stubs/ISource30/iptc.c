/* Stand-in for the native _ISource30.dll, written for this project's tests and example.
   Serves _IS3IPTCInitialize, _IS3IPTCGetTag, _IS3IPTCGetTagList and _IS3IPTCRelease: reads the
   IPTC datasets of the 8BIM resource 0x0404 in a JPEG's APP13 "Photoshop 3.0" block. */
#include <stdlib.h>
#include <string.h>
#include "is3.h"

#define TRANSLATE 0x100

typedef struct
{
	uint32_t uRecord, uDataset, uLen;
	unsigned char *pData;
} IPTCDataset;

typedef struct
{
	IPTCDataset *pSets;
	uint32_t uSets;
} IS3IPTC;

/* IPTC.enumCommonIPTCTags, the datasets of record 2 */
static const struct { uint32_t uDataset; const char *pName; } g_Names[] =
{
	{5, "OriginObjectName"}, {20, "CategorySingles"}, {25, "Keyword"}, {40, "SpecialInstructions"},
	{55, "DateYYYYMMDD"}, {80, "ByLine"}, {85, "ByLineTitle"}, {90, "City"}, {95, "StateProvince"},
	{101, "Country"}, {103, "OriginalTransmission"}, {105, "CaptionHeadline"}, {110, "Credit"},
	{115, "Source"}, {116, "Copyright"}, {120, "Caption"}, {122, "CaptionWriter"}
};

/* Finds the data of the 8BIM resource 0x0404 in the Photoshop block. */
static const unsigned char *findIPTCResource(const unsigned char *p, uint32_t uLen, uint32_t *puLen)
{
	uint32_t uPos = 0, uName, uSize;
	while (uPos + 12 <= uLen && memcmp(p + uPos, "8BIM", 4) == 0)
	{
		uName = (p[uPos + 6] + 2) & ~1u;
		if (uPos + 6 + uName + 4 > uLen) break;
		uSize = (uint32_t)p[uPos + 6 + uName] << 24 | (uint32_t)p[uPos + 7 + uName] << 16 | p[uPos + 8 + uName] << 8 | p[uPos + 9 + uName];
		uPos += 10 + uName;
		if (uSize > uLen - uPos) break;
		if (p[uPos - 10 - uName + 4] == 0x04 && p[uPos - 10 - uName + 5] == 0x04) { *puLen = uSize; return p + uPos; }
		uPos += (uSize + 1) & ~1u;
	}
	return NULL;
}

IS3API IS3IPTC *_IS3IPTCInitialize(IS3Source *hSource, uint32_t uFrameIdx, uint32_t uFlags)
{
	uint32_t uLen = 0, uPos = 0, uSize;
	const unsigned char *p = is3FindJPGSegment(hSource, 0xED, "Photoshop 3.0\0", 14, &uLen);
	IS3IPTC *h = calloc(1, sizeof *h);
	IPTCDataset *pNew;
	(void)uFrameIdx; (void)uFlags;
	if (!h) { is3SetError(IS_ERR_MEM); return NULL; }
	p = p ? findIPTCResource(p, uLen, &uLen) : NULL;
	while (p && uPos + 5 <= uLen && p[uPos] == 0x1C)
	{
		uSize = (uint32_t)p[uPos + 3] << 8 | p[uPos + 4];
		if (uSize & 0x8000 || uSize > uLen - uPos - 5) break;
		if (!(pNew = realloc(h->pSets, (h->uSets + 1) * sizeof *pNew))) break;
		h->pSets = pNew;
		pNew[h->uSets].uRecord = p[uPos + 1];
		pNew[h->uSets].uDataset = p[uPos + 2];
		pNew[h->uSets].uLen = uSize;
		if (!(pNew[h->uSets].pData = malloc(uSize + 1))) break;
		memcpy(pNew[h->uSets].pData, p + uPos + 5, uSize);
		pNew[h->uSets++].pData[uSize] = 0;
		uPos += 5 + uSize;
	}
	if (h->uSets == 0)
	{
		free(h->pSets);
		free(h);
		is3SetError(IS_ERR_INVALIDIPTC);
		return NULL;
	}
	return h;
}

IS3API int _IS3IPTCRelease(IS3IPTC *h)
{
	uint32_t i;
	if (!h) { is3SetError(IS_ERR_BADPARAM); return 0; }
	for (i = 0; i < h->uSets; i++) free(h->pSets[i].pData);
	free(h->pSets);
	free(h);
	return 1;
}

/* The uIndex-th (from 0) dataset with that record and number, in a malloc'd copy. */
IS3API int _IS3IPTCGetTag(IS3IPTC *h, uint32_t uSection, uint32_t uTagID, uint32_t uIndex, unsigned char **phData, uint32_t *puLen)
{
	uint32_t i;
	*phData = NULL;
	*puLen = 0;
	for (i = 0; h && i < h->uSets; i++)
	{
		if (h->pSets[i].uRecord != uSection || h->pSets[i].uDataset != uTagID || uIndex-- > 0) continue;
		*phData = (unsigned char *)is3Append(NULL, puLen, h->pSets[i].pData, h->pSets[i].uLen);
		return *phData != NULL;
	}
	is3SetError(h ? IS_ERR_NOIPTCTAG : IS_ERR_BADPARAM);
	return 0;
}

/* One line per dataset, "record:dataset: text", or with TRANSLATE "Name: text" for the named
   datasets of record 2; lines joined by '\n'. */
IS3API int _IS3IPTCGetTagList(IS3IPTC *h, char **phString, uint32_t *puLen, uint32_t uFlags)
{
	uint32_t i, n;
	char sName[32];
	char *pText;
	*phString = NULL;
	*puLen = 0;
	if (!h) { is3SetError(IS_ERR_BADPARAM); return 0; }
	pText = is3Append(NULL, puLen, "", 0);
	for (i = 0; i < h->uSets && pText; i++)
	{
		sprintf(sName, "%s%u:%u: ", i ? "\n" : "", h->pSets[i].uRecord, h->pSets[i].uDataset);
		for (n = 0; (uFlags & TRANSLATE) && h->pSets[i].uRecord == 2 && n < sizeof g_Names / sizeof g_Names[0]; n++)
			if (g_Names[n].uDataset == h->pSets[i].uDataset) sprintf(sName, "%s%s: ", i ? "\n" : "", g_Names[n].pName);
		pText = is3Append(pText, puLen, sName, (uint32_t)strlen(sName));
		if (pText) pText = is3Append(pText, puLen, h->pSets[i].pData, h->pSets[i].uLen);
	}
	if (!pText) { *puLen = 0; return 0; }
	*phString = pText;
	return 1;
}
