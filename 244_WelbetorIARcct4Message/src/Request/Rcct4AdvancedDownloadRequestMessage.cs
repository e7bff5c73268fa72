using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes.Download;

namespace Welbetor.IA.Rcct4.Message.Request
{
	/// <summary>
	/// 高機能ダウンロードのリクエストメッセージクラス
	/// </summary>
	[DataContract]
	public sealed class Rcct4AdvancedDownloadRequestMessage : Rcct4BaseRequestMessage
	{
		/// <summary>
		/// 選択セット情報の取得または設定を行うプロパティ
		/// </summary>
		[DataMember]
		public SetInfoArgs SetInfo { get; private set; }

		/// <summary>
		/// 高機能係数情報の取得または設定を行うプロパティ
		/// </summary>
		[DataMember]
		public IEnumerable<AdvancedCoefficientArgs> AdvancedCoefficient { get; private set; }

		/// <summary>
		/// 関数の温度単位の取得または設定を行うプロパティ
		/// </summary>
		[DataMember]
		public EnumUnit TemperatureUnit { get; private set; }

		/// <summary>
		///密度単位
		/// </summary>
		[DataMember]
		public EnumUnit DensityUnit { get; private set; }

		/// <summary>
		///濃度単位
		/// </summary>
		[DataMember]
		public EnumUnit ConcentrationUnit { get; private set; }

		/// <summary>
		/// 初期化を行います。
		/// </summary>
		/// <param name="setInfo">選択セット情報</param>
		/// <param name="advCoef">高機能係数情報</param>
		/// <param name="temperatureUnit">温度単位</param>
		/// <param name="densityUnit">密度単位</param>
		/// <param name="concentrationUnit">濃度単位</param>
		public Rcct4AdvancedDownloadRequestMessage(
			SetInfoArgs setInfo
			, List<AdvancedCoefficientArgs> advCoef
			, EnumUnit temperatureUnit
			, EnumUnit densityUnit
			, EnumUnit concentrationUnit)
		{
			// All members have private setters. Values are fixed here, and DataContractSerializer
			// writes them directly when it deserializes.
			SetInfo = setInfo;

			// The caller's list is stored as the same reference, so later changes to that list
			// show in this message until it is serialized.
			AdvancedCoefficient = advCoef;

			TemperatureUnit = temperatureUnit;

			DensityUnit = densityUnit;

			ConcentrationUnit = concentrationUnit;
		}
	}
}
