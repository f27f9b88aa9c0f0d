/* Stand-in for the native _ISource30.dll, written for this project's tests and example:
   the declarations that its C files share. */
#ifndef IS3_STUB_H
#define IS3_STUB_H

#include <stdint.h>
#include <stdio.h>

/* Marks the members that the library exports; the build hides everything else. */
#define IS3API __attribute__((visibility("default")))

/* Error codes, numbered as ISource.enumISErr. */
enum
{
	IS_ERR_TRIALVERSION = -1,
	IS_ERR_MEM = 1,
	IS_ERR_FILEOPEN = 2,
	IS_ERR_FILEWRITE = 4,
	IS_ERR_BADPARAM = 5,
	IS_ERR_INVALIDJPG = 9,
	IS_ERR_PNGCREATE = 16,
	IS_ERR_BUFTOOSMALL = 30,
	IS_ERR_PAXPWD = 43,
	IS_ERR_INVALIDEXIF = 56,
	IS_ERR_NOEXIFSTRING = 57,
	IS_ERR_INVALIDIPTC = 58,
	IS_ERR_NOIPTCTAG = 59
};

/* A source holds its whole input; a file source owns its copy. */
typedef struct
{
	const unsigned char *pData;
	uint32_t uLen;
	unsigned char *pOwned;
} IS3Source;

/* A destination writes to a file or to the caller's buffer and counts the bytes written. */
typedef struct
{
	FILE *pFile;
	unsigned char *pBuf;
	uint32_t uBufLen;
	uint32_t uWritten;
} IS3Dest;

/* DPIStruct; uDPIUnits as enumDPIUnits. */
typedef struct
{
	uint32_t uDPIx, uDPIy, uDPIUnits;
} IS3DPI;
enum { DPI_NO_UNITS = 1, DPI_PIXELS_PER_INCH = 2, DPI_PIXELS_PER_CM = 3 };

void is3SetError(int iErr);
int is3DestWrite(IS3Dest *hDest, const void *pData, uint32_t uLen);
const unsigned char *is3FindJPGSegment(const IS3Source *hSource, int iMarker, const char *pID, uint32_t uIDLen, uint32_t *puLen);
char *is3Append(char *pText, uint32_t *puLen, const void *pData, uint32_t uDataLen);

#endif
