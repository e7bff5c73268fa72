/*
 * Records the outcome of device operations. A base result holds the execution state and a success
 * flag. Subclasses for comparisons and communication transactions set that flag from their own
 * inputs in SetValue. IsTarget lets a caller pick a result by key, either a symbol name string or
 * a command number, while the base never matches. KnownType attributes and DataContract names let
 * serializers handle the derived results through the base type.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Welbetor.Dds.Hart;

namespace Fdt.Dtm.Infrastructure.DataTypes
{
    [DataContract]
    [KnownType(typeof(CompareOperationResult))]
    [KnownType(typeof(CommunicationOperationResult))]
    public class OperationResult
    {
        [DataMember]
        public ExecutionState ExecState { get; protected set; }

        [DataMember]
        public bool IsSucceeded { get; protected set; }

        public OperationResult()
        {
            // New results start in Standby and count as failed until a derived SetValue overload
            // sets success.
            ExecState = ExecutionState.Standby;
            IsSucceeded = false;
        }

        public virtual bool IsTarget(object key)
        {
            return false;
        }

        /// <summary>
        /// Changes only the state and leaves IsSucceeded as it was, so derived overloads call this
        /// first and then set success themselves.
        /// </summary>
        public void SetValue(ExecutionState state)
        {
            ExecState = state;
        }
    }

    [DataContract]
    [KnownType(typeof(SymNameCompareOperationResult))]
    public class CompareOperationResult : OperationResult
    {
        public CompareOperationResult()
            : base()
        {
            Expect = string.Empty;
            Current = string.Empty;
            HasDiff = false;
        }

        [DataMember]
        public string Expect { get; protected set; }

        [DataMember]
        public string Current { get; protected set; }

        [DataMember]
        public bool HasDiff { get; protected set; }

        /// <summary>
        /// Success is the inverse of hasDiff: passing expect "1", current "2" and hasDiff true
        /// gives IsSucceeded false. The two strings are stored but never compared here.
        /// </summary>
        public void SetValue(ExecutionState state, string expect, string current, bool hasDiff)
        {
            SetValue(state);
            Expect = expect;
            Current = current;
            HasDiff = hasDiff;
            SetResult(hasDiff);
        }

        protected void SetResult(bool hasDiff)
        {
            if (hasDiff)
            {
                IsSucceeded = false;
            }
            else
            {
                IsSucceeded = true;
            }
        }
    }

    [DataContract(Name = "SymNameCompare")]

    public class SymNameCompareOperationResult : CompareOperationResult
    {
        public SymNameCompareOperationResult(string symName)
            : base()
        {
            SymName = symName;
        }

        [DataMember]
        public string SymName { get; protected set; }

        /// <summary>
        /// Matches only a non-empty string equal to SymName under ordinal equality; any other key
        /// type yields false.
        /// </summary>
        public override bool IsTarget(object key)
        {
            string tmpSymName = key as string;
            if (string.IsNullOrEmpty(tmpSymName))
            {
                return false;
            }

            return ((SymName == tmpSymName));
        }
    }

    [DataContract]
    [KnownType(typeof(CommandCommOperationResult))]
    [KnownType(typeof(SymNameCommOperationResult))]

    public class CommunicationOperationResult : OperationResult
    {
        public CommunicationOperationResult()
            : base()
        {
            // Response code 255 and an incorrect-transaction flag are the starting values until
            // SetValue supplies the real response.
            ResponseCode = 255;
            IsTransactionResponseCorrect = false;
            CommErrorData = new DtmMessages.CommunicationErrorData(true, "");
        }

        [DataMember]
        public byte ResponseCode { get; protected set; }

        [DataMember]
        public bool IsTransactionResponseCorrect { get; protected set; }

        [DataMember]
        public DtmMessages.CommunicationErrorData CommErrorData { get; protected set; }

        // For diff operation
        public void SetValue(ExecutionState state, byte respCode, bool isTransRespCorrect, bool isCommError, string errorMsg)
        {
            // Writes into the existing CommErrorData object rather than replacing it. It then
            // derives success: a communication error or an incorrect transaction response each
            // mean failure, and only both being clear means success.
            SetValue(state);
            ResponseCode = respCode;
            IsTransactionResponseCorrect = isTransRespCorrect;
            CommErrorData.IsCommunicationError = isCommError;
            CommErrorData.CommunicationErrorMessage = errorMsg;
            SetResult(CommErrorData.IsCommunicationError, IsTransactionResponseCorrect);
        }

        protected void SetResult(bool isCommError, bool isTransRespCorrect)
        {
            if (isCommError)
            {
                IsSucceeded = false;
            }
            else if (!isTransRespCorrect)
            {
                IsSucceeded = false;
            }
            else
            {
                IsSucceeded = true;
            }
        }
    }

    [DataContract(Name = "SymNameComm")]
    public class SymNameCommOperationResult : CommunicationOperationResult
    {
        public SymNameCommOperationResult(string[] symNames = null)
            : base()
        {
            SymNames = symNames;
        }

        [DataMember]
        public string[] SymNames { get; protected set; }

        public override bool IsTarget(object key)
        {
            string tmpSymName = key as string;
            if (string.IsNullOrEmpty(tmpSymName))
            {
                return false;
            }
            if (SymNames == null)
            {
                return false;
            }
            // True if any listed name compares equal to the key under the culture-sensitive string
            // CompareTo, unlike the == test in SymNameCompareOperationResult.
            if (SymNames.Any(s => s.CompareTo(key) == 0))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    [DataContract(Name = "CommandComm")]
    public class CommandCommOperationResult : CommunicationOperationResult
    {
        /// <summary>
        /// Read is the command type used when the caller gives none.
        /// </summary>
        public CommandCommOperationResult(uint cmdNo, CommandType cmdType = CommandType.Read)
            : base()
        {
            CommandNo = cmdNo;
            CmdType = cmdType;
        }

        [DataMember]
        public uint CommandNo { get; protected set; }

        /// <summary>
        /// Unlike the other properties, TransactionNo has a public setter, so callers can fill it
        /// in after construction.
        /// </summary>
        [DataMember]
        public uint TransactionNo { get; set; }

        [DataMember]
        public CommandType CmdType { get; protected set; }
        #region added for removal of ReSharper warning message
        public override bool IsTarget(object key)
        {
             // Only a boxed uint key can match. An int key such as 3 fails the uint test even when
             // CommandNo is 3.
             if (key is uint)
             {
                 uint tmpCmdNo = (uint)key;
                 if (CommandNo.CompareTo(tmpCmdNo) == 0)
                 {
                     return true;
                 }
                 else
                 {
                     return false;
                 }
              }
              else
                 {
                     return false;
                 } 
           }
        #endregion
    }
}
