/*
 * Telvinia.IO.Compression: the native compression library behind CompressionWrappers
 * (CompressedFileStream, CompressedMemoryStream), written with zlib.
 * A compressed block is the length of the uncompressed data (4 bytes, little endian)
 * followed by one zlib stream; an empty block stands for no data.
 * Built by TelviniaTE.csproj (target BuildNative): gcc -shared -fPIC ... -lz
 */
#include <zlib.h>

#define HEADSIZE 4

unsigned int CalcCompressSize(const unsigned char *buf, unsigned int size)
{
    return HEADSIZE + (unsigned int)compressBound(size);
}

unsigned int CalcDecompressSize(const unsigned char *buf, unsigned int size)
{
    /* no zlib stream header (deflate, window at most 32K, check bits) after the length: no compressed block */
    if (size < HEADSIZE + 2 || (buf[HEADSIZE] & 0x0F) != Z_DEFLATED || buf[HEADSIZE] >> 4 > 7
        || (buf[HEADSIZE] << 8 | buf[HEADSIZE + 1]) % 31 != 0)
        return 0;
    return buf[0] | buf[1] << 8 | buf[2] << 16 | (unsigned int)buf[3] << 24;
}

int CompressData(const unsigned char *inbuf, unsigned int insize, unsigned char *outbuf, unsigned int *outsize)
{
    uLongf len;
    if (*outsize < HEADSIZE)
        return 0;
    len = *outsize - HEADSIZE;
    if (compress2(outbuf + HEADSIZE, &len, inbuf, insize, Z_BEST_COMPRESSION) != Z_OK)
        return 0;
    outbuf[0] = insize & 0xFF;
    outbuf[1] = (insize >> 8) & 0xFF;
    outbuf[2] = (insize >> 16) & 0xFF;
    outbuf[3] = (insize >> 24) & 0xFF;
    *outsize = HEADSIZE + (unsigned int)len;
    return 1;
}

int DecompressData(const unsigned char *inbuf, unsigned int insize, unsigned char *outbuf, unsigned int *outsize)
{
    uLongf len = *outsize;
    if (insize == 0)
    {
        *outsize = 0;
        return 1;
    }
    if (insize < HEADSIZE || CalcDecompressSize(inbuf, insize) != *outsize)
        return 0;
    if (uncompress(outbuf, &len, inbuf + HEADSIZE, insize - HEADSIZE) != Z_OK || len != *outsize)
        return 0;
    return 1;
}
