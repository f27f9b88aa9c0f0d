/* Stand-in for the native _ISource30.dll, written for this project's tests and example.
   Serves _IS3EXIFInitialize, _IS3EXIFGetString, _IS3EXIFGetTagList and _IS3EXIFRelease:
   reads the TIFF structure of a JPEG's APP1 Exif block; maker notes are not parsed. */
#include <stdlib.h>
#include <string.h>
#include "is3.h"

/* Sections, as EXIF.enumEXIFTagSectionFlags; also the order in which they are read and searched. */
enum { MAIN_IFD = 1, EXIF_IFD = 2, INTEROP_IFD = 4, IFD_THUMB = 8, GPS_DATA = 16 };
#define BRIEF_OUTPUT_STYLE 0x100

typedef struct
{
	uint32_t uSection, uTag, uType, uCount;
	const unsigned char *pValue;
} EXIFEntry;

typedef struct
{
	unsigned char *pTIFF;
	uint32_t uLen;
	int bMotorola;
	EXIFEntry *pEntries;
	uint32_t uEntries;
} IS3EXIF;

/* EXIF.enumEXIFCommonTags */
static const struct { uint32_t uTag; const char *pName; } g_Names[] =
{
	{0x100, "ImageWidth"}, {0x101, "ImageHeight"}, {0x102, "BitsPerComponent"}, {0x103, "Compression"},
	{0x10e, "ImageDescription"}, {0x10f, "Make"}, {0x110, "Model"}, {0x11a, "ResolutionX"},
	{0x11b, "ResolutionY"}, {0x128, "ResolutionUnits"}, {0x131, "Software"}, {0x132, "DateTime"},
	{0x13B, "Artist"}, {0x8298, "Copyright"}, {0x829A, "ExposureTime"}, {0x829D, "FNumber"},
	{0x8827, "ISOSpeedRating"}, {0x9201, "ShutterSpeed"}, {0x9202, "ApertureValue"},
	{0x9203, "BrightnessValue"}, {0x9205, "ApertureMaxValue"}, {0x9206, "SubjectDistance"},
	{0x920A, "FocalLength"}, {0xA403, "WhiteBalance"}, {0xA404, "DigitalZoomRatio"},
	{0xA405, "FocalLengthIn35mmFilm"}, {0xA408, "Contrast"}, {0xA409, "Saturation"},
	{0xA40A, "Sharpness"}, {0xA40C, "SubjectDistanceRange"}, {0xA420, "ImageUniqueID"},
	{0x927C, "MakeNote"}
};

/* Bytes per value of each TIFF field type, 1 (BYTE) to 12 (DOUBLE). */
static const uint32_t g_TypeSize[13] = {0, 1, 1, 2, 4, 8, 1, 1, 2, 4, 8, 4, 8};

static uint32_t get16(const IS3EXIF *h, const unsigned char *p)
{
	return h->bMotorola ? (uint32_t)p[0] << 8 | p[1] : (uint32_t)p[1] << 8 | p[0];
}

static uint32_t get32(const IS3EXIF *h, const unsigned char *p)
{
	return h->bMotorola ? get16(h, p) << 16 | get16(h, p + 2) : get16(h, p + 2) << 16 | get16(h, p);
}

/* Adds the entries of the IFD at uOffset to a section; returns the offset of the next IFD, 0 if none. */
static uint32_t readIFD(IS3EXIF *h, uint32_t uOffset, uint32_t uSection)
{
	uint32_t i, uCount, uSize;
	const unsigned char *p;
	EXIFEntry *pNew;
	if (uOffset < 8 || (uint64_t)uOffset + 2 > h->uLen) return 0;
	uCount = get16(h, h->pTIFF + uOffset);
	if ((uint64_t)uOffset + 2 + 12 * (uint64_t)uCount + 4 > h->uLen) return 0;
	if (!(pNew = realloc(h->pEntries, (h->uEntries + uCount + 1) * sizeof *pNew))) return 0;
	h->pEntries = pNew;
	for (i = 0; i < uCount; i++)
	{
		EXIFEntry *e = &h->pEntries[h->uEntries];
		p = h->pTIFF + uOffset + 2 + 12 * i;
		e->uSection = uSection;
		e->uTag = get16(h, p);
		e->uType = get16(h, p + 2);
		e->uCount = get32(h, p + 4);
		if (e->uType < 1 || e->uType > 12) continue;
		uSize = g_TypeSize[e->uType];
		if ((uint64_t)uSize * e->uCount <= 4) e->pValue = p + 8;
		else if ((uint64_t)get32(h, p + 8) + (uint64_t)uSize * e->uCount <= h->uLen) e->pValue = h->pTIFF + get32(h, p + 8);
		else continue;
		h->uEntries++;
	}
	return get32(h, h->pTIFF + uOffset + 2 + 12 * uCount);
}

/* The first LONG value of a tag in a section: the offset of a sub-IFD. */
static uint32_t findOffset(const IS3EXIF *h, uint32_t uSection, uint32_t uTag)
{
	uint32_t i;
	for (i = 0; i < h->uEntries; i++)
		if (h->pEntries[i].uSection == uSection && h->pEntries[i].uTag == uTag && h->pEntries[i].uType == 4)
			return get32(h, h->pEntries[i].pValue);
	return 0;
}

IS3API IS3EXIF *_IS3EXIFInitialize(IS3Source *hSource, uint32_t uFrameIdx, uint32_t uFlags)
{
	uint32_t uLen = 0, uIFD1;
	const unsigned char *p = is3FindJPGSegment(hSource, 0xE1, "Exif\0\0", 6, &uLen);
	IS3EXIF *h;
	(void)uFrameIdx; (void)uFlags;
	if (!p || uLen < 8 || !(memcmp(p, "II*\0", 4) == 0 || memcmp(p, "MM\0*", 4) == 0))
	{
		is3SetError(IS_ERR_INVALIDEXIF);
		return NULL;
	}
	if (!(h = calloc(1, sizeof *h)) || !(h->pTIFF = malloc(uLen)))
	{
		free(h);
		is3SetError(IS_ERR_MEM);
		return NULL;
	}
	memcpy(h->pTIFF, p, uLen);
	h->uLen = uLen;
	h->bMotorola = p[0] == 'M';
	uIFD1 = readIFD(h, get32(h, h->pTIFF + 4), MAIN_IFD);
	readIFD(h, findOffset(h, MAIN_IFD, 0x8769), EXIF_IFD);
	readIFD(h, findOffset(h, EXIF_IFD, 0xA005), INTEROP_IFD);
	readIFD(h, uIFD1, IFD_THUMB);
	readIFD(h, findOffset(h, MAIN_IFD, 0x8825), GPS_DATA);
	return h;
}

IS3API int _IS3EXIFRelease(IS3EXIF *h)
{
	if (!h) { is3SetError(IS_ERR_BADPARAM); return 0; }
	free(h->pEntries);
	free(h->pTIFF);
	free(h);
	return 1;
}

/* Appends an entry's value as text: ASCII to its NUL, integers in decimal and rationals as
   num/den, several separated by spaces, and UNDEFINED as its bytes. */
static char *appendValue(const IS3EXIF *h, const EXIFEntry *e, char *pText, uint32_t *puLen)
{
	const unsigned char *p = e->pValue;
	char sNum[64];
	uint32_t i;
	if (e->uType == 2) return is3Append(pText, puLen, p, (uint32_t)strnlen((const char *)p, e->uCount));
	if (e->uType == 7) return is3Append(pText, puLen, p, e->uCount);
	for (i = 0; i < e->uCount && pText; i++, p += g_TypeSize[e->uType])
	{
		switch (e->uType)
		{
		case 1: sprintf(sNum, "%u", p[0]); break;
		case 3: sprintf(sNum, "%u", get16(h, p)); break;
		case 4: sprintf(sNum, "%u", get32(h, p)); break;
		case 5: sprintf(sNum, "%u/%u", get32(h, p), get32(h, p + 4)); break;
		case 6: sprintf(sNum, "%d", (int8_t)p[0]); break;
		case 8: sprintf(sNum, "%d", (int16_t)get16(h, p)); break;
		case 9: sprintf(sNum, "%d", (int32_t)get32(h, p)); break;
		case 10: sprintf(sNum, "%d/%d", (int32_t)get32(h, p), (int32_t)get32(h, p + 4)); break;
		case 11: { uint32_t u = get32(h, p); float f; memcpy(&f, &u, 4); sprintf(sNum, "%g", f); break; }
		default: { uint64_t u = (uint64_t)get32(h, h->bMotorola ? p : p + 4) << 32 | get32(h, h->bMotorola ? p + 4 : p); double d; memcpy(&d, &u, 8); sprintf(sNum, "%g", d); break; }
		}
		if (i > 0) pText = is3Append(pText, puLen, " ", 1);
		if (pText) pText = is3Append(pText, puLen, sNum, (uint32_t)strlen(sNum));
	}
	return pText;
}

IS3API int _IS3EXIFGetString(IS3EXIF *h, uint32_t uTag, uint32_t uFlags, char **phString, uint32_t *puLen)
{
	uint32_t i;
	*phString = NULL;
	*puLen = 0;
	if (!h) return 0;
	for (i = 0; i < h->uEntries; i++)
	{
		if (h->pEntries[i].uTag != uTag || (uFlags && !(h->pEntries[i].uSection & uFlags))) continue;
		*phString = appendValue(h, &h->pEntries[i], is3Append(NULL, puLen, "", 0), puLen);
		return *phString != NULL;
	}
	is3SetError(IS_ERR_NOEXIFSTRING);
	return 0;
}

/* One "Name: value" line per entry of the sections in uFlags, in the order read, joined by '\n'. */
IS3API int _IS3EXIFGetTagList(IS3EXIF *h, char **phString, uint32_t *puLen, uint32_t uFlags)
{
	uint32_t i, n, uLines = 0;
	char sLine[40];
	char *pText;
	*phString = NULL;
	*puLen = 0;
	if (!h) { is3SetError(IS_ERR_BADPARAM); return 0; }
	pText = is3Append(NULL, puLen, "", 0);
	for (i = 0; i < h->uEntries && pText; i++)
	{
		if (!(h->pEntries[i].uSection & uFlags)) continue;
		sprintf(sLine, "%s0x%04X: ", uLines ? "\n" : "", h->pEntries[i].uTag);
		for (n = 0; n < sizeof g_Names / sizeof g_Names[0]; n++)
			if (g_Names[n].uTag == h->pEntries[i].uTag) sprintf(sLine, "%s%s: ", uLines ? "\n" : "", g_Names[n].pName);
		uLines++;
		pText = is3Append(pText, puLen, sLine, (uint32_t)strlen(sLine));
		if (pText) pText = appendValue(h, &h->pEntries[i], pText, puLen);
		if (pText && (uFlags & BRIEF_OUTPUT_STYLE)) pText = is3Append(pText, puLen, ";", 1);
	}
	if (pText && !uLines)
	{
		free(pText);
		pText = NULL;
		is3SetError(IS_ERR_NOEXIFSTRING);
	}
	if (!pText) { *puLen = 0; return 0; }
	*phString = pText;
	return 1;
}
