/*
 * Stand-in for the Windows DLLs the code P/Invokes (user32, gdi32, kernel32, hhctrl.ocx), so that it runs
 * under Mono as written: each export has the imported signature and does the plainest thing (nothing, and
 * answers 0 / FALSE / NULL), or gives a trivial real answer. Mapped by the dllmap lines in App.config.
 * Built by TelviniaTE.csproj (target BuildNative): gcc -shared -fPIC ...
 */
#include <stdint.h>
#include <sys/syscall.h>
#include <unistd.h>

typedef int BOOL;

/* user32: caret (User32Wrappers): the one caret of the process, not drawn; its position is kept
   for GetCaretPos, which the text box reads to move the caret between lines */
static int caret_made, caret_x, caret_y;
BOOL CreateCaret(void *hWnd, int hBitmap, int nWidth, int nHeight) { caret_made = 1; caret_x = caret_y = 0; return 1; }
BOOL SetCaretPos(int x, int y) { if (!caret_made) return 0; caret_x = x; caret_y = y; return 1; }
BOOL GetCaretPos(int *point) { if (!caret_made) return 0; point[0] = caret_x; point[1] = caret_y; return 1; }
BOOL DestroyCaret(void) { BOOL was = caret_made; caret_made = 0; return was; }
BOOL ShowCaret(void *hWnd) { return 0; }
BOOL HideCaret(void *hWnd) { return 0; }
BOOL SetCaretBlinkTime(uint32_t msecs) { return 0; }
uint32_t GetCaretBlinkTime(void) { return 530; } /* the Windows default */

/* user32: windows and messages (Win32Helpers, EXTWfSd), regions (GDIWrappers), icons (WinDialogTE, ExFileDialog) */
void *FindWindowEx(void *hwndParent, void *hwndChildAfter, const char *lpszClass, const char *lpszWindow) { return 0; }
intptr_t SendMessage(void *hWnd, uint32_t msg, intptr_t wParam, intptr_t lParam) { return 0; }
BOOL PostMessage(void *hWnd, uint32_t msg, intptr_t wParam, intptr_t lParam) { return 0; }
short GetKeyState(int vKey) { return 0; } /* no key down, no toggle */
BOOL LockWindowUpdate(void *hWndLock) { return 0; }
BOOL InvertRgn(void *hdc, void *hrgn) { return 0; }
BOOL InvertRect(void *hdc, void *rect) { return 0; }
BOOL DestroyIcon(void *hIcon) { return 0; } /* WinDialogTE, ExFileDialog: the HICON of Bitmap.GetHicon is libgdiplus's, left to it */

/* kernel32 (Win32Helpers) */
int GetCurrentThreadId(void) { return (int)syscall(SYS_gettid); }

/* gdi32 (GDIWrappers, Rtf's Pict) */
int SetBkMode(void *hdc, int mode) { return 0; }
void *SelectObject(void *hdc, void *hgdiObj) { return 0; }
BOOL DeleteObject(void *hObject) { return 0; }
int SetTextColor(void *hdc, int color) { return 0; }
int SetBkColor(void *hdc, int color) { return 0; }
int GetTextExtentPoint32W(void *hdc, const void *str, int len, void *size) { return 0; }
int GetTextExtentExPointW(void *hdc, const void *str, int len, int nmax, void *fit, int *pdx, void *size) { return 0; }
int ExtTextOutW(void *hdc, int x, int y, uint32_t options, void *clip, const void *str, int len, void *spacings) { return 0; }
uint32_t SetTextAlign(void *hdc, uint32_t align) { return 0; }
int GetDeviceCaps(void *hdc, int index) { return 0; }
BOOL GetTextMetricsW(void *hdc, void *lptm) { return 0; }
int SetMapMode(void *hdc, int mode) { return 0; }
BOOL SetWorldTransform(void *hdc, const void *form) { return 0; }
BOOL GetWorldTransform(void *hdc, void *form) { return 0; }
uint32_t GetEnhMetaFileBits(int hemf, int cbBuffer, unsigned char *lpbBuffer) { return 0; }

/* hhctrl.ocx (frmMain, EntryPoint HtmlHelpW): no help viewer */
void *HtmlHelpW(void *hwnd, const uint16_t *file, uint32_t cmd, uintptr_t data) { return 0; }
