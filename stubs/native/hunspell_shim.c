/*
 * Stand-in for the Windows libhunspell.dll that HunspellWrappers imports (old hunspell_* exports):
 * a shim handing each call on to Debian's libhunspell (Hunspell_*). Mapped by the dllmap in App.config.
 * SpellCheck puts one byte of the dictionary's encoding into each char (SpellCheck.ConvertFromUnicode) and
 * Mono marshals LPStr as UTF-8, so words come in as UTF-8 of the chars U+0000..U+00FF: the shim turns
 * them back into those bytes (UTF-8 -> ISO-8859-1), and the words it returns the other way round.
 * Built by TelviniaTE.csproj (target BuildNative): gcc -shared -fPIC ... -lhunspell
 */
#include <hunspell/hunspell.h>
#include <iconv.h>
#include <stdlib.h>
#include <string.h>

static char *conv(const char *s, const char *to, const char *from)
{
    size_t inleft = strlen(s), outleft = 2 * inleft;
    char *in = (char *)s, *out = malloc(outleft + 1), *p = out;
    iconv_t cd = iconv_open(to, from);
    iconv(cd, &in, &inleft, &p, &outleft);
    iconv_close(cd);
    *p = '\0';
    return out;
}

static char *dicbytes(const char *word) { return conv(word, "ISO-8859-1", "UTF-8"); }

static int call(Hunhandle *h, const char *word, int (*f)(Hunhandle *, const char *))
{
    char *w = dicbytes(word);
    int r = f(h, w);
    free(w);
    return r;
}

static int calllist(Hunhandle *h, const char *word, char ***suggs,
                    int (*f)(Hunhandle *, char ***, const char *))
{
    char **list, *w = dicbytes(word);
    int i, n = f(h, &list, w);
    free(w);
    *suggs = n > 0 ? malloc(n * sizeof(char *)) : NULL;
    for (i = 0; i < n; i++)
        (*suggs)[i] = conv(list[i], "UTF-8", "ISO-8859-1");
    if (n > 0)
        Hunspell_free_list(h, &list, n);
    return n > 0 ? n : 0;
}

Hunhandle *hunspell_initialize(const char *afffile, const char *dictfile) { return Hunspell_create(afffile, dictfile); }
void hunspell_uninitialize(Hunhandle *h) { Hunspell_destroy(h); }
int hunspell_spell(Hunhandle *h, const char *word) { return call(h, word, Hunspell_spell) != 0; }
int hunspell_add(Hunhandle *h, const char *word) { return call(h, word, Hunspell_add); }
char *hunspell_get_dic_encoding(Hunhandle *h) { return Hunspell_get_dic_encoding(h); }
int hunspell_suggest(Hunhandle *h, const char *word, char ***suggs) { return calllist(h, word, suggs, Hunspell_suggest); }
int hunspell_analyze(Hunhandle *h, const char *word, char ***suggs) { return calllist(h, word, suggs, Hunspell_analyze); }
int hunspell_stem(Hunhandle *h, const char *word, char ***suggs) { return calllist(h, word, suggs, Hunspell_stem); }

void hunspell_suggest_free(Hunhandle *h, char **suggs, int len)
{
    int i;
    for (i = 0; i < len; i++)
        free(suggs[i]);
    free(suggs);
}
