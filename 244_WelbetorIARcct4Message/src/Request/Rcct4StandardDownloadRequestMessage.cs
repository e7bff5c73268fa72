/*
 * Carries the data for a standard download: the selected set, a reference temperature, the
 * standard coefficients and the temperature and density units. Only the constructor assigns these
 * values, and the private setters still let the serializer fill them on the receiving side. The
 * extra known type lets StandardCoefficientInfo objects travel inside this message's graph.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes.Download;

namespace Welbetor.IA.Rcct4.Message.Request
{
	/// <summary>
	/// CCT3変換標準ダウンロードのリクエストメッセージクラス
	/// </summary>
	[DataContract]
	[KnownType(typeof(StandardCoefficientInfo))]
	public class Rcct4StandardDownloadRequestMessage : Rcct4BaseRequestMessage
	{
		/// <summary>
		/// 選択セット情報の取得または設定を行うプロパティ
		/// </summary>
		[DataMember]
		public SetInfoArgs SetInfo { get; private set; }

		/// <summary>
		/// 基準温度の取得または設定を行うプロパティ
		/// </summary>
		[DataMember]
		public float ReferenceTemperature { get; private set; }

		/// <summary>
		/// 温度単位の取得または設定を行うプロパティ
		/// </summary>
		[DataMember]
		public EnumUnit TemperatureUnit { get; private set; }

		/// <summary>
		/// 密度単位の取得または設定を行うプロパティ
		/// </summary>
		[DataMember]
		public EnumUnit DensityUnit { get; private set; }

		/// <summary>
		/// 標準係数情報の取得または設定を行うプロパティ
		/// </summary>
		[DataMember]
		public StandardCoefficientArgs StandardCoefficients { get; private set; }

		/// <summary>
		/// 初期化を行います。
		/// </summary>
		/// <param name="setInfo">選択セット情報</param>
		/// <param name="referenceTemperature">基準温度</param>
		/// <param name="stdCoefs">標準係数情報</param>
		/// <param name="temperatureUnit">温度単位</param>
		/// <param name="densityUnit">密度単位</param>
		public Rcct4StandardDownloadRequestMessage(
			SetInfoArgs setInfo
		  , float referenceTemperature
		  , StandardCoefficientArgs stdCoefs
		  , EnumUnit temperatureUnit
		  , EnumUnit densityUnit)
		{
			// Arguments are stored as given, with no null or range check, so a null setInfo or
			// stdCoefs reaches the receiver as null. The temperature is a float here, while the
			// calculation requests use a decimal.
			ReferenceTemperature = referenceTemperature;

			SetInfo = setInfo;

			StandardCoefficients = stdCoefs;

			TemperatureUnit = temperatureUnit;

			DensityUnit = densityUnit;
		}
	}
}
