/*
 * Holds one item's saved record as eight strings: its block, parent symbol, symbol name and
 * element id, its label, the value read from the device, its unit, and the value the user entered.
 * It is the value type of the dictionaries passed to the view models' LoadPersistentData and
 * SavePersistentData.
 */
using System;

namespace Welbetor.Dtm.EddlViewControl
{
    public class PersistentData
    {
        /// <summary>
        /// Arguments map one to one, in order, onto the properties below. Nothing is checked or
        /// converted, so a null argument stays null.
        /// </summary>
        public PersistentData(String blockIdentity, String parentSymbol, String symName,
             String elementId, String label, String deviceValue, String unit, String userInputValue)
        {
            this.BlockIdentity = blockIdentity;
            this.ParentSymbol = parentSymbol;
            this.SymName = symName;
            this.ElementId = elementId;
            this.Label = label;
            this.DeviceValue = deviceValue;
            this.Unit = unit;
            this.UserInputValue = userInputValue;
        }

        /// <summary>
        /// ブロック識別
        /// </summary>
        public String BlockIdentity { get; set; }

        /// <summary>
        /// 親アイテム
        /// </summary>
        public String ParentSymbol { get; set; }

        /// <summary>
        /// シンボルネーム
        /// </summary>
        public String SymName { get; set; }

        /// <summary>
        /// エレメントID
        /// </summary>
        public String ElementId { get; set; }

        /// <summary>
        /// ラベル
        /// </summary>
        public String Label { get; set; }

        /// <summary>
        /// デバイス値
        /// </summary>
        public String DeviceValue { get; set; }

        /// <summary>
        /// 単位
        /// </summary>
        public String Unit { get; set; }

        /// <summary>
        /// ユーザ入力値
        /// </summary>
        public String UserInputValue { get; set; }
    }
}
