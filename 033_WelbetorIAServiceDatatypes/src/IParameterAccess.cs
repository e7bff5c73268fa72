using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Service.Datatypes
{
    /// <summary>
    /// IParameterAccess インターフェイスを表します。
    /// </summary>
    public interface IParameterAccess
    {
        /// <summary>
        /// 指定したパラメータの値を取得します。
        /// </summary>
        /// <param name="id">値を読み込むパラメータの ID 文字列。</param>
        /// <returns> 
        /// 値を取得した結果を表す <see cref="ReadResult"/> オブジェクトを返します。
        /// </returns>
        ReadResult Read(string id);

        /// <summary>
        /// 指定したパラメータへ値を書き込みます。
        /// </summary>
        /// <param name="id">値を設定するパラメータの ID 文字列。</param>
        /// <param name="value">設定する値。</param>
        /// <returns>
        /// 値を書き込んだ結果を表す <see cref="WriteResult"/> オブジェクトを返します。
        /// </returns>
        WriteResult Write(string id, DataValue value);
    }
}
