/*
 * Two parallel request and response pairs for keyword search, the second marked as the new search.
 * Each request carries a function id, a keyword and the current menu id, all set in its
 * constructor. The older response wraps a single KeyWordResult, while the newer one wraps a
 * KeyWordResults value. None of these types has a parameterless constructor.
 */
using System.Runtime.Serialization;
using Fdt.Dtm;

namespace DeviceDtm.Dtm.Messages
{
    /// <summary>
    /// 検索したいSymName群を渡すリクエスト
    /// </summary>
    [DataContract]
    public class FindKeyWordRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// FunctionId has a protected setter, so a derived type could change it later, while
        /// KeyWord and MenuId can only be set here.
        /// </summary>
        public FindKeyWordRequestMessage(int functionId, string keyWord, uint menuId)
        {
            this.FunctionId = functionId;
            this.KeyWord = keyWord;
            this.MenuId = menuId;
        }

        /// <summary>
        /// FunctionID
        /// </summary>
        [DataMember]
        public int FunctionId { get; protected set; }

        /// <summary>
        /// 検索したいシンボル名
        /// </summary>
        [DataMember]
        public string KeyWord { get; private set; }
        /// <summary>
        /// 現在のFunctionMenuId
        /// </summary>
        [DataMember]
        public uint MenuId { get; private set; }
    }

    /// <summary>
    /// SymNameで検索した結果を返すレスポンス
    /// </summary>
    [DataContract]
    public class FindKeyWordResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// The result object is stored as given, with no null check.
        /// </summary>
        public FindKeyWordResponseMessage(Fdt.Dtm.Infrastructure.DataTypes.KeyWordResult keyWordResult)
        {
            this.KeyWordResult = keyWordResult;
        }

        /// <summary>
        /// 検索結果
        /// </summary>
        [DataMember]
        public Fdt.Dtm.Infrastructure.DataTypes.KeyWordResult KeyWordResult { get; private set; }
    }




    // 新検索

    /// <summary>
    /// 検索したいSymName群を渡すリクエスト
    /// </summary>
    [DataContract]
    public class FindKeyWordNewRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// This constructor takes the same three arguments as the older request, and only the
        /// response type it pairs with differs.
        /// </summary>
        public FindKeyWordNewRequestMessage(int functionId, string keyWord, uint menuId)
        {
            this.FunctionId = functionId;
            this.KeyWord = keyWord;
            this.MenuId = menuId;
        }

        /// <summary>
        /// FunctionID
        /// </summary>
        [DataMember]
        public int FunctionId { get; protected set; }

        /// <summary>
        /// 検索したい語句
        /// </summary>
        [DataMember]
        public string KeyWord { get; private set; }
        /// <summary>
        /// 現在のFunctionMenuId
        /// </summary>
        [DataMember]
        public uint MenuId { get; private set; }
    }

    /// <summary>
    /// SymNameで検索した結果を返すレスポンス
    /// </summary>
    [DataContract]
    public class FindKeyWordNewResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// The response holds the plural results type, so readers of the new search use
        /// KeyWordResults rather than KeyWordResult.
        /// </summary>
        public FindKeyWordNewResponseMessage(Fdt.Dtm.Infrastructure.DataTypes.KeyWordResults keyWordResults)
        {
            this.KeyWordResults = keyWordResults;
        }

        /// <summary>
        /// 検索結果
        /// </summary>
        [DataMember]
        public Fdt.Dtm.Infrastructure.DataTypes.KeyWordResults KeyWordResults { get; private set; }
    }



}
