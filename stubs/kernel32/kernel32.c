/* Stand-in for kernel32's GetPrivateProfileString / WritePrivateProfileString on Linux (INI files, UTF-8 text). */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* Windows paths use '\' as separator; the rest of the path is kept as given. */
static char *yol_cevir(const char *yol)
{
    char *p = strdup(yol);
    for (char *c = p; *c; c++)
        if (*c == '\\')
            *c = '/';
    return p;
}

/* Whole file as a NUL-terminated buffer; an empty buffer when the file does not exist. */
static char *dosya_oku(const char *yol, size_t *uzunluk)
{
    char *buf = NULL;
    size_t n = 0;
    FILE *f = fopen(yol, "rb");
    if (f) {
        char parca[4096];
        size_t r;
        while ((r = fread(parca, 1, sizeof parca, f)) > 0) {
            buf = realloc(buf, n + r + 1);
            memcpy(buf + n, parca, r);
            n += r;
        }
        fclose(f);
    }
    if (!buf)
        buf = malloc(1);
    buf[n] = 0;
    *uzunluk = n;
    return buf;
}

static void kirp(const char **b, const char **e)
{
    while (*b < *e && isspace((unsigned char)**b))
        (*b)++;
    while (*e > *b && isspace((unsigned char)(*e)[-1]))
        (*e)--;
}

/* Case-insensitive comparison of [b, e) with the trimmed text s, as Windows matches names. */
static int ayni(const char *b, const char *e, const char *s)
{
    const char *sb = s, *se = s + strlen(s);
    kirp(&sb, &se);
    return (size_t)(e - b) == (size_t)(se - sb) && strncasecmp(b, sb, e - b) == 0;
}

/* Where a section and a key lie in the buffer (offsets; -1 when not found). */
typedef struct {
    long bolum_bas, bolum_son;   /* section header line start .. start of the next section */
    long ekleme;                 /* end of the section's last non-blank line */
    long anahtar_bas, anahtar_son; /* the key's whole line, newline included */
    const char *deger_b, *deger_e; /* the key's value, trimmed */
} Konum;

static void bul(const char *buf, size_t n, const char *bolum, const char *anahtar, Konum *k)
{
    int icinde = 0;
    k->bolum_bas = k->bolum_son = k->ekleme = k->anahtar_bas = k->anahtar_son = -1;
    for (size_t i = 0; i < n;) {
        const char *b = buf + i, *e = memchr(b, '\n', n - i);
        size_t sonraki = e ? (size_t)(e - buf) + 1 : n;
        if (!e)
            e = buf + n;
        const char *tb = b, *te = e;
        kirp(&tb, &te);
        if (tb < te && *tb == '[') {
            const char *kapa = memchr(tb, ']', te - tb);
            if (icinde) {
                k->bolum_son = i;
                return;
            }
            if (kapa) {
                const char *ab = tb + 1, *ae = kapa;
                kirp(&ab, &ae);
                if (ayni(ab, ae, bolum)) {
                    icinde = 1;
                    k->bolum_bas = i;
                    k->ekleme = sonraki;
                }
            }
        } else if (icinde && tb < te) {
            k->ekleme = sonraki;
            const char *esit = memchr(tb, '=', te - tb);
            if (esit && anahtar && k->anahtar_bas < 0) {
                const char *ab = tb, *ae = esit;
                kirp(&ab, &ae);
                if (ayni(ab, ae, anahtar)) {
                    k->anahtar_bas = i;
                    k->anahtar_son = sonraki;
                    k->deger_b = esit + 1;
                    k->deger_e = te;
                    kirp(&k->deger_b, &k->deger_e);
                }
            }
        }
        i = sonraki;
    }
    if (icinde)
        k->bolum_son = n;
}

/* Copies the value of [section] key=, or the default when the file, section or key is missing.
   A value in matching quotes loses them; at most size-1 bytes are copied and NUL-terminated.
   Returns the number of bytes copied. Listing names (a NULL section or key) is not supported. */
int GetPrivateProfileString(const char *bolum, const char *anahtar, const char *varsayilan,
                            char *hedef, int boyut, const char *dosya)
{
    if (!hedef || boyut <= 0)
        return 0;
    const char *db = varsayilan ? varsayilan : "", *de = db + strlen(db);
    while (de > db && de[-1] == ' ')
        de--;
    char *buf = NULL;
    if (bolum && anahtar && dosya) {
        char *yol = yol_cevir(dosya);
        size_t n;
        Konum k;
        buf = dosya_oku(yol, &n);
        free(yol);
        bul(buf, n, bolum, anahtar, &k);
        if (k.anahtar_bas >= 0) {
            db = k.deger_b;
            de = k.deger_e;
            if (de - db >= 2 && (*db == '"' || *db == '\'') && de[-1] == *db) {
                db++;
                de--;
            }
        }
    }
    size_t uz = de - db;
    if (uz > (size_t)boyut - 1) {
        uz = boyut - 1;
        while (uz > 0 && ((unsigned char)db[uz] & 0xC0) == 0x80)
            uz--; /* no half UTF-8 character at the cut */
    }
    memcpy(hedef, db, uz);
    hedef[uz] = 0;
    free(buf);
    return (int)uz;
}

/* Sets [section] key=value, creating the file, the section or the key as needed; a NULL value
   removes the key and a NULL key removes the whole section. Returns nonzero on success. The
   return type is long because that is how the caller declares it. */
long WritePrivateProfileString(const char *bolum, const char *anahtar, const char *deger,
                               const char *dosya)
{
    if (!bolum || !dosya)
        return 0;
    char *yol = yol_cevir(dosya);
    size_t n;
    Konum k;
    char *buf = dosya_oku(yol, &n);
    bul(buf, n, bolum, anahtar, &k);

    long kes_bas = n, kes_son = n; /* the part of the file replaced by yeni */
    size_t yl = (anahtar ? strlen(anahtar) : 0) + (deger ? strlen(deger) : 0) + strlen(bolum) + 16;
    char *yeni = malloc(yl);
    yeni[0] = 0;
    if (!anahtar) {
        if (k.bolum_bas >= 0) {
            kes_bas = k.bolum_bas;
            kes_son = k.bolum_son;
        }
    } else if (k.anahtar_bas >= 0) {
        kes_bas = k.anahtar_bas;
        kes_son = k.anahtar_son;
        if (deger)
            snprintf(yeni, yl, "%s=%s\r\n", anahtar, deger);
    } else if (deger) {
        const char *once = (k.ekleme > 0 && buf[k.ekleme - 1] != '\n') || (k.ekleme < 0 && n > 0 && buf[n - 1] != '\n') ? "\r\n" : "";
        if (k.bolum_bas >= 0) {
            kes_bas = kes_son = k.ekleme;
            snprintf(yeni, yl, "%s%s=%s\r\n", once, anahtar, deger);
        } else
            snprintf(yeni, yl, "%s[%s]\r\n%s=%s\r\n", once, bolum, anahtar, deger);
    }

    long sonuc = 1;
    if (kes_bas != kes_son || yeni[0]) {
        FILE *f = fopen(yol, "wb");
        if (f) {
            fwrite(buf, 1, kes_bas, f);
            fputs(yeni, f);
            fwrite(buf + kes_son, 1, n - kes_son, f);
            sonuc = fclose(f) == 0;
        } else
            sonuc = 0;
    }
    free(yeni);
    free(buf);
    free(yol);
    return sonuc;
}
