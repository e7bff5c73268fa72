/*
 * Carries the inputs of an advanced calculation: ID references, a revision, X and Y units, a
 * reference temperature, calculation rows and a valid temperature range. Both lists are get-only
 * properties that create their backing list on first read, so callers fill them with Add rather
 * than by assigning.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Welbetor.IA.Rcct.BaseMessage;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.Message.Request
{
	/// <summary>
	/// 高機能計算リクエストメッセージクラス
	/// </summary>
	[DataContract]
	public class Rcct4AdvancedCalculationRequestMessage : Rcct4BaseRequestMessage
	{
		/// <summary>
		/// Stays null until IDReferences is first read. A serializer that skips constructors and
		/// initializers also leaves it null, and the getter covers that case.
		/// </summary>
		private List<IDReference> mIDReferences = null;
                               
		private List<Calculation> mCalculationData = null;


		/// <summary>
		/// ID情報プロパティ
		/// </summary>
		[DataMember]
		public List<IDReference> IDReferences
		{
			get
			{
				if (mIDReferences == null)
				{
					mIDReferences = new List<IDReference>();
				}

				return mIDReferences;
			}
		}

		/// <summary>
		/// RevisionNoプロパティ
		/// </summary>
		[DataMember]
		public string Revision { get; set; }


		/// <summary>
		/// X：濃度単位プロパティ
		/// </summary>
		[DataMember]
		public EnumUnit XUnit { get; set; }


		/// <summary>
		/// Y：軸密度単位プロパティ
		/// </summary>
		[DataMember]
		public EnumUnit YUnit { get; set; }


		/// <summary>
		/// 基準温度プロパティ
		/// </summary>
		[DataMember]
		public decimal ReferenceTemperature { get; set; }

		/// <summary>
		/// CalculationDataプロパティ
		/// </summary>
		[DataMember]
		public List<Calculation> CalculationData
		{
			get
			{
				// This uses the same lazy creation as IDReferences. Later reads return this same
				// list, so rows added through one read stay visible.
				if (mCalculationData == null)
				{
					mCalculationData = new List<Calculation>();
				}

				return mCalculationData;
			}
		}

		/// <summary>
		/// 温度有効範囲プロパティ
		/// </summary>
		[DataMember]
		public Range TemperatureRange { get; set; }
	}
}
