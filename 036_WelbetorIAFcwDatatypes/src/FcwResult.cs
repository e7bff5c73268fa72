/*
 * Pass or fail outcome coded so that Fail is 0, the default value.
 */
namespace Welbetor.IA.Fcw.Datatypes
{
    public enum FcwResult
    {
        Fail = 0,
        Succeed = 1,
    }
}
