/*
 * Holds one status bit definition and its current state. Mask selects bits of the decoded device
 * value, and assigning ItemValue turns them into a Status through StatusCategory. Status,
 * Visibility and StatusIcon raise change notifications, while Label, Alarm, Help, Mask,
 * StatusCategory and Symbol are plain values set by the loader.
 */
using System.Windows.Media;
using System.ComponentModel;
using System.Windows;

namespace Welbetor.Dtm.QualeNor
{
    /// <summary>
    /// ステータスViewModelクラス群のうちの、ステータス一つ分の情報を保持するクラスです。
    /// </summary>
    public class StatusViewModelItem : INotifyPropertyChanged
    {
        #region フィールド
        //ステータスラベル文字
        private string label;

        //表示訴文字（ステータスに使われるアラームテーブルの名称）
        private string alarm;

        //ヘルプ文字
        private string help;

        //マスク値
        private uint mask;

        //ステータスIcon
        private Status status;

        //ステータスCategory
        private Category statusCategory;

        //値
        private uint itemValue;

        //UIの表示・非表示
        private Visibility visibility;

        //ステータスImage
        private ImageSource statusIcon;

        //シンボル
        private string symbol;
        #endregion
        #region プロパティ
        /// <summary>
        /// アイテムの値
        /// </summary>
        public uint ItemValue
        {
            get
            {
                return itemValue;
            }
            set
            {
                // Mask and StatusCategory must be set before this, because changing them later
                // does not update Status until the next assignment. ItemValue itself raises no
                // notification.
                itemValue = value;
                // For example, with Mask 0x04, value 0x06 sets Warn if the category is Warn and
                // Error for any other category. Value 0x02 gives None, and Mask 0 always gives
                // None.
                if ((itemValue & this.Mask) != 0)
                {
                    this.Status = (statusCategory == Category.Warn ? Status.Warn : Status.Error);
                }
                else
                {
                    this.Status = Status.None;
                }
            }
        }

        /// <summary>
        /// エレメント属性UT_SUMMARY_CATEGORYの
        /// summaryCategoryの値を切り替えるためのプロパティです。
        /// </summary>
        public Category StatusCategory
        {
            get
            {
                return statusCategory;
            }
            set
            {
                statusCategory = value;
            }
        }
        /// <summary>
        /// ステータスラベルのプロパティです。
        /// </summary>
        public string Label
        {
            get
            {
                return label;
            }
            set
            {
                label = value;
            }
        }
        /// <summary>
        /// アラームのプロパティです。
        /// </summary>
        public string Alarm
        {
            get
            {
                return alarm;
            }
            set
            {
                alarm = value;
            }
        }

        /// <summary>
        /// ヘルプのプロパティです。
        /// </summary>
        public string Help
        {
            get
            {
                return help;
            }
            set
            {
                help = value;
            }
        }

        /// <summary>
        /// マスク値のプロパティです。
        /// </summary>
        public uint Mask
        {
            get
            {
                return mask;
            }
            set
            {
                mask = value;
            }
        }

        /// <summary>
        /// ステータスIconのプロパティです。
        /// </summary>
        public Status Status
        {
            get
            {
                return status;
            }
            set
            {
                // Skipping equal values keeps every poll cycle from re-notifying the same status.
                if (status == value)
                {
                    return;
                }
                status = value;
                this.OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// UIの表示・非表示
        /// </summary>
        public Visibility Visibility
        {
            get
            {
                return visibility;
            }
            set
            {
                // Unlike Status, this notifies on every assignment, including the
                // Visible-then-Collapsed pair that RefreshViewFilterItem writes for hidden items.
                visibility = value;
                this.OnPropertyChanged("Visibility");
            }
        }

        /// <summary>
        /// ステータスのIconを切り替えるためのプロパティです。
        /// </summary>
        public ImageSource StatusIcon
        {
            get
            {
                return statusIcon;
            }
            set
            {
                statusIcon = value;
                this.OnPropertyChanged("StatusIcon");
            }
        }

        /// <summary>
        /// シンボルのプロパティです。
        /// </summary>
        public string Symbol
        {
            get
            {
                return symbol;
            }
            set
            {
                symbol = value;
            }
        }
        #endregion

        /// <summary>
        /// ステータス一つ分の情報を取得します。
        /// </summary>
        /// <returns></returns>
        public bool LoadData()
        {
            return true;
        }

        #region INotifyPropertyChangedのメンバー

        /// <summary>
        /// プロパティ値が変更された場合に発生します。
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region プロパティ変更通知をトリガーするメソッド
        /// <summary>
        /// プロパティ値が変更された場合に発生します。
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected void OnPropertyChanged(string propertyName)
        {
            //プロパティ値が変更された場合に発生します。
            PropertyChangedEventHandler d = this.PropertyChanged;
            // Copying the delegate into a local first avoids a null call if the last handler
            // unsubscribes between the check and the call.
            if (d != null)
            {
                d(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }

}
