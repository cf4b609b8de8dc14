/*
 * Internal choice among the Store, Fast and Slow deflate flavors.
 */
namespace BestHTTP.Decompression.Zlib
{
    enum DeflateFlavor
    {
        Store,
        Fast,
        Slow
    }
}
