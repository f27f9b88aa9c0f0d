/* Stand-in for the native _ISource30.dll, written for this project's tests and example.
   Serves _IS3Deinterlace: Duplicate, Interpolate and Merge, in place. */
#include <string.h>
#include "is3.h"

#define RETAIN_ODD_LINES 4

/* Sets each byte of pOut to the average of pA and pB, rounded up. */
static void average(unsigned char *pOut, const unsigned char *pA, const unsigned char *pB, uint32_t uBytes)
{
	uint32_t i;
	for (i = 0; i < uBytes; i++) pOut[i] = (unsigned char)((pA[i] + pB[i] + 1) / 2);
}

IS3API int _IS3Deinterlace(unsigned char *pImage, uint32_t uWidth, uint32_t uHeight, uint32_t uBytesPerPixel, uint32_t uRowStride, uint32_t uFlags)
{
	uint32_t uMethod = uFlags & 3, uBytes = uWidth * uBytesPerPixel, y;
	if (!pImage || uMethod == 3 || !uWidth || !uHeight || !uBytesPerPixel) { is3SetError(IS_ERR_BADPARAM); return 0; }
	if (uMethod == 2)
	{
		/* Merge: each pair of lines becomes their average, whichever filter flags & 12 names. */
		for (y = 0; y + 1 < uHeight; y += 2)
		{
			average(pImage + y * uRowStride, pImage + y * uRowStride, pImage + (y + 1) * uRowStride, uBytes);
			memcpy(pImage + (y + 1) * uRowStride, pImage + y * uRowStride, uBytes);
		}
		return 1;
	}
	/* Duplicate copies the kept line above (below at the top edge); Interpolate averages the
	   kept lines above and below, or copies the one kept neighbour at an edge. */
	for (y = (uFlags & RETAIN_ODD_LINES) ? 0 : 1; y < uHeight; y += 2)
	{
		unsigned char *pRow = pImage + y * uRowStride;
		int bAbove = y > 0, bBelow = y + 1 < uHeight;
		if (uMethod == 1 && bAbove && bBelow) average(pRow, pRow - uRowStride, pRow + uRowStride, uBytes);
		else if (bAbove) memcpy(pRow, pRow - uRowStride, uBytes);
		else if (bBelow) memcpy(pRow, pRow + uRowStride, uBytes);
	}
	return 1;
}
