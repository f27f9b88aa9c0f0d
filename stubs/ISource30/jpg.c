/* Stand-in for the native _ISource30.dll, written for this project's tests and example.
   Serves _IS3SetJPGDownsampleFactors, _IS3WriteJPG (with libjpeg) and _IS3JPGTransform
   (with libturbojpeg's tjTransform). */
#include <setjmp.h>
#include <stdio.h>
#include <stdlib.h>
#include <jpeglib.h>
#include <turbojpeg.h>
#include "is3.h"

#define JPG_PROGRESSIVE 0x1
#define JPG_GRAYSCALE_OUTPUT 0x100
#define JPG_NO_TRIM 0x200
#define JPG_PROGRESSIVE_OUTPUT 0x400

static int g_bFactors;
static int g_HFactors[3], g_VFactors[3];

/* Keeps the first three factors of each array for the JPEG writes that follow; two NULLs go back
   to the codec's default. */
IS3API void _IS3SetJPGDownsampleFactors(const uint32_t *pHFactors, const uint32_t *pVFactors)
{
	int i;
	g_bFactors = pHFactors && pVFactors;
	for (i = 0; i < 3 && g_bFactors; i++)
	{
		g_HFactors[i] = (int)pHFactors[i];
		g_VFactors[i] = (int)pVFactors[i];
	}
}

/* The blocks that one MCU of an interleaved scan holds with the kept factors. */
static int blocksInMCU(int iComponents)
{
	int i, iBlocks = 0;
	for (i = 0; i < iComponents && i < 3; i++) iBlocks += g_HFactors[i] * g_VFactors[i];
	return iBlocks;
}

typedef struct
{
	struct jpeg_error_mgr pub;
	jmp_buf jump;
} JPGError;

static void onJPGError(j_common_ptr cinfo)
{
	longjmp(((JPGError *)cinfo->err)->jump, 1);
}

/* 24-bit RGB (red first) or 8-bit gray rows of uWidth * bytes per pixel; returns the bytes written. */
IS3API uint32_t _IS3WriteJPG(IS3Dest *hDest, const unsigned char *pImg, uint32_t uWidth, uint32_t uHeight, uint32_t uQuality,
	uint32_t uBitsPerPixel, const IS3DPI *pDPI, uint32_t uFlags)
{
	struct jpeg_compress_struct cinfo;
	JPGError err;
	unsigned char *volatile pOut = NULL;
	unsigned long uOutLen = 0;
	uint32_t uWritten = 0;
	JSAMPROW pRow;
	jpeg_scan_info aScans[6];
	int i;
	if (!hDest || !pImg || !uWidth || !uHeight || (uBitsPerPixel != 24 && uBitsPerPixel != 8)) { is3SetError(IS_ERR_BADPARAM); return 0; }
	cinfo.err = jpeg_std_error(&err.pub);
	err.pub.error_exit = onJPGError;
	if (setjmp(err.jump))
	{
		jpeg_destroy_compress(&cinfo);
		free(pOut);
		is3SetError(IS_ERR_BADPARAM);
		return 0;
	}
	jpeg_create_compress(&cinfo);
	jpeg_mem_dest(&cinfo, (unsigned char **)&pOut, &uOutLen);
	cinfo.image_width = uWidth;
	cinfo.image_height = uHeight;
	cinfo.input_components = uBitsPerPixel / 8;
	cinfo.in_color_space = uBitsPerPixel == 24 ? JCS_RGB : JCS_GRAYSCALE;
	jpeg_set_defaults(&cinfo);
	jpeg_set_quality(&cinfo, (int)uQuality, TRUE);
	if (pDPI && (pDPI->uDPIUnits == DPI_PIXELS_PER_INCH || pDPI->uDPIUnits == DPI_PIXELS_PER_CM))
	{
		cinfo.density_unit = pDPI->uDPIUnits == DPI_PIXELS_PER_INCH ? 1 : 2;
		cinfo.X_density = (UINT16)pDPI->uDPIx;
		cinfo.Y_density = (UINT16)pDPI->uDPIy;
	}
	if (uFlags & JPG_PROGRESSIVE) jpeg_simple_progression(&cinfo);
	for (i = 0; i < cinfo.num_components && g_bFactors; i++)
	{
		cinfo.comp_info[i].h_samp_factor = g_HFactors[i];
		cinfo.comp_info[i].v_samp_factor = g_VFactors[i];
	}
	if (g_bFactors && blocksInMCU(cinfo.num_components) > C_MAX_BLOCKS_IN_MCU)
	{
		/* Factors whose blocks pass the codec's limit for one interleaved scan get one scan per
		   component (a DC and an AC scan each when progressive). */
		cinfo.scan_info = aScans;
		cinfo.num_scans = 0;
		for (i = 0; i < cinfo.num_components; i++)
		{
			aScans[cinfo.num_scans++] = (jpeg_scan_info){1, {i}, 0, (uFlags & JPG_PROGRESSIVE) ? 0 : 63, 0, 0};
			if (uFlags & JPG_PROGRESSIVE) aScans[cinfo.num_scans++] = (jpeg_scan_info){1, {i}, 1, 63, 0, 0};
		}
	}
	jpeg_start_compress(&cinfo, TRUE);
	while (cinfo.next_scanline < cinfo.image_height)
	{
		pRow = (JSAMPROW)(pImg + (size_t)cinfo.next_scanline * uWidth * cinfo.input_components);
		jpeg_write_scanlines(&cinfo, &pRow, 1);
	}
	jpeg_finish_compress(&cinfo);
	jpeg_destroy_compress(&cinfo);
	if (is3DestWrite(hDest, pOut, (uint32_t)uOutLen)) uWritten = (uint32_t)uOutLen;
	free(pOut);
	return uWritten;
}

/* The lossless transform of the source JPEG into the destination. */
IS3API int _IS3JPGTransform(IS3Source *hSource, IS3Dest *hDest, uint32_t uFlags)
{
	/* Util.enumJPGTransform 0 to 7; its 3 is transverse and its 4 transpose. */
	static const int aOps[8] = {TJXOP_NONE, TJXOP_HFLIP, TJXOP_VFLIP, TJXOP_TRANSVERSE, TJXOP_TRANSPOSE, TJXOP_ROT90, TJXOP_ROT180, TJXOP_ROT270};
	tjtransform xform = {0};
	tjhandle hTJ;
	unsigned char *pOut = NULL;
	unsigned long uOutLen = 0;
	int bOK;
	if (!hSource || !hDest || (uFlags & 0xFF) > 7) { is3SetError(IS_ERR_BADPARAM); return 0; }
	if (hSource->uLen < 2 || hSource->pData[0] != 0xFF || hSource->pData[1] != 0xD8) { is3SetError(IS_ERR_INVALIDJPG); return 0; }
	if (!(hTJ = tjInitTransform())) { is3SetError(IS_ERR_MEM); return 0; }
	xform.op = aOps[uFlags & 0xFF];
	if (uFlags & JPG_GRAYSCALE_OUTPUT) xform.options |= TJXOPT_GRAY;
	if (uFlags & JPG_PROGRESSIVE_OUTPUT) xform.options |= TJXOPT_PROGRESSIVE;
	if (!(uFlags & JPG_NO_TRIM)) xform.options |= TJXOPT_TRIM;
	bOK = tjTransform(hTJ, hSource->pData, hSource->uLen, 1, &pOut, &uOutLen, &xform, 0) == 0;
	if (!bOK) is3SetError(IS_ERR_INVALIDJPG);
	else bOK = is3DestWrite(hDest, pOut, (uint32_t)uOutLen);
	tjFree(pOut);
	tjDestroy(hTJ);
	return bOK;
}
