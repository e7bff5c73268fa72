/*
 * Wraps a Collection<FluidViscosityInfoItem> as an ICollection so viscosity items can be added,
 * removed, searched and enumerated. It also carries the viscosity and temperature units the items
 * are shown in. Every collection member forwards straight to the inner collection, so that
 * collection's rules on duplicates, order and bad indexes apply unchanged. The two display units
 * come from the constructor, and their property setters are private. Only the private fields are
 * data members, so serialization writes the items and the two units.
 */
namespace Welbetor.IA.Dyf.Fcw.Datatypes.FluidPhysicalPropertySetup
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.Serialization;

    using Welbetor.IA.Dyf.Fcw.Datatypes.Units;

    /// <summary>
    /// 粘度設定情報Collectionクラス。
    /// </summary>
    [DataContract]
    [KnownType(typeof(FluidViscosityInfoItem))]
    [KnownType(typeof(ViscosityUnits))]
    [KnownType(typeof(TemperatureUnits))]
    public class ViscosityItemCollection : ICollection<FluidViscosityInfoItem>
    {
        /// <summary>
        /// 粘度設定情報。
        /// </summary>
        [DataMember]
        private Collection<FluidViscosityInfoItem> items;

        /// <summary>
        /// EU画面表示時、粘度値EU換算に使用する値。
        /// </summary>
        [DataMember]
        private ViscosityUnits displayViscosityUnit;

        /// <summary>
        /// EU画面表示時、温度値EU換算に使用する値。
        /// </summary>
        [DataMember]
        private TemperatureUnits displayTemperatureUnit;

        /// <summary>
        /// 粘度設定情報。
        /// </summary>
        /// <param name="index">現在粘度設定情報を使用するポジションのインデックス。</param>
        /// <returns>粘度設定情報Itemコレクション。</returns>
        public FluidViscosityInfoItem this[int index]
        {
            get
            {
                // The indexer is read-only; an index below zero, or at or above Count, makes the
                // inner collection throw ArgumentOutOfRangeException.
                return this.items[index];
            }
        }

        /// <summary>
        /// 画面表示設定単位(温度)プロパティ。
        /// </summary>
        public TemperatureUnits DisplayTemperatureUnit
        {
            get
            {
                return this.displayTemperatureUnit;
            }

            private set
            {
                this.displayTemperatureUnit = value;
            }
        }

        /// <summary>
        /// 画面表示設定単位(粘度)プロパティ。
        /// </summary>
        public ViscosityUnits DisplayViscosityUnit
        {
            get
            {
                return this.displayViscosityUnit;
            }

            private set
            {
                this.displayViscosityUnit = value;
            }
        }

        /// <summary>
        /// コンストラクターメソッド。
        /// </summary>
        /// <param name="viscosityUnit">粘度単位。</param>
        /// <param name="temperatureUnit">温度単位。</param>
        public ViscosityItemCollection(ViscosityUnits viscosityUnit, TemperatureUnits temperatureUnit)
        {
            // The units are only recorded here; no item values are converted.
            this.displayViscosityUnit = viscosityUnit;
            this.displayTemperatureUnit = temperatureUnit;
            // Starts with an empty inner collection, so a new instance has Count 0 and is ready
            // for Add.
            this.items = new Collection<FluidViscosityInfoItem>();
        }

        /// <summary>
        /// 引数で渡された粘度設定情報Itemを格納する。
        /// </summary>
        /// <param name="item">粘度設定情報Item。</param>
        public void Add(FluidViscosityInfoItem item)
        {
            // Items are appended in call order and duplicates are kept, so the same item added
            // twice counts twice.
            this.items.Add(item);
        }

        /// <summary>
        /// 粘度設定情報の格札をクリアします。
        /// </summary>
        public void Clear()
        {
            this.items.Clear();
        }

        /// <summary>
        /// 引数で渡された粘度設定情報Itemが含まれる場合、trueを返す。
        /// </summary>
        /// <param name="item">粘度設定情報Item。</param>
        /// <returns>true:格納されている、fase:格納されていない。</returns>
        public bool Contains(FluidViscosityInfoItem item)
        {
            // Uses the default equality comparer for FluidViscosityInfoItem, so the result depends
            // on how that type defines equality.
            return this.items.Contains(item);
        }

        /// <summary>
        /// 粘度設定情報を配列にコピーする。
        /// </summary>
        /// <param name="array">コピー先の配列。</param>
        /// <param name="arrayIndex">配列アドレス。</param>
        public void CopyTo(FluidViscosityInfoItem[] array, int arrayIndex)
        {
            // Throws if the array is too small to hold Count items starting at arrayIndex.
            this.items.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// 粘度設定情報の数を取得する。
        /// </summary>
        public int Count
        {
            get { return this.items.Count; }
        }

        /// <summary>
        /// ICollection型読み込み専用プロパティ。コレクションのステータスが読み込み専用（true）か読み込み／書き込み（false）かを返す。
        /// </summary>
        public bool IsReadOnly
        {
            // Always false, since the collection accepts Add, Remove and Clear.
            get { return false; }
        }

        /// <summary>
        /// 引数で渡された粘度設定情報Itemを削除する。
        /// </summary>
        /// <param name="item">粘度設定情報Item。</param>
        /// <returns>true:削除成功、fase:削除失敗。</returns>
        public bool Remove(FluidViscosityInfoItem item)
        {
            // Removes only the first matching item and returns false, without an exception, when
            // nothing matches.
            return this.items.Remove(item);
        }

        /// <summary>
        /// 一覧表示項目をIEnumerable経由で扱う為に利用するメソッド。
        /// </summary>
        /// <returns>列挙子。</returns>
        public IEnumerator<FluidViscosityInfoItem> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.items.GetEnumerator();
        }
    }
}
