/* Stand-in for the native _ISource30.dll, written for this project's tests and example.
   Serves _IS3AddPNGOutputText, _IS3ClearPNGOutputText and _IS3WritePNG, with libpng. */
#include <stdlib.h>
#include <string.h>
#include <png.h>
#include "is3.h"

#define PNG_INTERLACED 0x1

typedef struct
{
	char *pKey, *pText;
	int bCompress;
} PNGText;

static PNGText *g_pTexts;
static uint32_t g_uTexts;

IS3API int _IS3AddPNGOutputText(const char *pText, const char *pKey, uint32_t uCompress)
{
	PNGText *pNew;
	if (!pText || !pKey || !*pKey) { is3SetError(IS_ERR_BADPARAM); return 0; }
	if (!(pNew = realloc(g_pTexts, (g_uTexts + 1) * sizeof *pNew))) { is3SetError(IS_ERR_MEM); return 0; }
	g_pTexts = pNew;
	pNew[g_uTexts].pKey = strdup(pKey);
	pNew[g_uTexts].pText = strdup(pText);
	pNew[g_uTexts].bCompress = uCompress != 0;
	if (!pNew[g_uTexts].pKey || !pNew[g_uTexts].pText)
	{
		free(pNew[g_uTexts].pKey);
		free(pNew[g_uTexts].pText);
		is3SetError(IS_ERR_MEM);
		return 0;
	}
	g_uTexts++;
	return 1;
}

IS3API int _IS3ClearPNGOutputText(void)
{
	uint32_t i;
	for (i = 0; i < g_uTexts; i++)
	{
		free(g_pTexts[i].pKey);
		free(g_pTexts[i].pText);
	}
	free(g_pTexts);
	g_pTexts = NULL;
	g_uTexts = 0;
	return 1;
}

typedef struct
{
	IS3Dest *hDest;
	int bWriteFailed;
} PNGWriter;

static void onPNGWrite(png_structp png, png_bytep pData, png_size_t uLen)
{
	PNGWriter *pWriter = png_get_io_ptr(png);
	if (!is3DestWrite(pWriter->hDest, pData, (uint32_t)uLen))
	{
		pWriter->bWriteFailed = 1;
		png_error(png, "write failed");
	}
}

static void onPNGFlush(png_structp png)
{
	(void)png;
}

/* Rows of uWidthBytes; Gray, RGB, ColorMapped, GrayAlpha and RGBA at 8 bits, Gray and
   ColorMapped also at 1 bit. Returns the bytes written. */
IS3API uint32_t _IS3WritePNG(IS3Dest *hDest, const unsigned char *pImg, uint32_t uWidth, uint32_t uHeight, uint32_t uWidthBytes,
	uint32_t uBitDepth, uint32_t uColors, const unsigned char *pPal, uint32_t uColorType, double fGammaVal, const IS3DPI *pDPI, uint32_t uFlags)
{
	PNGWriter writer = {hDest, 0};
	png_structp png;
	png_infop info = NULL;
	png_color aPal[256];
	png_text *volatile pTexts = NULL;
	png_bytep *volatile pRows = NULL;
	uint32_t uStart, i;
	int bTypeOK = uColorType == PNG_COLOR_TYPE_GRAY || uColorType == PNG_COLOR_TYPE_PALETTE
		|| (uBitDepth == 8 && (uColorType == PNG_COLOR_TYPE_RGB || uColorType == PNG_COLOR_TYPE_GRAY_ALPHA || uColorType == PNG_COLOR_TYPE_RGB_ALPHA));
	if (!hDest || !pImg || !uWidth || !uHeight || (uBitDepth != 1 && uBitDepth != 8) || !bTypeOK
		|| (uColorType == PNG_COLOR_TYPE_PALETTE && (!pPal || !uColors || uColors > (1u << uBitDepth))))
	{
		is3SetError(IS_ERR_BADPARAM);
		return 0;
	}
	uStart = hDest->uWritten;
	if (!(png = png_create_write_struct(PNG_LIBPNG_VER_STRING, NULL, NULL, NULL)) || !(info = png_create_info_struct(png))
		|| !(pRows = malloc(uHeight * sizeof *pRows)) || !(pTexts = calloc(g_uTexts + 1, sizeof *pTexts)))
	{
		png_destroy_write_struct(&png, &info);
		free(pRows);
		is3SetError(IS_ERR_MEM);
		return 0;
	}
	if (setjmp(png_jmpbuf(png)))
	{
		png_destroy_write_struct(&png, &info);
		free(pRows);
		free(pTexts);
		if (!writer.bWriteFailed) is3SetError(IS_ERR_PNGCREATE);
		return 0;
	}
	png_set_write_fn(png, &writer, onPNGWrite, onPNGFlush);
	png_set_IHDR(png, info, uWidth, uHeight, (int)uBitDepth, (int)uColorType,
		(uFlags & PNG_INTERLACED) ? PNG_INTERLACE_ADAM7 : PNG_INTERLACE_NONE, PNG_COMPRESSION_TYPE_DEFAULT, PNG_FILTER_TYPE_DEFAULT);
	if (uColorType == PNG_COLOR_TYPE_PALETTE)
	{
		/* RGBQUAD entries: blue, green, red, reserved. */
		for (i = 0; i < uColors; i++)
		{
			aPal[i].red = pPal[4 * i + 2];
			aPal[i].green = pPal[4 * i + 1];
			aPal[i].blue = pPal[4 * i];
		}
		png_set_PLTE(png, info, aPal, (int)uColors);
	}
	if (fGammaVal > 0) png_set_gAMA(png, info, fGammaVal);
	if (pDPI && pDPI->uDPIx && pDPI->uDPIy)
	{
		double fScale = pDPI->uDPIUnits == DPI_PIXELS_PER_INCH ? 10000.0 / 254 : pDPI->uDPIUnits == DPI_PIXELS_PER_CM ? 100 : 1;
		png_set_pHYs(png, info, (png_uint_32)(pDPI->uDPIx * fScale + 0.5), (png_uint_32)(pDPI->uDPIy * fScale + 0.5),
			fScale == 1 ? PNG_RESOLUTION_UNKNOWN : PNG_RESOLUTION_METER);
	}
	for (i = 0; i < g_uTexts; i++)
	{
		pTexts[i].compression = g_pTexts[i].bCompress ? PNG_TEXT_COMPRESSION_zTXt : PNG_TEXT_COMPRESSION_NONE;
		pTexts[i].key = g_pTexts[i].pKey;
		pTexts[i].text = g_pTexts[i].pText;
	}
	if (g_uTexts) png_set_text(png, info, pTexts, (int)g_uTexts);
	for (i = 0; i < uHeight; i++) pRows[i] = (png_bytep)pImg + (size_t)i * uWidthBytes;
	png_set_rows(png, info, pRows);
	png_write_png(png, info, PNG_TRANSFORM_IDENTITY, NULL);
	png_destroy_write_struct(&png, &info);
	free(pRows);
	free(pTexts);
	return hDest->uWritten - uStart;
}
