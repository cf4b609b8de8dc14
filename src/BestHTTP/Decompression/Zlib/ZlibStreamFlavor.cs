/*
 * Stream container flavors with explicit values: ZLIB, DEFLATE and GZIP.
 */
namespace BestHTTP.Decompression.Zlib
{
    enum ZlibStreamFlavor {
            ZLIB= 1950,
            DEFLATE= 1951,
            GZIP= 1952
        }
}
