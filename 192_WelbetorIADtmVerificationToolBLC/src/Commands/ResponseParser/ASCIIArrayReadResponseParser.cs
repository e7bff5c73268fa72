using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm;

namespace Welbetor.IA.Dtm.VerificationTool.BL.CA.HART.Commands.ResponseParser {
	/// <summary>
	/// Response parser for parameter whose data format is string
	/// </summary>
    public class ASCIIArrayReadResponseParser : IReadResponseParser {

		/// <summary>
		/// Gets or sets the byte offset.
		/// </summary>
		/// <value>
		/// The byte offset.
		/// </value>
		public int ByteOffset { get; set; }

		/// <summary>
		/// Gets or sets the size of the byte.
		/// </summary>
		/// <value>
		/// The size of the byte.
		/// </value>
		public byte ByteSize { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="ASCIIArrayReadResponseParser"/> is reverse.
		/// </summary>
		/// <value>
		/// <c>true</c> if reverse; otherwise, <c>false</c>.
		/// </value>
		public bool Reverse { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="ASCIIArrayReadResponseParser"/> class.
		/// </summary>
		/// <param name="resStart">The resstart.</param>
		/// <param name="resLength">The reslength.</param>
		public ASCIIArrayReadResponseParser( int resStart, byte resLength,  bool reverse = true ) {
			// The offset is relative to the data, so two leading bytes are skipped. For example,
			// resStart 0 reads from byte 2.
			ByteOffset = resStart + 2; // skip HART Command Number and n-Bytes
			ByteSize = resLength;
			Reverse = reverse;
		}

		public Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue Parse( Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue value ) {
			BinaryByteArrayValue BAValue = value as BinaryByteArrayValue;
			List<byte> replies = new List<byte>();

			if( Reverse ) {
				// Take stops at the end of the array, so a short reply yields fewer than ByteSize
				// bytes. Reversing happens before trimming.
				replies = BAValue.Value.Skip( ByteOffset ).Take( ByteSize ).Reverse().ToList();
			} else {
				replies = BAValue.Value.Skip( ByteOffset ).Take( ByteSize ).ToList();
			}

			// Trailing zero bytes are stripped after any reversal. A range of all zeros gives an
			// empty array.
			while( replies != null && replies.Count > 0 && replies.Last() == 0 ) {
				replies.RemoveAt( replies.Count - 1 );
			}

			return new BinaryByteArrayValue( replies.ToArray() );
		}

	}
}
