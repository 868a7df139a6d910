/*
 * Two input kinds, file and text, with no behaviour attached.
 */
namespace MD5CHECKSUM2
{
    public enum hashToType
    {
        file,
        text,
    }
}
