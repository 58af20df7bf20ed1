/*
 * Stand-in for Windows' rich edit page formatting (a renderer, not rebuilt here).
 * On Mono, stubs/Sage.UI.CommonDialogs.dll.config maps RichTextBoxWithPrint2's
 * USER32.dll SendMessage to this library. For EM_FORMATRANGE it reads the FORMATRANGE
 * and answers the index of the first character of chrg that does not fit in rc,
 * counting one fixed cell of 120 by 240 twips (1/12 by 1/6 inch) per character,
 * never past cpMax. It draws nothing. Every other message answers 0.
 */
#include <stdint.h>

#define WM_USER        0x0400
#define EM_FORMATRANGE (WM_USER + 57)
#define CELL_WIDTH     120
#define CELL_HEIGHT    240

typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct { int32_t cpMin, cpMax; } CHARRANGE;
typedef struct { void *hdc; void *hdcTarget; RECT rc; RECT rcPage; CHARRANGE chrg; } FORMATRANGE;

intptr_t SendMessage(void *hwnd, int32_t msg, intptr_t wparam, intptr_t lparam)
{
	const FORMATRANGE *range = (const FORMATRANGE *)lparam;
	int64_t columns, rows, end;

	(void)hwnd;
	(void)wparam;
	if (msg != EM_FORMATRANGE || range == 0)
		return 0;

	columns = (range->rc.right - range->rc.left) / CELL_WIDTH;
	rows = (range->rc.bottom - range->rc.top) / CELL_HEIGHT;
	end = (int64_t)range->chrg.cpMin + columns * rows;
	return end < range->chrg.cpMax ? (intptr_t)end : range->chrg.cpMax;
}
