using System.Collections.Generic;


namespace Welbetor.Dtm.QualeNor
{
    /// <summary>
	/// Class for SendCommand Reply parameters
	/// </summary>
	public class SendCommand
	{
		/// <summary>
		/// The cmd
		/// </summary>
		private ushort cmd;

		/// <summary>
		/// The request
		/// </summary>
		private List<string> request;

		/// <summary>
		/// The reply
		/// </summary>
		private List<string> reply;

		/// <summary>
		/// The type of the cmd
		/// </summary>
		private CmdType cmdType;

		/// <summary>
		/// Initializes a new instance of the <see cref="SendCommand"/> class.
		/// </summary>
        public SendCommand()
		{
            // The default constructor leaves Cmd at 0 and the type at its default value, with
            // empty request and reply lists.
            request = new List<string>();
            reply = new List<string>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SendCommand"/> class.
		/// </summary>
		/// <param name="_cmd">The _CMD.</param>
		/// <param name="_request">The _request.</param>
		/// <param name="_reply">The _reply.</param>
		/// <param name="_type">The _type.</param>
		public SendCommand(ushort _cmd, List<string> _request, List<string> _reply, CmdType _type)
		{
			cmd = _cmd;
			// The lists are copied, so later changes to the caller's lists do not affect this
			// command. A null list throws here.
			request = new List<string>(_request);
			reply = new List<string>(_reply);
            cmdType = _type;
		}
        /// <summary>
		/// Gets or sets the cmd.
		/// </summary>
		/// <value>The cmd.</value>
		public ushort Cmd 
		{
			get { return cmd; }
			private set { cmd = value; }
		}

        /// <summary>
		/// Gets or sets the request.
		/// </summary>
		/// <value>The request.</value>
		public List<string> Request 
		{
			get { return request; }
			private set { request = value; }
        }

        /// <summary>
		/// Gets or sets the reply.
		/// </summary>
		/// <value>The reply.</value>
		public List<string> Reply 
		{
			get { return reply; }
			// Reply has a public setter, unlike the other properties, so a reply list can be
			// replaced after construction.
			set { reply = value; }
		}

		/// <summary>
		/// Gets or sets the type of the CMD.
		/// </summary>
		/// <value>The type of the CMD.</value>
		public CmdType CmdType
		{
			get { return cmdType; }
			private set { cmdType = value; }
        }
    }
}
