/*
 * Lists command kinds: 0 none, 1 read, 2 write.
 */
namespace Welbetor.Dtm.QualeNor {
    public enum CmdType
    {
        NONE = 0x00,
        READ = 0x01,
        Write = 0x02,    
    }
}
