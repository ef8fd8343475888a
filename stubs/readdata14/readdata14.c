/* Stand-in for MICAPS's native diamond 14 reader readdata14.dll (ReadMicapsData14), built as
 * libreaddata14.so. It parses a diamond 14 text file into the float blocks that
 * C_Diamond14.ReadMicaps14 consumes (layouts in shared/formats.md); a missing or empty section gives
 * a null block. Texts are handed on in the file's bytes. Memory is never released, as with the
 * original. This program writes a trough both in LINES_SYMBOL and in WithProp_LINESYMBOLS, and a text
 * both in SYMBOLS and in NOTES_SYMBOL: such a repeat is read once, from the section with properties. */
#include <ctype.h>
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct {
    float *sympp;
    int *slen;
    char *strsym;
} SymbolText;

typedef struct { float *v; int n, cap; } fvec;
typedef struct { int *v; int n, cap; } ivec;
typedef struct { char *v; int n, cap; } cbuf;

static void fpush(fvec *f, float x)
{
    if (f->n == f->cap) { f->cap = f->cap ? f->cap * 2 : 64; f->v = realloc(f->v, f->cap * sizeof(float)); }
    f->v[f->n++] = x;
}

static void ipush(ivec *f, int x)
{
    if (f->n == f->cap) { f->cap = f->cap ? f->cap * 2 : 16; f->v = realloc(f->v, f->cap * sizeof(int)); }
    f->v[f->n++] = x;
}

static void cappend(cbuf *b, const char *s, int len)
{
    if (b->n + len + 2 > b->cap) { b->cap = (b->n + len + 2) * 2; b->v = realloc(b->v, b->cap); }
    memcpy(b->v + b->n, s, len);
    b->n += len;
    b->v[b->n] = 0;
}

/* a string of texts joined by '#' */
static void cjoin(cbuf *b, const char *s, int len)
{
    if (b->n > 0) cappend(b, "#", 1);
    cappend(b, s, len);
}

static char *cfinish(cbuf *b)
{
    if (!b->v) cappend(b, "", 0);
    return b->v;
}

/* the file and a reading position */
static char *buf;
static long size, pos;

static int next_token(char **start, int *len)
{
    while (pos < size && isspace((unsigned char)buf[pos])) pos++;
    if (pos >= size) return 0;
    *start = buf + pos;
    while (pos < size && !isspace((unsigned char)buf[pos])) pos++;
    *len = (int)(buf + pos - *start);
    return 1;
}

static float num(void)
{
    char *s, tmp[64];
    int len;
    if (!next_token(&s, &len)) return 0;
    if (len > 63) len = 63;
    memcpy(tmp, s, len);
    tmp[len] = 0;
    return (float)strtod(tmp, NULL);
}

/* the rest of the current line, without the blanks around it */
static void rest_of_line(char **start, int *len)
{
    while (pos < size && (buf[pos] == ' ' || buf[pos] == '\t')) pos++;
    *start = buf + pos;
    while (pos < size && buf[pos] != '\n' && buf[pos] != '\r') pos++;
    *len = (int)(buf + pos - *start);
    while (*len > 0 && isspace((unsigned char)(*start)[*len - 1])) (*len)--;
}

/* the next n bytes, after the blanks that follow the previous token */
static void bytes(int n, char **start)
{
    while (pos < size && isspace((unsigned char)buf[pos])) pos++;
    if (pos + n > size) n = (int)(size - pos);
    *start = buf + pos;
    pos += n;
}

static void points(fvec *f, int n)
{
    for (int i = 0; i < n; i++) {
        fpush(f, num());
        fpush(f, num());
        num();
    }
}

static int is_wind(int code)
{
    static const int winds[] = { 39, 40, 36, 33, 41, 34, 35, 101, 102, 103, 104 };
    for (unsigned i = 0; i < sizeof winds / sizeof winds[0]; i++)
        if (winds[i] == code) return 1;
    return 0;
}

/* a block: its count first, then its records */
static float *block(int count, fvec *records)
{
    if (count == 0) return NULL;
    float *b = malloc((records->n + 1) * sizeof(float));
    b[0] = (float)count;
    if (records->n) memcpy(b + 1, records->v, records->n * sizeof(float));
    return b;
}

/* same code and the same points: records start with points, code */
static int same_line(const float *a, const float *b, int a_xy, int b_xy)
{
    if (a[0] != b[0] || a[1] != b[1]) return 0;
    for (int i = 0; i < 2 * (int)a[0]; i++)
        if (fabsf(a[a_xy + i] - b[b_xy + i]) > 1e-4f) return 0;
    return 1;
}

float *ReadMicapsData14(const char *filename, float **linesympt, float **closeconline, SymbolText *sobj,
                        float **region, float **fillarea, SymbolText *snobj, SymbolText *strwithprop)
{
    fvec lines = {0}, lsym = {0}, closed = {0}, regions = {0}, syms = {0}, wreg = {0}, fill = {0}, notes = {0}, wprop = {0};
    ivec lsym_off = {0}, syms_off = {0}, sym_len = {0}, sym_txt = {0}, wprop_off = {0}, note_len = {0}, wprop_len = {0};
    cbuf note_str = {0}, wprop_str = {0}, sym_all = {0};
    int nlines = 0, nclosed = 0, nwreg = 0, nfill = 0, nnotes = 0, nwprop = 0;
    char *s;
    int len;

    *linesympt = *closeconline = *region = *fillarea = NULL;
    memset(sobj, 0, sizeof *sobj);
    memset(snobj, 0, sizeof *snobj);
    memset(strwithprop, 0, sizeof *strwithprop);

    FILE *fp = fopen(filename, "rb");
    if (!fp) return NULL;
    fseek(fp, 0, SEEK_END);
    size = ftell(fp);
    fseek(fp, 0, SEEK_SET);
    buf = malloc(size + 1);
    size = (long)fread(buf, 1, size, fp);
    buf[size] = 0;
    fclose(fp);
    pos = size >= 3 && memcmp(buf, "\xEF\xBB\xBF", 3) == 0 ? 3 : 0;

    while (next_token(&s, &len)) {
#define IS(name) (len == (int)strlen(name) && strncasecmp(s, name, len) == 0)
        if (IS("LINES:")) {
            int n = (int)num();
            for (int i = 0; i < n; i++) {
                float width = num();
                int np = (int)num();
                fpush(&lines, (float)np);
                fpush(&lines, width);
                points(&lines, np);
                fpush(&lines, num());
                int nl = (int)num();
                fpush(&lines, (float)nl);
                points(&lines, nl);
                nlines++;
            }
        } else if (IS("LINES_SYMBOL:")) {
            int n = (int)num();
            for (int i = 0; i < n; i++) {
                float code = num(), width = num();
                int np = (int)num();
                ipush(&lsym_off, lsym.n);
                fpush(&lsym, (float)np);
                fpush(&lsym, code);
                fpush(&lsym, width);
                points(&lsym, np);
                fvec label = {0};
                next_token(&s, &len);
                points(&label, (int)num()); /* the label is not handed on */
                free(label.v);
            }
        } else if (IS("SYMBOLS:")) {
            int n = (int)num();
            for (int i = 0; i < n; i++) {
                int code = (int)num();
                float x = num(), y = num(), z = num(), v = 0;
                int tl = 0;
                if (code == 48 || code == 49) {
                    rest_of_line(&s, &tl);
                    ipush(&sym_txt, sym_all.n);
                    cappend(&sym_all, s, tl);
                    sym_all.n++; /* keeps the terminating 0 */
                } else {
                    v = num();
                    ipush(&sym_txt, -1);
                }
                ipush(&syms_off, syms.n);
                ipush(&sym_len, tl);
                fpush(&syms, z);
                fpush(&syms, (float)code);
                fpush(&syms, x);
                fpush(&syms, y);
                fpush(&syms, is_wind(code) ? 270 - v * 180 / 3.1416f : v);
                fpush(&syms, z);
            }
        } else if (IS("CLOSED_CONTOURS:")) {
            int n = (int)num();
            for (int i = 0; i < n; i++) {
                float width = num();
                int np = (int)num();
                int at = closed.n;
                fpush(&closed, (float)np);
                fpush(&closed, width);
                fpush(&closed, 0); /* fill allowed, set below */
                fpush(&closed, 0); /* colour id */
                points(&closed, np);
                float value = num();
                closed.v[at + 2] = value < 3100000 ? 1 : 0;
                fpush(&closed, value);
                int nl = (int)num();
                fpush(&closed, (float)nl);
                points(&closed, nl);
                if (value < 3100000) {
                    int k = 0;
                    while (k < regions.n && regions.v[k] < value) k++;
                    if (k == regions.n || regions.v[k] != value) {
                        fpush(&regions, 0);
                        memmove(regions.v + k + 1, regions.v + k, (regions.n - k - 1) * sizeof(float));
                        regions.v[k] = value;
                    }
                }
                nclosed++;
            }
        } else if (IS("WEATHER_REGION:")) {
            int n = (int)num();
            for (int i = 0; i < n; i++) {
                float code = num();
                int np = (int)num();
                fpush(&wreg, (float)np);
                fpush(&wreg, code);
                points(&wreg, np);
                nwreg++;
            }
        } else if (IS("FILLAREA:")) {
            int n = (int)num();
            for (int i = 0; i < n; i++) {
                float code = num();
                int np = (int)num();
                fpush(&fill, (float)np);
                fpush(&fill, code);
                points(&fill, np);
                fpush(&fill, num());
                for (int c = 0; c < 12; c++) fpush(&fill, num()); /* 3 colours, r g b a each */
                fpush(&fill, num());
                fpush(&fill, num());
                fpush(&fill, num());
                nfill++;
            }
        } else if (IS("NOTES_SYMBOL:")) {
            int n = (int)num();
            for (int i = 0; i < n; i++) {
                float code = num(), x = num(), y = num(), z = num();
                int tl = (int)num();
                char *text;
                bytes(tl, &text);
                float angle = num();
                int fl = (int)num();
                char *font;
                bytes(fl, &font);
                fpush(&notes, z);
                fpush(&notes, code);
                fpush(&notes, x);
                fpush(&notes, y);
                fpush(&notes, angle);
                for (int k = 0; k < 6; k++) fpush(&notes, num()); /* size, style, 4 colour numbers */
                ipush(&note_len, tl);
                ipush(&note_len, tl ? fl : 0);
                if (tl) {
                    cjoin(&note_str, text, tl);
                    cjoin(&note_str, font, fl);
                }
                nnotes++;
            }
        } else if (IS("WithProp_LINESYMBOLS:")) {
            int n = (int)num();
            for (int i = 0; i < n; i++) {
                float code = num(), width = num(), r = num(), g = num(), b = num(), type = num(), shadow = num();
                int np = (int)num();
                ipush(&wprop_off, wprop.n);
                fpush(&wprop, (float)np);
                fpush(&wprop, code);
                fpush(&wprop, width);
                fpush(&wprop, type);
                fpush(&wprop, 255);
                fpush(&wprop, r);
                fpush(&wprop, g);
                fpush(&wprop, b);
                fpush(&wprop, shadow);
                points(&wprop, np);
                char *label;
                int ll;
                next_token(&label, &ll);
                int nl = (int)num();
                fpush(&wprop, (float)nl);
                points(&wprop, nl);
                ipush(&wprop_len, nl ? ll : 0);
                if (nl) cjoin(&wprop_str, label, ll);
                nwprop++;
            }
        }
#undef IS
    }

    /* LINES_SYMBOL records that WithProp_LINESYMBOLS repeats are left out */
    fvec lsym_kept = {0};
    int nlsym = 0;
    for (int i = 0; i < lsym_off.n; i++) {
        float *a = lsym.v + lsym_off.v[i];
        int dup = 0;
        for (int j = 0; j < wprop_off.n && !dup; j++)
            dup = same_line(a, wprop.v + wprop_off.v[j], 3, 9);
        if (dup) continue;
        for (int k = 0; k < 3 + 2 * (int)a[0]; k++) fpush(&lsym_kept, a[k]);
        nlsym++;
    }

    /* texts of SYMBOLS that NOTES_SYMBOL repeats are left out; blanks were written as byte 1 */
    fvec syms_kept = {0};
    ivec slen_kept = {0};
    cbuf sym_str = {0};
    int nsyms = 0;
    for (int i = 0; i < syms_off.n; i++) {
        int tl = sym_len.v[i];
        char *text = sym_txt.v[i] >= 0 ? sym_all.v + sym_txt.v[i] : NULL;
        if (text) {
            int dup = 0;
            for (int k = 0; k < tl; k++) if (text[k] == 1) text[k] = ' ';
            const char *p = note_str.v;
            for (int j = 0; j < nnotes && p && !dup; j++) {
                int nl = note_len.v[2 * j], fl = note_len.v[2 * j + 1];
                if (!nl) continue;
                dup = nl == tl && memcmp(p, text, tl) == 0;
                p += nl + 1 + fl + 1;
            }
            if (dup) continue;
            if (tl) cjoin(&sym_str, text, tl);
        }
        for (int k = 0; k < 6; k++) fpush(&syms_kept, syms.v[syms_off.v[i] + k]);
        ipush(&slen_kept, tl);
        nsyms++;
    }

    *linesympt = block(nlsym, &lsym_kept);
    if (nclosed) {
        /* count, fill order (ascending), the contours, then the region values */
        float *b = malloc((closed.n + 3 + regions.n) * sizeof(float));
        b[0] = (float)nclosed;
        b[1] = 0;
        memcpy(b + 2, closed.v, closed.n * sizeof(float));
        b[2 + closed.n] = (float)regions.n;
        if (regions.n) memcpy(b + 3 + closed.n, regions.v, regions.n * sizeof(float));
        *closeconline = b;
    }
    *region = block(nwreg, &wreg);
    *fillarea = block(nfill, &fill);
    if (nsyms) {
        sobj->sympp = block(nsyms, &syms_kept);
        sobj->slen = slen_kept.v;
        sobj->strsym = cfinish(&sym_str);
    }
    if (nnotes) {
        snobj->sympp = block(nnotes, &notes);
        snobj->slen = note_len.v;
        snobj->strsym = cfinish(&note_str);
    }
    if (nwprop) {
        strwithprop->sympp = block(nwprop, &wprop);
        strwithprop->slen = wprop_len.v;
        strwithprop->strsym = cfinish(&wprop_str);
    }
    return block(nlines, &lines);
}
