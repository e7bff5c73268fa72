/*
 * Base for parsers turning raw parameter bytes, or null on failure, into T.
 */
namespace QualeNor.Common.WN100.DataAccess.Parsers
{
    public abstract class Parser<T>
    {
        public abstract T Parse(byte[] bytes);
    }
}
