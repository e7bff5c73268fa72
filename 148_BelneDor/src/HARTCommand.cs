namespace BelneDor
{
    /// <summary>
    /// A HART command to send: its number and the byte lengths of its request and reply data.
    /// </summary>
    public class HARTCommand
    {
        private int m_nCommandNum;
        private int m_nRequestLength;
        private int m_nReplyLength;

        public HARTCommand(int commandNum, int requestLength, int replyLength)
        {
            m_nCommandNum = commandNum;
            m_nRequestLength = requestLength;
            m_nReplyLength = replyLength;
        }

        public int CommandNum
        {
            get { return m_nCommandNum; }
        }

        public int RequestLength
        {
            get { return m_nRequestLength; }
        }

        public int ReplyLength
        {
            get { return m_nReplyLength; }
        }
    }
}
